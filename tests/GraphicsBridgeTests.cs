/*
 * Checks the bridge and base system against the console messages that the stubbed native calls
 * print. Each test captures the output of one call with Run, so the order of the asserted messages
 * is the order of the native calls.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using Havok.Graphics;
using Xunit;

public class GraphicsBridgeTests
{
	static string Run(Action action)
	{
		StringWriter output = new();
		// A new writer for each call means the returned text holds only what the action printed.
		Console.SetOut(output);
		action();
		return output.ToString();
	}

	[Fact]
	public void InitBaseSystemSetsCreateFunctionsOnlyWhenGiven()
	{
		GraphicsBridgeBaseSystem system = new();
		// A nonzero graphics info (8) adds the create-functions step between base init and the
		// monitor resize, and zero skips it.
		Assert.Matches("prepared\\s+memory init.+\\s+base.+\\s+create.+\\s+monitor", Run(() => system.initBaseSystem(0, 8)));
		Assert.DoesNotContain("create", Run(() => system.initBaseSystem(0, 0)));
	}

	[Fact]
	public void GetVersionInfo()
	{
		string interfaceVersion = null, sdkVersion = null;
		new GraphicsBridgeBaseSystem().getVersionInfo(ref interfaceVersion, ref sdkVersion);
		Assert.Equal(("2014.1.0.1", "hk_2014.1.0-r1"), (interfaceVersion, sdkVersion));
	}

	[Fact]
	public void InitOverloads()
	{
		using GraphicsBridge bridge = new(), other = new();
		Assert.Contains("1 contexts, 0 viewers, vdb True", Run(() => bridge.init(true)));
		Assert.Contains("2 contexts, 1 viewers, vdb False", Run(() => other.init(new IntPtr[2], 0, false, new[] { "v" })));
	}

	[Fact]
	public void RenderOnlyWithHandler()
	{
		using GraphicsBridge bridge = new();
		Assert.Empty(Run(bridge.render));
		bridge.init(false);
		// Contexts are updated before drawing, and the frame count starts at 1.
		Assert.Equal("1 contexts updated\nframe 1 rendered\n", Run(bridge.render));
	}

	[Fact]
	public void QuitOnlyWithImpl()
	{
		using GraphicsBridge bridge = new();
		Assert.Empty(Run(bridge.quit));
		bridge.init(true);
		Assert.Equal("vdb stopped\n", Run(bridge.quit));
	}

	[Fact]
	public void DisposeFreesOnce()
	{
		GraphicsBridge bridge = new();
		bridge.init(false);
		// The impl quits, the handler's one reference drops to zero, and then the impl is
		// destroyed and deleted.
		Assert.Matches("impl quit\\s+0 refs left\\s+impl destroyed\\s+impl deleted", Run(bridge.Dispose));
		Assert.Empty(Run(bridge.Dispose));
	}

	[Fact]
	public void GetInternalPtrHandsOutHandler()
	{
		using GraphicsBridge bridge = new();
		bridge.init(false);
		// The handler's first field is its base reference count, set to 1, so reading an int at
		// the pointer gives 1.
		Assert.Equal(1, Marshal.ReadInt32(bridge.getInternalPtr()));
	}
}
