/*
 * Prints the version strings, initializes the base system, then takes one bridge through render,
 * init, two renders, quit and disposal.
 */
#:project ../src/GraphicsBridge.csproj
using Havok.Graphics;

string interfaceVersion = "", sdkVersion = "";
GraphicsBridgeBaseSystem system = new();
system.getVersionInfo(ref interfaceVersion, ref sdkVersion);
Console.WriteLine($"{interfaceVersion} {sdkVersion}");
system.initBaseSystem(IntPtr.Zero, IntPtr.Zero);
using GraphicsBridge bridge = new();
// Render before init prints nothing, because no display handler exists yet.
bridge.render();
bridge.init(new IntPtr[2], IntPtr.Zero, true, ["a", "b"]);
bridge.render();
bridge.render();
bridge.quit();
