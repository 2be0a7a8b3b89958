// Stand-in for the native Havok base system and debug-display renderer, in managed code.
using System;
using System.Runtime.InteropServices;

namespace Havok.Tool
{
public interface IBaseSystem
{
	void initBaseSystem(IntPtr info, IntPtr graphicsInfo);
	void getVersionInfo(ref string interfaceVersion, ref string havokSdkVersion);
}
}

namespace Havok.Graphics
{
public static class hkMemoryInitUtil { public struct SyncInfo { } }
public struct hkgSystemCreateFuncs { }
public struct hkReferencedObject { public int m_refs; }
public struct hkgDisplayHandler { public hkReferencedObject m_base; public int m_contexts, m_frames; }
public struct GraphicsBridgeImpl { public bool m_vdb; public int m_viewers; }

public static unsafe class GraphicsNative
{
	public static void PrepareMemorySystem() => Console.WriteLine("memory prepared");
	public static void InitMemorySystem(hkMemoryInitUtil.SyncInfo* info) => Console.WriteLine("memory initialized");
	public static void InitBaseSystem() => Console.WriteLine("base system initialized");
	public static void hkgSystemSetCreateFunctions(hkgSystemCreateFuncs* funcs) => Console.WriteLine("create functions set");
	public static void ResizeMonitorStream() => Console.WriteLine("monitor stream resized");

	public static GraphicsBridgeImpl* New()
	{
		GraphicsBridgeImpl* impl = (GraphicsBridgeImpl*)Marshal.AllocHGlobal(sizeof(GraphicsBridgeImpl));
		Console.WriteLine("impl created");
		return impl;
	}

	public static hkgDisplayHandler* ImplInit(GraphicsBridgeImpl* impl, IntPtr[] contexts, IntPtr processFactory, bool runVdbServer, string[] viewerNames)
	{
		*impl = new() { m_vdb = runVdbServer, m_viewers = viewerNames?.Length ?? 0 };
		hkgDisplayHandler* handler = (hkgDisplayHandler*)Marshal.AllocHGlobal(sizeof(hkgDisplayHandler));
		*handler = new() { m_contexts = contexts.Length };
		handler->m_base.m_refs = 1;
		Console.WriteLine($"{contexts.Length} contexts, {impl->m_viewers} viewers, vdb {runVdbServer}");
		return handler;
	}

	public static void ImplQuit(GraphicsBridgeImpl* impl)
	{
		Console.WriteLine(impl->m_vdb ? "vdb stopped" : "impl quit");
		impl->m_vdb = false;
	}

	public static void ImplDestroy(GraphicsBridgeImpl* impl) => Console.WriteLine("impl destroyed");
	public static void Delete(GraphicsBridgeImpl* impl) { Marshal.FreeHGlobal((IntPtr)impl); Console.WriteLine("impl deleted"); }

	public static void RemoveReference(hkReferencedObject* obj)
	{
		Console.WriteLine($"{--obj->m_refs} refs left");
		if (obj->m_refs == 0) Marshal.FreeHGlobal((IntPtr)obj);
	}

	public static void UpdateDisplayContexts(hkgDisplayHandler* handler) => Console.WriteLine($"{handler->m_contexts} contexts updated");
	public static void RenderDisplay(hkgDisplayHandler* handler) => Console.WriteLine($"frame {++handler->m_frames} rendered");
}
}
