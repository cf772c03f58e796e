using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

/// <summary>
/// The color picker's native half: its own copy of the pick request (CopyPickColorStruct) and, at
/// 76, the GCHandle of its panel.
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 80)]
internal struct FColorPickerWindow
{
	[FieldOffset(0)] public FPickColorStruct PickColorData;
	[FieldOffset(76)] public ColorPickerHandle Panel;
}

/// <summary>
/// A color picker: sliders for the color (red, green, blue; alpha is left as it is) that the
/// targets of its copy of the pick request get: the DWORD, float, partial float (red, green, blue
/// only) and FColor colors. Every open picker is in a static list, so the editor's tick
/// (TickColorPickerWPF) reaches them; a changed color is written to the targets on the next tick,
/// and the host is told of each object of the request's list.
/// </summary>
unsafe class MColorPickerPanel : MWPFPanel
{
	static List<MColorPickerPanel> ColorPickerPanels = new List<MColorPickerPanel>();

	FColorPickerWindow* NativePicker;
	Color CurrentColor = Colors.White;
	bool bColorChanged;

	/// <summary>Starts from the first target's color (FColor first, then DWORD, then float).</summary>
	public MColorPickerPanel(FColorPickerWindow* InNativePicker)
		: base("ColorPickerPanel.xaml")
	{
		NativePicker = InNativePicker;
		FPickColorStruct* PickColorData = &NativePicker->PickColorData;
		if (PickColorData->FColorArray.Num > 0)
		{
			CurrentColor = Module1.ConvertFColorToMediaColor((FColor*)PickColorData->FColorArray.Data[0]);
		}
		else if (PickColorData->DWORDColorArray.Num > 0)
		{
			CurrentColor = Module1.ConvertFColorToMediaColor((FColor*)PickColorData->DWORDColorArray.Data[0]);
		}
		else if (PickColorData->FLOATColorArray.Num > 0)
		{
			float* FloatColor = (float*)PickColorData->FLOATColorArray.Data[0];
			CurrentColor = Color.FromRgb((byte)(FloatColor[0] * 255.0f), (byte)(FloatColor[1] * 255.0f), (byte)(FloatColor[2] * 255.0f));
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
			FPickColorStruct* PickColorData = &NativePicker->PickColorData;
			// A DWORD color has the byte order of an FColor.
			for (int Index = 0; Index < PickColorData->FColorArray.Num; Index++)
			{
				WriteColor((FColor*)PickColorData->FColorArray.Data[Index]);
			}
			for (int Index = 0; Index < PickColorData->DWORDColorArray.Num; Index++)
			{
				WriteColor((FColor*)PickColorData->DWORDColorArray.Data[Index]);
			}
			for (int Index = 0; Index < PickColorData->FLOATColorArray.Num; Index++)
			{
				WriteColor((float*)PickColorData->FLOATColorArray.Data[Index]);
			}
			for (int Index = 0; Index < PickColorData->PartialFLOATColorArray.Num; Index++)
			{
				WriteColor((float*)PickColorData->PartialFLOATColorArray.Data[Index]);
			}
			for (int Index = 0; Index < PickColorData->RefreshWindows.Num; Index++)
			{
				Module1.PostEditChange(*Module1.GetObjectAt(&PickColorData->RefreshWindows, Index));
			}
		}
	}

	void WriteColor(FColor* TargetColor)
	{
		TargetColor->R = CurrentColor.R;
		TargetColor->G = CurrentColor.G;
		TargetColor->B = CurrentColor.B;
	}

	void WriteColor(float* TargetColor)
	{
		TargetColor[0] = CurrentColor.R / 255.0f;
		TargetColor[1] = CurrentColor.G / 255.0f;
		TargetColor[2] = CurrentColor.B / 255.0f;
	}

	/// <summary>OK writes the last change and closes the picker for good, releasing its native half.</summary>
	void OnOKClicked(Object Sender, RoutedEventArgs Args)
	{
		Tick();
		ColorPickerPanels.Remove(this);
		ParentFrame.Dispose();
		Module1.DestructColorPicker(NativePicker);
		NativePicker = null;
	}
}

internal partial class Module1
{
	/// <summary>
	/// Opens a color picker in a frame of its own. Its native half keeps a copy of the pick request
	/// and the panel's handle.
	/// </summary>
	internal static unsafe void ShowColorPickerWPF(HWND__* InParentWindowHandle, FPickColorStruct* InPickColorData)
	{
		FColorPickerWindow* NativePicker = (FColorPickerWindow*)malloc((UIntPtr)sizeof(FColorPickerWindow));
		*NativePicker = default(FColorPickerWindow);
		CopyPickColorStruct(&NativePicker->PickColorData, InPickColorData);
		var Frame = new MWPFFrame(InParentWindowHandle, "Color Picker");
		var Panel = new MColorPickerPanel(NativePicker);
		CreateColorPickerHandleFor(&NativePicker->Panel, Panel);
		Frame.SetContentAndShow(Panel);
	}

	/// <summary>Frees the picker's handle and its copy of the pick request, then its native half.</summary>
	internal static unsafe void DestructColorPicker(FColorPickerWindow* NativePicker)
	{
		FreeColorPickerHandle(&NativePicker->Panel);
		DestroyPickColorStruct(&NativePicker->PickColorData);
		delete(NativePicker);
	}
}
