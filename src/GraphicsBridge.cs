/*
 * Creates the native bridge implementation, then initializes it with the contexts, viewer names
 * and server flag, and keeps the debug display handler it returns.
 */
using System;

namespace Havok.Graphics
{

public partial class GraphicsBridge
{
	public unsafe void init(IntPtr[] contexts, IntPtr processFactory, bool runVdbServer, string[] viewerNames)
	{
		m_impl = GraphicsNative.New();
		m_debugDisplay = GraphicsNative.ImplInit(m_impl, contexts, processFactory, runVdbServer, viewerNames);
	}
}

public class hkgDisplayWorldCLR { }
public class hkgDisplayContextCLR { }
public class hkgWindowCLR { }

}
