using System;
using System.Windows.Controls;
using System.Windows.Interop;

/// <summary>
/// A floating tool frame: a captioned interop window that shows one panel and sizes itself to it.
/// Closing the frame only hides it, so the frame and its panel can be shown again.
/// </summary>
unsafe class MWPFFrame : MWPFWindowWrapper
{
	const int SW_HIDE = 0;
	const int SW_SHOW = 5;

	/// <summary>Creates the frame hidden; SetContentAndShow fills and shows it.</summary>
	public MWPFFrame(HWND__* InParentWindowHandle, String InTitle)
	{
		InteropWindow = Module1.CreateHwndSource(InParentWindowHandle, new ContentControl(), InTitle, 100, 100, 0, 0,
			(int)WS.WS_CAPTION | (int)WS.WS_SYSMENU | (int)WS.WS_THICKFRAME, (int)WS.WS_EX_TOOLWINDOW, 0, false, true);
		InteropWindow.AddHook(new HwndSourceHook(MessageHookFunction));
	}

	/// <summary>Puts the content in the frame (a panel learns its frame) and shows the frame.</summary>
	public void SetContentAndShow(Object InContent)
	{
		((ContentControl)InteropWindow.RootVisual).Content = InContent;
		MWPFPanel Panel = InContent as MWPFPanel;
		if (Panel != null)
		{
			Panel.SetParentFrame(this);
		}
		Module1.ShowWindow(GetWindowHandle(), SW_SHOW);
	}

	IntPtr MessageHookFunction(IntPtr HWnd, int Msg, IntPtr WParam, IntPtr LParam, ref bool OutHandled)
	{
		if (Msg == (int)WM.WM_CLOSE)
		{
			Module1.ShowWindow(GetWindowHandle(), SW_HIDE);
			OutHandled = true;
		}
		return IntPtr.Zero;
	}
}
