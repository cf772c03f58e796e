using System;
using System.Runtime.InteropServices;

/// <summary>The welcome screen's native half: the GCHandles of its frame (offset 0) and panel (offset 4).</summary>
[StructLayout(LayoutKind.Explicit, Size = 8)]
internal struct FWelcomeScreen
{
	[FieldOffset(0)] public WpfFrameHandle Frame;
	[FieldOffset(4)] public NativeWelcomeScreenHandle Panel;
}

/// <summary>The welcome screen shown to the editor's user.</summary>
class MWelcomeScreenPanel : MWPFPanel
{
	public MWelcomeScreenPanel()
		: base("WelcomeScreen.xaml")
	{
	}
}

internal partial class Module1
{
	/// <summary>The one welcome screen; ReleaseWelcomeScreenStatic releases it.</summary>
	internal static unsafe FWelcomeScreen* WelcomeScreenInstance;

	/// <summary>
	/// The welcome screen, made on first use: its frame and panel are created and their handles
	/// kept at offsets 0 and 4. ShowWelcomeScreen shows it.
	/// </summary>
	internal static unsafe FWelcomeScreen* GetWelcomeScreenInstance()
	{
		if (WelcomeScreenInstance == null)
		{
			WelcomeScreenInstance = (FWelcomeScreen*)malloc((System.UIntPtr)sizeof(FWelcomeScreen));
			CreateWpfFrameHandleFor(&WelcomeScreenInstance->Frame, new MWPFFrame(null, "Welcome"));
			AllocWelcomeScreenHandle(&WelcomeScreenInstance->Panel, new MWelcomeScreenPanel());
		}
		return WelcomeScreenInstance;
	}

	/// <summary>Closes the welcome screen's frame and frees both handles.</summary>
	internal static unsafe void DestructWelcomeScreen(FWelcomeScreen* Screen)
	{
		GetWpfFrame(&Screen->Frame).Dispose();
		FreeWpfFrameHandle(&Screen->Frame);
		FreeWelcomeScreenHandle(&Screen->Panel);
	}
}
