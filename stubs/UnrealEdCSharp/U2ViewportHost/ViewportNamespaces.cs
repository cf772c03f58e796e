// Stand-in for the control library's viewport namespaces (U2ViewportHost and UnrealEdCSharp's
// MouseWrapper, CameraControls and GraphicsWrapper). MLevelViewportHwndHost.cs imports them but
// calls nothing in them, so each holds just one empty type that makes the namespace exist.
namespace U2ViewportHost
{
	public static class ViewportHost
	{
	}
}

namespace UnrealEdCSharp.MouseWrapper
{
	public static class MouseCapture
	{
	}
}

namespace UnrealEdCSharp.CameraControls
{
	public static class CameraControl
	{
	}
}

namespace UnrealEdCSharp.GraphicsWrapper
{
	public static class Graphics
	{
	}
}
