using System;
using System.Runtime.InteropServices;
using System.Windows;

/// <summary>The start page's native half: the GCHandle of its MStartPageControl at offset 4.</summary>
[StructLayout(LayoutKind.Explicit, Size = 8)]
internal struct FStartPage
{
	[FieldOffset(4)] public HandleSlot StartPageControl;
}

/// <summary>
/// The start page: a WPF view hosted as a child window of the editor's start page host, which
/// sizes it (Resize) and gives it focus (SetFocus).
/// </summary>
unsafe class MStartPageControl : MWPFWindowWrapper
{
	const uint InitStartPageResultOK = 1;

	public uint InitStartPage(WxStartPageHost* InParent, HWND__* InParentWindowHandle)
	{
		InteropWindow = Module1.CreateHwndSourceFromXaml(InParentWindowHandle, "StartPage.xaml", "StartPage", 0, 0, 0, 0,
			(int)WS.WS_CHILD | (int)WS.WS_VISIBLE, 0, 0, false, false);
		return InitStartPageResultOK;
	}

	public void Resize(HWND__* hWndParent, int x, int y, int Width, int Height)
	{
		Module1.SetWindowPos(GetWindowHandle(), null, x, y, Width, Height, (uint)SWP.SWP_NOZORDER);
	}

	public void SetFocus()
	{
		((UIElement)GetRootVisual()).Focus();
	}
}
