/*
 * Drives a native debug-display renderer through a managed wrapper that holds raw native pointers.
 * The base-system class prepares and initializes native memory, initializes the base system,
 * optionally installs graphics create functions, and resizes the monitor stream. GraphicsBridge
 * keeps a display handler and an implementation pointer: render updates display contexts and then
 * draws whenever the handler is set, and Dispose quits and frees both.
 */
using System;

namespace Havok.Graphics
{

public class GraphicsBridgeBaseSystem : Havok.Tool.IBaseSystem
{
	public virtual unsafe void initBaseSystem(IntPtr info, IntPtr graphicsInfo)
	{
		// Memory is prepared before it is initialized with the caller's sync info, and the base
		// system is initialized after both.
		GraphicsNative.PrepareMemorySystem();
		GraphicsNative.InitMemorySystem((hkMemoryInitUtil.SyncInfo*)info.ToPointer());
		GraphicsNative.InitBaseSystem();

		// When graphicsInfo is null, no create functions are installed.
		if (graphicsInfo.ToPointer() != null)
		{
			GraphicsNative.hkgSystemSetCreateFunctions((hkgSystemCreateFuncs*)graphicsInfo.ToPointer());
		}
		GraphicsNative.ResizeMonitorStream();
	}

	public virtual void getVersionInfo(ref string interfaceVersion, ref string havokSdkVersion)
	{
		interfaceVersion = "2014.1.0.1";
		havokSdkVersion = "hk_2014.1.0-r1";
	}
}

public partial class GraphicsBridge : IDisposable
{
	public hkgDisplayWorldCLR m_world;
	public hkgDisplayContextCLR m_context;
	public hkgWindowCLR m_window;
	internal unsafe hkgDisplayHandler* m_debugDisplay;
	internal unsafe GraphicsBridgeImpl* m_impl;

	/// <summary>
	/// Each pointer is copied and nulled before it is freed, so a second call finds null and frees
	/// nothing twice.
	/// </summary>
	private unsafe void Release()
	{
		quit();
		hkgDisplayHandler* debugDisplay = m_debugDisplay;
		if ( debugDisplay != null )
		{
			m_debugDisplay = null;
			GraphicsNative.RemoveReference((hkReferencedObject*)debugDisplay);
		}
		GraphicsBridgeImpl* impl = m_impl;
		if (impl != null)
		{
			m_impl = null;
			GraphicsNative.ImplDestroy(impl);
			GraphicsNative.Delete(impl);
		}
	}

	/// <summary>
	/// Wraps the single context in a one-element array and forwards to the array overload.
	/// </summary>
	public void init(IntPtr ctx, IntPtr processFactory, bool runVdbServer, string[] viewerNames)
	{
		IntPtr[] contexts = new IntPtr[1];
		contexts[0] = ctx;
		init(contexts, processFactory, runVdbServer, viewerNames);
	}

	/// <summary>
	/// Passes zero pointers for the context and process factory, and no viewer names.
	/// </summary>
	public void init(bool runVdbServer)
	{
		init(IntPtr.Zero, IntPtr.Zero, runVdbServer, null);
	}

	public unsafe void quit()
	{
		if (m_impl != null) GraphicsNative.ImplQuit(m_impl);
	}

	public unsafe void render()
	{
		// With no handler, render does nothing.
		if ( m_debugDisplay != null )
		{
			GraphicsNative.UpdateDisplayContexts(m_debugDisplay);
			GraphicsNative.RenderDisplay(m_debugDisplay);
		}
	}

	public unsafe IntPtr getInternalPtr()
	{
		return new IntPtr(m_debugDisplay);
	}

	/// <summary>
	/// Release runs only when disposing is true.
	/// </summary>
	protected virtual void Dispose(bool disposing) { if (disposing) { Release(); } }

	public void Dispose()
	{
		Dispose(true);
		GC.SuppressFinalize(this);
	}
}

}
