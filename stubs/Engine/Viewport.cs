// Stand-in for the editor's native host: the level viewports (their types and the editor's viewport
// client, which owns the viewport's child window) and the sequence editor whose director
// and record panels the module shows. The viewport's window is a user32 child window, so it works
// where WPF does. Memory comes from Marshal.AllocHGlobal.
using System;
using System.Runtime.InteropServices;

/// <summary>The kinds of level viewport.</summary>
public enum ELevelViewportType
{
	LVT_None = -1,
	LVT_OrthoXY = 0,
	LVT_OrthoXZ = 1,
	LVT_OrthoYZ = 2,
	LVT_Perspective = 3,
}

/// <summary>The editor's level viewport client: the viewport's type, its child window, and whether
/// it takes the joystick to move its camera.</summary>
[StructLayout(LayoutKind.Explicit, Size = 16)]
public unsafe struct FEditorLevelViewportClient
{
	[FieldOffset(0)] public ELevelViewportType ViewportType;
	[FieldOffset(4)] public uint bUseJoystickCapture;
	[FieldOffset(8)] public HWND__* ViewportWindow;
}

/// <summary>The sequence editor's frame: its window and the slots of its director and record
/// panels (made empty by ConstructInterpEdPanels, filled by the module).</summary>
[StructLayout(LayoutKind.Explicit, Size = 24)]
internal struct WxInterpEd
{
	[FieldOffset(0)] public wxWindow Window;
	[FieldOffset(16)] public DirectorPanelHandle DirectorPanels;
	[FieldOffset(20)] public RecordPanelHandle RecordPanels;
}

internal partial class Module1
{
	[DllImport("user32.dll", CharSet = CharSet.Unicode)]
	static extern unsafe HWND__* CreateWindowExW(int ExStyle, string ClassName, string WindowName, int Style, int X, int Y, int Width, int Height, HWND__* Parent, IntPtr Menu, IntPtr Instance, IntPtr Param);

	[DllImport("user32.dll")]
	static extern unsafe int DestroyWindow(HWND__* hWnd);

	/// <summary>Makes a viewport client of the type with its window, a visible child of the parent.</summary>
	internal static unsafe FEditorLevelViewportClient* CreateLevelViewportClient(HWND__* InParentWindow, ELevelViewportType InViewportType, uint bInUseJoystickCapture)
	{
		FEditorLevelViewportClient* Client = (FEditorLevelViewportClient*)Marshal.AllocHGlobal(sizeof(FEditorLevelViewportClient));
		Client->ViewportType = InViewportType;
		Client->bUseJoystickCapture = bInUseJoystickCapture;
		Client->ViewportWindow = CreateWindowExW(0, "STATIC", "LevelViewport", (int)WS.WS_CHILD | (int)WS.WS_VISIBLE, 0, 0, 0, 0, InParentWindow, IntPtr.Zero, IntPtr.Zero, IntPtr.Zero);
		return Client;
	}

	/// <summary>Destroys the viewport client's window and the client.</summary>
	internal static unsafe void DestroyLevelViewportClient(FEditorLevelViewportClient* InClient)
	{
		DestroyWindow(InClient->ViewportWindow);
		Marshal.FreeHGlobal((IntPtr)InClient);
	}
}
