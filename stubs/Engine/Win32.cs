// Stand-in for the editor's native host: the Win32 window calls and constants the module's windows
// use (user32's own functions, so they work where WPF does), and the wx window types the host hands
// the module (opaque: the module only passes their pointers on).
using System;
using System.Runtime.InteropServices;

/// <summary>A native window handle.</summary>
public struct HWND__
{
	public int Unused;
}

/// <summary>The wx window that hosts the start page.</summary>
public struct WxStartPageHost
{
	public int Unused;
}

/// <summary>The editor's file dialog, and the wx dialog it derives from.</summary>
public struct WxFileDialog
{
	public int Unused;
}

public struct wxFileDialog
{
	public int Unused;
}

/// <summary>Window styles (WS_EX_ ones too).</summary>
public enum WS
{
	WS_CHILD = 0x40000000,
	WS_VISIBLE = 0x10000000,
	WS_CAPTION = 0x00C00000,
	WS_SYSMENU = 0x00080000,
	WS_THICKFRAME = 0x00040000,
	WS_EX_TOOLWINDOW = 0x00000080,
}

/// <summary>SetWindowPos flags.</summary>
public enum SWP : uint
{
	SWP_NOSIZE = 0x0001,
	SWP_NOMOVE = 0x0002,
	SWP_NOZORDER = 0x0004,
}

/// <summary>Window messages.</summary>
public enum WM
{
	WM_CLOSE = 0x0010,
	WM_GETOBJECT = 0x003D,
	WM_GETDLGCODE = 0x0087,
}

/// <summary>WM_GETDLGCODE answers.</summary>
public enum DialogCodes
{
	DLGC_WANTALLKEYS = 0x0004,
}

internal partial class Module1
{
	[DllImport("user32.dll")]
	internal static extern unsafe int ShowWindow(HWND__* hWnd, int nCmdShow);

	[DllImport("user32.dll")]
	internal static extern unsafe int SetWindowPos(HWND__* hWnd, HWND__* hWndInsertAfter, int X, int Y, int cx, int cy, uint uFlags);

	[DllImport("user32.dll")]
	internal static extern unsafe int IsWindowVisible(HWND__* hWnd);

	/// <summary>The wx dialog's destructor; the stand-in dialog owns nothing.</summary>
	internal static unsafe void DestroyFileDialog(wxFileDialog* Dialog)
	{
	}
}
