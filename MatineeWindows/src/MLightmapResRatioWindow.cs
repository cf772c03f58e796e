using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows;

/// <summary>
/// The lightmap resolution ratio window's native half: the GCHandle of its MLightmapResRatioWindow
/// at offset 4, and at 8 the ratio the user chose, which the window hands over when it is hidden.
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 12)]
internal struct FLightmapResRatioWindow
{
	[FieldOffset(4)] public MarshalSupport.ManagedLightmapHandle WindowHandle;
	[FieldOffset(8)] public float Ratio;
}

/// <summary>
/// The lightmap resolution ratio window: the ratio to scale lightmap resolutions by, hosted as a
/// child window of the editor's frame for it.
/// </summary>
unsafe class MLightmapResRatioWindow : MWPFWindowWrapper, INotifyPropertyChanged
{
	const uint InitLightmapResRatioWindowResultOK = 1;

	public event PropertyChangedEventHandler PropertyChanged;

	public float Ratio { get; set; } = 1.0f;

	public uint InitLightmapResRatioWindow(HWND__* InParentWindowHandle)
	{
		InteropWindow = Module1.CreateHwndSourceFromXaml(InParentWindowHandle, "LightmapResRatioWindow.xaml", "LightmapResRatioWindow", 0, 0, 0, 0,
			(int)WS.WS_CHILD | (int)WS.WS_VISIBLE, 0, 0, false, true);
		((FrameworkElement)InteropWindow.RootVisual).DataContext = this;
		return InitLightmapResRatioWindowResultOK;
	}

	public void OnPropertyChanged(String Info)
	{
		PropertyChangedEventHandler Handler = PropertyChanged;
		if (Handler != null)
		{
			Handler(this, new PropertyChangedEventArgs(Info));
		}
	}
}

internal partial class Module1
{
	/// <summary>The window was hidden: its native half takes the chosen ratio.</summary>
	internal static unsafe void OnLightmapWindowHidden(FLightmapResRatioWindow* param_this)
	{
		param_this->Ratio = GetLightmapResRatioWindow(&param_this->WindowHandle).Ratio;
	}
}
