// Stand-in for the editor's landscape edit mode (FEdModeLandscape) with its tool and brush
// settings, the landscapes it edits (ALandscape) with their paint layers, and the landscape view
// mode global: the values the landscape edit window reads and writes. Not the editing itself.
using System;
using System.Runtime.InteropServices;

/// <summary>Which way a tool's flatten, noise or rain works: both ways, raising or lowering.</summary>
public enum ELandscapeToolNoiseMode
{
	ELTNM_None = -1,
	ELTNM_Both = 0,
	ELTNM_Add = 1,
	ELTNM_Sub = 2,
}

/// <summary>How the viewports draw landscapes: normally, with the edited layer shown, or with the
/// layers' debug colours.</summary>
public enum ELandscapeViewMode
{
	ELVM_None = -1,
	ELVM_Normal = 0,
	ELVM_EditLayer = 1,
	ELVM_DebugLayer = 2,
}

/// <summary>The edit mode's tool and brush settings, and the size of its edit window.</summary>
[StructLayout(LayoutKind.Sequential)]
public struct FLandscapeUISettings
{
	public float ToolStrength;
	public float BrushRadius;
	public float BrushFalloff;
	public float AlphaBrushScale;
	public float AlphaBrushRotation;
	public float AlphaBrushPanU;
	public float AlphaBrushPanV;
	public ELandscapeToolNoiseMode FlattenMode;
	public int ErodeThresh;
	public int ErodeIterNum;
	public int ErodeSurfaceThickness;
	public ELandscapeToolNoiseMode ErosionNoiseMode;
	public float ErosionNoiseScale;
	public int RainAmount;
	public float SedimentCapacity;
	public int HErodeIterNum;
	public ELandscapeToolNoiseMode RainDistMode;
	public float RainDistScale;
	public uint bHErosionDetailSmooth;
	public float HErosionDetailScale;
	public ELandscapeToolNoiseMode NoiseMode;
	public float NoiseScale;
	public uint bDetailSmooth;
	public float DetailScale;
	/// <summary>The edit window's size; 0 until the window has saved it. The host keeps these
	/// settings from one session to the next.</summary>
	public int WindowWidth;
	public int WindowHeight;
}

/// <summary>One paint layer of a landscape. Bit 0 of Flags: no blending. LayerUsageDebugColor is
/// the layer's debug colour channels as a bit mask (1 red, 2 green, 4 blue).</summary>
[StructLayout(LayoutKind.Sequential)]
public unsafe struct FLandscapeLayerInfo
{
	public FString LayerName;
	public float Hardness;
	public uint Flags;
	public int LayerUsageDebugColor;
	/// <summary>The layer's thumbnail, or null.</summary>
	public FObjectThumbnail* Thumbnail;
}

/// <summary>A landscape in the world: its name and paint layers. The host rebuilds its preview
/// caches (the materials drawn for the layers) when PreviewCacheRevision changes.</summary>
[StructLayout(LayoutKind.Sequential)]
public unsafe struct ALandscape
{
	public FString Name;
	public FLandscapeLayerInfo* LayerInfos;
	public int NumLayerInfos;
	public int PreviewCacheRevision;
}

/// <summary>The landscape edit mode: its settings, the landscape being edited (CurrentBrush), the
/// selected tool of its NumTools, and the landscapes of the loaded levels.</summary>
[StructLayout(LayoutKind.Sequential)]
public unsafe struct FEdModeLandscape
{
	public FLandscapeUISettings UISettings;
	public ALandscape* CurrentBrush;
	public int CurrentToolIndex;
	public int NumTools;
	public ALandscape** Landscapes;
	public int NumLandscapes;
}

internal partial class Module1
{
	/// <summary>The view mode the viewports draw landscapes with.</summary>
	internal static ELandscapeViewMode GLandscapeViewMode = ELandscapeViewMode.ELVM_Normal;
}
