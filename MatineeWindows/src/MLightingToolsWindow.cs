using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows;

/// <summary>
/// The lighting tools window's native half: the GCHandle of its MLightingToolsWindow at offset 4,
/// then the lighting views that the editor's viewports draw while they are on.
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 16)]
internal struct FLightingToolsWindow
{
	[FieldOffset(4)] public MarshalSupport.NativeLightingToolsHandle WindowHandle;
	[FieldOffset(8)] public int bShowLightingBounds;
	[FieldOffset(12)] public int bShowShadowTraces;
}

/// <summary>
/// The lighting tools window: switches the lighting views of its native half on and off. Hosted as
/// a child window of the editor's frame for it.
/// </summary>
unsafe class MLightingToolsWindow : MWPFWindowWrapper, INotifyPropertyChanged
{
	const uint InitLightingToolsWindowResultOK = 1;

	FLightingToolsWindow* NativeWindow;

	public event PropertyChangedEventHandler PropertyChanged;

	public MLightingToolsWindow(FLightingToolsWindow* InNativeWindow)
	{
		NativeWindow = InNativeWindow;
	}

	public bool ShowLightingBounds
	{
		get { return NativeWindow->bShowLightingBounds != 0; }
		set { NativeWindow->bShowLightingBounds = value ? 1 : 0; }
	}

	public bool ShowShadowTraces
	{
		get { return NativeWindow->bShowShadowTraces != 0; }
		set { NativeWindow->bShowShadowTraces = value ? 1 : 0; }
	}

	public uint InitLightingToolsWindow(HWND__* InParentWindowHandle)
	{
		InteropWindow = Module1.CreateHwndSourceFromXaml(InParentWindowHandle, "LightingToolsWindow.xaml", "LightingToolsWindow", 0, 0, 0, 0,
			(int)WS.WS_CHILD | (int)WS.WS_VISIBLE, 0, 0, false, true);
		((FrameworkElement)InteropWindow.RootVisual).DataContext = this;
		return InitLightingToolsWindowResultOK;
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
	/// <summary>The lighting tools window made by InitializeLightingToolsWindow.</summary>
	internal static unsafe FLightingToolsWindow* LightingToolsWindowInstance;

	/// <summary>
	/// Creates the lighting tools window for its native half, keeps its handle at offset 4 and shows
	/// it in the parent window.
	/// </summary>
	internal static unsafe System.UInt32 InitializeLightingToolsWindow(FLightingToolsWindow* param_this, HWND__* InParentWindowHandle)
	{
		var OutLTWindow = new MLightingToolsWindow(param_this);
		AssignLightingToolsHandle(&param_this->WindowHandle, OutLTWindow);
		LightingToolsWindowInstance = param_this;
		return OutLTWindow.InitLightingToolsWindow(InParentWindowHandle);
	}

	/// <summary>The host made the lighting tools' native half: its slot at 4 gets an empty handle.</summary>
	internal static unsafe void ConstructLightingToolsWindow(FLightingToolsWindow* param_this)
	{
		AllocLightingToolsHandle(&param_this->WindowHandle, null);
	}

	/// <summary>The host destroys the lighting tools' native half: the window is disposed and the slot freed.</summary>
	internal static unsafe void DestructLightingToolsWindow(FLightingToolsWindow* param_this)
	{
		AssignLightingToolsHandle(&param_this->WindowHandle, null);
		FreeLightingToolsHandle((NativeLightingToolsSlot*)&param_this->WindowHandle);
		if (LightingToolsWindowInstance == param_this)
		{
			LightingToolsWindowInstance = null;
		}
	}

	/// <summary>The shown window reads its lighting views again.</summary>
	internal static unsafe void RefreshLightingTools()
	{
		NotifyLightingToolsPropertiesChanged(LightingToolsWindowInstance);
	}

	/// <summary>The lighting views are drawn only while the tools are up: hiding turns them off.</summary>
	internal static unsafe void OnLightingToolsHidden(FLightingToolsWindow* param_this)
	{
		param_this->bShowLightingBounds = 0;
		param_this->bShowShadowTraces = 0;
	}
}
