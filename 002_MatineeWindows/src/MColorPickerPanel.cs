using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

/// <summary>
/// A color picker: sliders for the color (red, green, blue; alpha is left as it is) that its FColor
/// targets (the FColorArray of the pick request) get. Every open picker is in a static list, so the
/// editor's tick (TickColorPickerWPF) reaches them; a changed color is written to the targets on the
/// next tick.
/// </summary>
unsafe class MColorPickerPanel : MWPFPanel
{
	static List<MColorPickerPanel> ColorPickerPanels = new List<MColorPickerPanel>();

	/// <summary>The FColor pointers the picker writes.</summary>
	List<IntPtr> ColorTargets = new List<IntPtr>();
	Color CurrentColor = Colors.White;
	bool bColorChanged;

	/// <summary>Starts from the first target's color.</summary>
	public MColorPickerPanel(FPickColorStruct* InPickColorData)
		: base("ColorPickerPanel.xaml")
	{
		for (int Index = 0; Index < InPickColorData->FColorArray.Num; Index++)
		{
			ColorTargets.Add((IntPtr)InPickColorData->FColorArray.Data[Index]);
		}
		if (ColorTargets.Count > 0)
		{
			CurrentColor = Module1.ConvertFColorToMediaColor((FColor*)ColorTargets[0]);
		}
		// The view was bound (base constructor) before the color was read: it shows it now.
		RefreshAllProperties();
		((Button)LogicalTreeHelper.FindLogicalNode(this, "OKButton")).Click += OnOKClicked;
		ColorPickerPanels.Add(this);
	}

	public static uint GetNumColorPickerPanels()
	{
		return (uint)ColorPickerPanels.Count;
	}

	public static MColorPickerPanel GetStaticColorPicker(uint Index)
	{
		return ColorPickerPanels[(int)Index];
	}

	public byte Red
	{
		get { return CurrentColor.R; }
		set { CurrentColor.R = value; bColorChanged = true; }
	}

	public byte Green
	{
		get { return CurrentColor.G; }
		set { CurrentColor.G = value; bColorChanged = true; }
	}

	public byte Blue
	{
		get { return CurrentColor.B; }
		set { CurrentColor.B = value; bColorChanged = true; }
	}

	public void Tick()
	{
		if (bColorChanged)
		{
			bColorChanged = false;
			foreach (IntPtr Target in ColorTargets)
			{
				FColor* TargetColor = (FColor*)Target;
				TargetColor->R = CurrentColor.R;
				TargetColor->G = CurrentColor.G;
				TargetColor->B = CurrentColor.B;
			}
		}
	}

	/// <summary>OK writes the last change and closes the picker for good.</summary>
	void OnOKClicked(Object Sender, RoutedEventArgs Args)
	{
		Tick();
		ColorPickerPanels.Remove(this);
		ParentFrame.Dispose();
	}
}

internal partial class Module1
{
	/// <summary>Opens a color picker for the pick request in a frame of its own.</summary>
	internal static unsafe void ShowColorPickerWPF(HWND__* InParentWindowHandle, FPickColorStruct* InPickColorData)
	{
		var Frame = new MWPFFrame(InParentWindowHandle, "Color Picker");
		Frame.SetContentAndShow(new MColorPickerPanel(InPickColorData));
	}
}
