// Stand-in for the control library's WPF_Controls and WPF_Extenstion namespaces. The landscape edit
// window (MLandscapeEditWindow.cs) imports them but uses nothing in them, so each holds just one
// empty type that makes the namespace exist.
namespace WPF_Controls
{
	public static class Controls
	{
	}
}

namespace WPF_Extenstion
{
	public static class Extensions
	{
	}
}
