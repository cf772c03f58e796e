using System.Runtime.InteropServices;

/// <summary>
/// The content browser's native half, which its browser pane owns. The host hands the module
/// pointers to it (most calls), to its tickable part at 4 (TickContentBrowser) and to its
/// callback-listener part at 8 (the HandleBrowser*Event calls). At 16 it holds the GCHandle of its
/// MContentBrowserControl (ConstructContentBrowser allocates it, InitializeContentBrowser sets the target,
/// DestructContentBrowser disposes the control and frees it),
/// at 20 whether the browser holds the selection authority.
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 24)]
public struct FContentBrowser
{
	[FieldOffset(0)] public int BrowserBase;
	[FieldOffset(4)] public int TickableBase;
	[FieldOffset(8)] public int CallbackListenerBase;
	[FieldOffset(16)] public int ControlHandle;
	[FieldOffset(20)] public int bIsSelectionAuthority;
}
