/*
 * Backs a WPF landscape editing window with properties that its bindings read and write. There are
 * two kinds of property. Managed properties keep their own field and raise PropertyChanged only
 * when the value changes. Native-backed properties pass straight through to the editor mode object
 * held in LandscapeEditSystem, using AzureEditLandscape getters and setters. The list of layer
 * targets is kept in step with the native layer entries in both directions: edits to a target's
 * hardness or view-mode flags are written into the native layer data, and UpdateTarget rebuilds
 * list entries from that data. List positions sit one slot above native layer indices, so layer 0
 * lives at list position 1. Tool buttons switch the native tool and then show the option panel
 * that matches the tool the native side reports.
 */
using System;
using System.ComponentModel;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Interop;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using WPF_Landscape;


/// <summary>
/// Most managed properties compare the incoming value with the stored one before notifying, so
/// assigning the same value twice produces a single PropertyChanged. The native-backed ones refresh
/// their bindings only through RefreshAllProperties.
/// </summary>
internal class MLandscapeEditWindow : MWPFWindowWrapper, INotifyPropertyChanged
{
    /// <summary>
    /// Holds the delegate behind the PropertyChanged event. The event accessors combine and remove
    /// handlers into it under a lock, and raise_PropertyChanged reads it once per raise.
    /// </summary>
    private PropertyChangedEventHandler PropertyChangedHandler;

    /// <summary>
    /// Native mode object that every native-backed property and most handlers dereference at fixed
    /// byte offsets. It must point at a live object while the window is bound, because nothing here
    /// checks it for null before adding an offset.
    /// </summary>
    protected unsafe FEdModeLandscape* LandscapeEditSystem;

    private ComboBox LandscapeComboBox;

    private Button ImportButton;

    private int CurrentLandscapeIndexValue;

    /// <summary>
    /// The Landscapes setter compares lists by reference. Adding items to the same list instance
    /// raises no notification, so a new list has to be assigned for bindings to refresh.
    /// </summary>
    private List<string> LandscapesValue;

    private string HeightmapFileNameStringValue;

    private int WidthValue;

    private int HeightValue;

    private int SectionSizeValue;

    private int NumSectionsValue;

    private int TotalComponentsValue;

    /// <summary>
    /// Public field behind LandscapeImportLayersProperty. Writing the field directly skips the
    /// change notification that the property raises.
    /// </summary>
    public LandscapeImportLayers LandscapeImportLayersValue;

    /// <summary>
    /// Holds 0 or 1 when written through ExportLayers. The getter treats any nonzero value as true.
    /// </summary>
    public uint bExportLayers;

    public LandscapeTargets LandscapeTargetsValue;

    public ListBox TargetListBox;

    /// <summary>
    /// Position in LandscapeTargetsValue, not a native layer index. EditHardness_Click subtracts
    /// one to reach the layer, so position 0 maps to no layer at all.
    /// </summary>
    private int CurrentTargetIndexValue;

    /// <summary>
    /// Stored as 0 or 1 by the NoBlending setter, with the same nonzero-is-true reading as
    /// bExportLayers.
    /// </summary>
    public uint bNoBlending;

    private string AddLayerNameStringValue;

    /// <summary>
    /// Lives only in managed memory. Per-layer hardness in the native data is written by the target
    /// handlers instead.
    /// </summary>
    private float HardnessValue;

    public Button AlphaTextureUseRButton;

    public Button AlphaTextureUseGButton;

    public Button AlphaTextureUseBButton;

    public Button AlphaTextureUseAButton;

    public int HeightmapFileSize;

    public string LastImportPath;

    public int CurrentLandscapeIndex
    {
        get
        {
            return CurrentLandscapeIndexValue;
        }
        set
        {
            // The equality guard stops a two-way binding from bouncing the same value back as a
            // fresh notification. The same guard is used by each managed setter below.
            if (CurrentLandscapeIndexValue!=value){
                 CurrentLandscapeIndexValue=value;
            OnPropertyChanged("CurrentLandscapeIndex");}
        }
    }

    public List<string> Landscapes
    {
        get
        {
            return LandscapesValue;
        }
        set
        {
            // The != here compares the list references, not their contents.
            if (LandscapesValue!=value){
                LandscapesValue=value;
             OnPropertyChanged("Landscapes");
            }}
    }

    public string HeightmapFileNameString
    {
        get
        {
            return HeightmapFileNameStringValue;
        }
        set
        {
            // String != compares contents, so assigning an equal string held in a different
            // instance does not notify.
            if (HeightmapFileNameStringValue!=value){
                 HeightmapFileNameStringValue=value;
            OnPropertyChanged("HeightmapFileNameString");}
        }
    }

    public int Width
    {
        get
        {
            return WidthValue;
        }
        set
        {
            if (WidthValue!=value){
                 WidthValue=value;
            OnPropertyChanged("Width");}
        }
    }

    public int Height
    {
        get
        {
            return HeightValue;
        }
        set
        {
            if (HeightValue!=value){
                 HeightValue=value;
            OnPropertyChanged("Height");}
        }
    }

    public int SectionSize
    {
        get
        {
            return SectionSizeValue;
        }
        set
        {
            if (SectionSizeValue!=value){
                SectionSizeValue=value;
             OnPropertyChanged("SectionSize");
            }}
    }

    public int NumSections
    {
        get
        {
            return NumSectionsValue;
        }
        set
        {
            if (NumSectionsValue!=value){
                NumSectionsValue=value;
              OnPropertyChanged("NumSections");
            }}
    }

    public int TotalComponents
    {
        get
        {
            return TotalComponentsValue;
        }
        set
        {
            if (TotalComponentsValue!=value){
                TotalComponentsValue=value;
              OnPropertyChanged("TotalComponents");
            }}
    }

    public LandscapeImportLayers LandscapeImportLayersProperty
    {
        get
        {
            return LandscapeImportLayersValue;
        }
        set
        {
            // The collection is compared by reference, so only assigning a different collection
            // object raises the notification.
            if (value!=LandscapeImportLayersValue){
                     LandscapeImportLayersValue=value;
             OnPropertyChanged("LandscapeImportLayersProperty");
            }}
    }

    public bool ExportLayers
    {
        get
        {
            return bExportLayers != 0;
        }
        set
        {
            // The new flag is turned into 0 or 1 before it is compared with the stored uint. For
            // example, stored 1 and value true gives 1 == 1, so nothing is written and nothing is
            // raised.
            if (((value ? 1 : 0)) != bExportLayers){
                bExportLayers = (uint)((value ? 1 : 0));
             OnPropertyChanged("ExportLayers");
            }}
    }

    public LandscapeTargets LandscapeTargetsProperty
    {
        get
        {
            return LandscapeTargetsValue;
        }
        set
        {
            if (value!=LandscapeTargetsValue){
                     LandscapeTargetsValue=value;
             OnPropertyChanged("LandscapeTargetsProperty");
            }}
    }

    public int CurrentTargetIndex
    {
        get
        {
            return CurrentTargetIndexValue;
        }
        set
        {
            if (CurrentTargetIndexValue!=value){
                 CurrentTargetIndexValue=value;
            OnPropertyChanged("CurrentTargetIndex");}
        }
    }

    public string AddLayerNameString
    {
        get
        {
            return AddLayerNameStringValue;
        }
        set
        {
            if (AddLayerNameStringValue!=value){
                 AddLayerNameStringValue=value;
            OnPropertyChanged("AddLayerNameString");}
        }
    }

    public float Hardness
    {
        get
        {
            return HardnessValue;
        }
        set
        {
            if (HardnessValue!=value){
                 HardnessValue=value;
            OnPropertyChanged("Hardness");}
        }
    }

    public bool NoBlending
    {
        get
        {
            return bNoBlending != 0;
        }
        set
        {
            if (((value ? 1 : 0)) != bNoBlending){
                bNoBlending = (uint)((value ? 1 : 0));
             OnPropertyChanged("NoBlending");
            }}
    }

    public unsafe float ToolStrength
    {
        get
        {
            // The settings pointer is the address of LandscapeEditSystem plus 56 bytes,
            // reinterpreted as FLandscapeUISettings*. The checked conversion to IntPtr throws
            // OverflowException if the 64-bit sum does not fit the process pointer size. Every
            // native-backed property below builds the pointer the same way.
            return AzureEditLandscape.GetToolStrength((FLandscapeUISettings*) ((void*) checked((IntPtr) unchecked((long) ((void*)LandscapeEditSystem) + 56))));
        }
        set
        {
            // The native value is read first and written only when it differs. No PropertyChanged
            // is raised here, so other bindings to ToolStrength update only after
            // RefreshAllProperties.
            if ((AzureEditLandscape.GetToolStrength((FLandscapeUISettings*) ((void*) checked((IntPtr) unchecked((long) ((void*)LandscapeEditSystem) + 56))))!=value)){
                 AzureEditLandscape.SetToolStrength((FLandscapeUISettings*) ((void*) checked((IntPtr) unchecked((long) ((void*)LandscapeEditSystem) + 56))),value);
            }
        }
    }

    public unsafe float BrushRadius
    {
        get
        {
            return AzureEditLandscape.GetBrushRadius((FLandscapeUISettings*) ((void*) checked((IntPtr) unchecked((long) ((void*)LandscapeEditSystem) + 56))));
        }
        set
        {
            if ((AzureEditLandscape.GetBrushRadius((FLandscapeUISettings*) ((void*) checked((IntPtr) unchecked((long) ((void*)LandscapeEditSystem) + 56))))!=value)){
                 AzureEditLandscape.SetBrushRadius((FLandscapeUISettings*) ((void*) checked((IntPtr) unchecked((long) ((void*)LandscapeEditSystem) + 56))),value);
            }
        }
    }

    public unsafe float BrushFalloff
    {
        get
        {
            return AzureEditLandscape.GetBrushFalloff((FLandscapeUISettings*) ((void*) checked((IntPtr) unchecked((long) ((void*)LandscapeEditSystem) + 56))));
        }
        set
        {
            if ((AzureEditLandscape.GetBrushFalloff((FLandscapeUISettings*) ((void*) checked((IntPtr) unchecked((long) ((void*)LandscapeEditSystem) + 56))))!=value)){
                 AzureEditLandscape.SetBrushFalloff((FLandscapeUISettings*) ((void*) checked((IntPtr) unchecked((long) ((void*)LandscapeEditSystem) + 56))),value);
            }
        }
    }

    public unsafe float AlphaBrushScale
    {
        get
        {
            return AzureEditLandscape.GetAlphaBrushScale((FLandscapeUISettings*) ((void*) checked((IntPtr) unchecked((long) ((void*)LandscapeEditSystem) + 56))));
        }
        set
        {
            if ((AzureEditLandscape.GetAlphaBrushScale((FLandscapeUISettings*) ((void*) checked((IntPtr) unchecked((long) ((void*)LandscapeEditSystem) + 56))))!=value)){
                 AzureEditLandscape.SetAlphaBrushScale((FLandscapeUISettings*) ((void*) checked((IntPtr) unchecked((long) ((void*)LandscapeEditSystem) + 56))),value);
            }
        }
    }

    public unsafe float AlphaBrushRotation
    {
        get
        {
            return AzureEditLandscape.GetAlphaBrushRotation((FLandscapeUISettings*) ((void*) checked((IntPtr) unchecked((long) ((void*)LandscapeEditSystem) + 56))));
        }
        set
        {
            if ((AzureEditLandscape.GetAlphaBrushRotation((FLandscapeUISettings*) ((void*) checked((IntPtr) unchecked((long) ((void*)LandscapeEditSystem) + 56))))!=value)){
                 AzureEditLandscape.SetAlphaBrushRotation((FLandscapeUISettings*) ((void*) checked((IntPtr) unchecked((long) ((void*)LandscapeEditSystem) + 56))),value);
            }
        }
    }

    public unsafe float AlphaBrushPanU
    {
        get
        {
            return AzureEditLandscape.GetAlphaBrushPanU((FLandscapeUISettings*) ((void*) checked((IntPtr) unchecked((long) ((void*)LandscapeEditSystem) + 56))));
        }
        set
        {
            if ((AzureEditLandscape.GetAlphaBrushPanU((FLandscapeUISettings*) ((void*) checked((IntPtr) unchecked((long) ((void*)LandscapeEditSystem) + 56))))!=value)){
                 AzureEditLandscape.SetAlphaBrushPanU((FLandscapeUISettings*) ((void*) checked((IntPtr) unchecked((long) ((void*)LandscapeEditSystem) + 56))),value);
            }
        }
    }

    public unsafe float AlphaBrushPanV
    {
        get
        {
            return AzureEditLandscape.GetAlphaBrushPanV((FLandscapeUISettings*) ((void*) checked((IntPtr) unchecked((long) ((void*)LandscapeEditSystem) + 56))));
        }
        set
        {
            if ((AzureEditLandscape.GetAlphaBrushPanV((FLandscapeUISettings*) ((void*) checked((IntPtr) unchecked((long) ((void*)LandscapeEditSystem) + 56))))!=value)){
                 AzureEditLandscape.SetAlphaBrushPanV((FLandscapeUISettings*) ((void*) checked((IntPtr) unchecked((long) ((void*)LandscapeEditSystem) + 56))),value);
            }
        }
    }

    public unsafe bool IsFlattenModeBoth
    {
        get
        {
            // The three flatten flags are views of one native mode value. Each getter is true only
            // when the mode equals its own enum member.
            bool b = AzureEditLandscape.GetFlattenMode((FLandscapeUISettings*) ((void*) checked((IntPtr) unchecked((long) ((void*)LandscapeEditSystem) + 56)))) == ELandscapeToolNoiseMode.Type.Both;
            return b;
        }
        set
        {
            bool b = AzureEditLandscape.GetFlattenMode((FLandscapeUISettings*) ((void*) checked((IntPtr) unchecked((long) ((void*)LandscapeEditSystem) + 56)))) == ELandscapeToolNoiseMode.Type.Both;
            if (value!=b){
                 // Setting the flag true writes its mode. Setting it false writes the enum value
                 // -1, but only when the mode currently is Both. For example, with the mode at
                 // Add, setting IsFlattenModeBoth to false finds b false and value false, so
                 // nothing is written.
                 AzureEditLandscape.SetFlattenMode((FLandscapeUISettings*) ((void*) checked((IntPtr) unchecked((long) ((void*)LandscapeEditSystem) + 56))), value ? ELandscapeToolNoiseMode.Type.Both : (ELandscapeToolNoiseMode.Type)(-1));
            }
        }
    }

    public unsafe bool IsFlattenModeAdd
    {
        get
        {
            bool b = AzureEditLandscape.GetFlattenMode((FLandscapeUISettings*) ((void*) checked((IntPtr) unchecked((long) ((void*)LandscapeEditSystem) + 56)))) == ELandscapeToolNoiseMode.Type.Add;
            return b;
        }
        set
        {
            bool b = AzureEditLandscape.GetFlattenMode((FLandscapeUISettings*) ((void*) checked((IntPtr) unchecked((long) ((void*)LandscapeEditSystem) + 56)))) == ELandscapeToolNoiseMode.Type.Add;
            if (value!=b){
                // Same pattern with Add. Setting this flag true while the mode is Both replaces
                // Both with Add, which turns IsFlattenModeBoth false on its next read.
                AzureEditLandscape.SetFlattenMode((FLandscapeUISettings*) ((void*) checked((IntPtr) unchecked((long) ((void*)LandscapeEditSystem) + 56))), value ? ELandscapeToolNoiseMode.Type.Add : (ELandscapeToolNoiseMode.Type)(-1));
            }
        }
    }

    public unsafe bool IsFlattenModeSub
    {
        get
        {
            bool b = AzureEditLandscape.GetFlattenMode((FLandscapeUISettings*) ((void*) checked((IntPtr) unchecked((long) ((void*)LandscapeEditSystem) + 56)))) == ELandscapeToolNoiseMode.Type.Sub;
            return b;
        }
        set
        {
            bool b = AzureEditLandscape.GetFlattenMode((FLandscapeUISettings*) ((void*) checked((IntPtr) unchecked((long) ((void*)LandscapeEditSystem) + 56)))) == ELandscapeToolNoiseMode.Type.Sub;
            if (value!=b){
                 // Same pattern with Sub, writing -1 only when turning off a mode that is
                 // currently Sub.
                 AzureEditLandscape.SetFlattenMode((FLandscapeUISettings*) ((void*) checked((IntPtr) unchecked((long) ((void*)LandscapeEditSystem) + 56))), value ? ELandscapeToolNoiseMode.Type.Sub : (ELandscapeToolNoiseMode.Type)(-1));
            }
        }
    }

    public unsafe int ErodeThresh
    {
        get
        {
            return AzureEditLandscape.GetErodeThresh((FLandscapeUISettings*) ((void*) checked((IntPtr) unchecked((long) ((void*)LandscapeEditSystem) + 56))));
        }
        set
        {
            if ((AzureEditLandscape.GetErodeThresh((FLandscapeUISettings*) ((void*) checked((IntPtr) unchecked((long) ((void*)LandscapeEditSystem) + 56))))!=value)){
                 AzureEditLandscape.SetErodeThresh((FLandscapeUISettings*) ((void*) checked((IntPtr) unchecked((long) ((void*)LandscapeEditSystem) + 56))),value);
            }
        }
    }

    public unsafe int ErodeIterationNum
    {
        get
        {
            return AzureEditLandscape.GetErodeIterationNum((FLandscapeUISettings*) ((void*) checked((IntPtr) unchecked((long) ((void*)LandscapeEditSystem) + 56))));
        }
        set
        {
            if ((AzureEditLandscape.GetErodeIterationNum((FLandscapeUISettings*) ((void*) checked((IntPtr) unchecked((long) ((void*)LandscapeEditSystem) + 56))))!=value)){
                 AzureEditLandscape.SetErodeIterationNum((FLandscapeUISettings*) ((void*) checked((IntPtr) unchecked((long) ((void*)LandscapeEditSystem) + 56))),value);
            }
        }
    }

    public unsafe int ErodeSurfaceThickness
    {
        get
        {
            return AzureEditLandscape.GetErodeSurfaceThickness((FLandscapeUISettings*) ((void*) checked((IntPtr) unchecked((long) ((void*)LandscapeEditSystem) + 56))));
        }
        set
        {
            if ((AzureEditLandscape.GetErodeSurfaceThickness((FLandscapeUISettings*) ((void*) checked((IntPtr) unchecked((long) ((void*)LandscapeEditSystem) + 56))))!=value)){
                 AzureEditLandscape.SetErodeSurfaceThickness((FLandscapeUISettings*) ((void*) checked((IntPtr) unchecked((long) ((void*)LandscapeEditSystem) + 56))),value);
            }
        }
    }

    public unsafe bool IsErosionNoiseModeBoth
    {
        get
        {
            // The erosion noise flags follow the flatten-mode pattern, over the value read by
            // GetErosionNoiseMode.
            bool b = AzureEditLandscape.GetErosionNoiseMode((FLandscapeUISettings*) ((void*) checked((IntPtr) unchecked((long) ((void*)LandscapeEditSystem) + 56)))) == ELandscapeToolNoiseMode.Type.Both;
            return b;
        }
        set
        {
            bool b = AzureEditLandscape.GetErosionNoiseMode((FLandscapeUISettings*) ((void*) checked((IntPtr) unchecked((long) ((void*)LandscapeEditSystem) + 56)))) == ELandscapeToolNoiseMode.Type.Both;
            if (value!=b){
                 // Writes Both when set true, or -1 when cleared while the mode is Both.
                 AzureEditLandscape.SetErosionNoiseMode((FLandscapeUISettings*) ((void*) checked((IntPtr) unchecked((long) ((void*)LandscapeEditSystem) + 56))), value ? ELandscapeToolNoiseMode.Type.Both : (ELandscapeToolNoiseMode.Type)(-1));
            }
        }
    }

    public unsafe bool IsErosionNoiseModeAdd
    {
        get
        {
            bool b = AzureEditLandscape.GetErosionNoiseMode((FLandscapeUISettings*) ((void*) checked((IntPtr) unchecked((long) ((void*)LandscapeEditSystem) + 56)))) == ELandscapeToolNoiseMode.Type.Add;
            return b;
        }
        set
        {
            bool b = AzureEditLandscape.GetErosionNoiseMode((FLandscapeUISettings*) ((void*) checked((IntPtr) unchecked((long) ((void*)LandscapeEditSystem) + 56)))) == ELandscapeToolNoiseMode.Type.Add;
            if (value!=b){
                // Writes Add when set true, or -1 when cleared while the mode is Add.
                AzureEditLandscape.SetErosionNoiseMode((FLandscapeUISettings*) ((void*) checked((IntPtr) unchecked((long) ((void*)LandscapeEditSystem) + 56))), value ? ELandscapeToolNoiseMode.Type.Add : (ELandscapeToolNoiseMode.Type)(-1));
            }
        }
    }

    public unsafe bool IsErosionNoiseModeSub
    {
        get
        {
            bool b = AzureEditLandscape.GetErosionNoiseMode((FLandscapeUISettings*) ((void*) checked((IntPtr) unchecked((long) ((void*)LandscapeEditSystem) + 56)))) == ELandscapeToolNoiseMode.Type.Sub;
            return b;
        }
        set
        {
            bool b = AzureEditLandscape.GetErosionNoiseMode((FLandscapeUISettings*) ((void*) checked((IntPtr) unchecked((long) ((void*)LandscapeEditSystem) + 56)))) == ELandscapeToolNoiseMode.Type.Sub;
            if (value!=b){
                 // Writes Sub when set true, or -1 when cleared while the mode is Sub.
                 AzureEditLandscape.SetErosionNoiseMode((FLandscapeUISettings*) ((void*) checked((IntPtr) unchecked((long) ((void*)LandscapeEditSystem) + 56))), value ? ELandscapeToolNoiseMode.Type.Sub : (ELandscapeToolNoiseMode.Type)(-1));
            }
        }
    }

    public unsafe float ErosionNoiseScale
    {
        get
        {
            return AzureEditLandscape.GetErosionNoiseScale((FLandscapeUISettings*) ((void*) checked((IntPtr) unchecked((long) ((void*)LandscapeEditSystem) + 56))));
        }
        set
        {
            if ((AzureEditLandscape.GetErosionNoiseScale((FLandscapeUISettings*) ((void*) checked((IntPtr) unchecked((long) ((void*)LandscapeEditSystem) + 56))))!=value)){
                 AzureEditLandscape.SetErosionNoiseScale((FLandscapeUISettings*) ((void*) checked((IntPtr) unchecked((long) ((void*)LandscapeEditSystem) + 56))),value);
            }
        }
    }

    public unsafe int RainAmount
    {
        get
        {
            return AzureEditLandscape.GetRainAmount((FLandscapeUISettings*) ((void*) checked((IntPtr) unchecked((long) ((void*)LandscapeEditSystem) + 56))));
        }
        set
        {
            if ((AzureEditLandscape.GetRainAmount((FLandscapeUISettings*) ((void*) checked((IntPtr) unchecked((long) ((void*)LandscapeEditSystem) + 56))))!=value)){
                 AzureEditLandscape.SetRainAmount((FLandscapeUISettings*) ((void*) checked((IntPtr) unchecked((long) ((void*)LandscapeEditSystem) + 56))),value);
            }
        }
    }

    public unsafe float SedimentCapacity
    {
        get
        {
            return AzureEditLandscape.GetSedimentCapacity((FLandscapeUISettings*) ((void*) checked((IntPtr) unchecked((long) ((void*)LandscapeEditSystem) + 56))));
        }
        set
        {
            if ((AzureEditLandscape.GetSedimentCapacity((FLandscapeUISettings*) ((void*) checked((IntPtr) unchecked((long) ((void*)LandscapeEditSystem) + 56))))!=value)){
                 AzureEditLandscape.SetSedimentCapacity((FLandscapeUISettings*) ((void*) checked((IntPtr) unchecked((long) ((void*)LandscapeEditSystem) + 56))),value);
            }
        }
    }

    public unsafe int HErodeIterationNum
    {
        get
        {
            return AzureEditLandscape.GetHErodeIterationNum((FLandscapeUISettings*) ((void*) checked((IntPtr) unchecked((long) ((void*)LandscapeEditSystem) + 56))));
        }
        set
        {
            if ((AzureEditLandscape.GetHErodeIterationNum((FLandscapeUISettings*) ((void*) checked((IntPtr) unchecked((long) ((void*)LandscapeEditSystem) + 56))))!=value)){
                 AzureEditLandscape.SetHErodeIterationNum((FLandscapeUISettings*) ((void*) checked((IntPtr) unchecked((long) ((void*)LandscapeEditSystem) + 56))),value);
            }
        }
    }

    public unsafe bool IsRainDistModeBoth
    {
        get
        {
            // Rain distribution flags use the same compare-then-write pattern over GetRainDistMode
            // and SetRainDistMode.
            bool b = AzureEditLandscape.GetRainDistMode((FLandscapeUISettings*) ((void*) checked((IntPtr) unchecked((long) ((void*)LandscapeEditSystem) + 56)))) == ELandscapeToolNoiseMode.Type.Both;
            return b;
        }
        set
        {
            bool b = AzureEditLandscape.GetRainDistMode((FLandscapeUISettings*) ((void*) checked((IntPtr) unchecked((long) ((void*)LandscapeEditSystem) + 56)))) == ELandscapeToolNoiseMode.Type.Both;
            if (value!=b){
                 // Writes Both when set true, or -1 when cleared while the mode is Both.
                 AzureEditLandscape.SetRainDistMode((FLandscapeUISettings*) ((void*) checked((IntPtr) unchecked((long) ((void*)LandscapeEditSystem) + 56))), value ? ELandscapeToolNoiseMode.Type.Both : (ELandscapeToolNoiseMode.Type)(-1));
            }
        }
    }

    public unsafe bool IsRainDistModeAdd
    {
        get
        {
            bool b = AzureEditLandscape.GetRainDistMode((FLandscapeUISettings*) ((void*) checked((IntPtr) unchecked((long) ((void*)LandscapeEditSystem) + 56)))) == ELandscapeToolNoiseMode.Type.Add;
            return b;
        }
        set
        {
            bool b = AzureEditLandscape.GetRainDistMode((FLandscapeUISettings*) ((void*) checked((IntPtr) unchecked((long) ((void*)LandscapeEditSystem) + 56)))) == ELandscapeToolNoiseMode.Type.Add;
            if (value!=b){
                // Writes Add when set true, or -1 when cleared while the mode is Add.
                AzureEditLandscape.SetRainDistMode((FLandscapeUISettings*) ((void*) checked((IntPtr) unchecked((long) ((void*)LandscapeEditSystem) + 56))), value ? ELandscapeToolNoiseMode.Type.Add : (ELandscapeToolNoiseMode.Type)(-1));
            }
        }
    }

    public unsafe float RainDistScale
    {
        get
        {
            return AzureEditLandscape.GetRainDistScale((FLandscapeUISettings*) ((void*) checked((IntPtr) unchecked((long) ((void*)LandscapeEditSystem) + 56))));
        }
        set
        {
            if ((AzureEditLandscape.GetRainDistScale((FLandscapeUISettings*) ((void*) checked((IntPtr) unchecked((long) ((void*)LandscapeEditSystem) + 56))))!=value)){
                 AzureEditLandscape.SetRainDistScale((FLandscapeUISettings*) ((void*) checked((IntPtr) unchecked((long) ((void*)LandscapeEditSystem) + 56))),value);
            }
        }
    }

    public unsafe uint bHErosionDetailSmooth
    {
        get
        {
            // Exposed to bindings as uint. The getter casts the native result to uint, and the
            // setter passes the value cast to float, so 1 is written as 1.0f.
            return (uint) AzureEditLandscape.GetHErosionDetailSmooth((FLandscapeUISettings*) ((void*) checked((IntPtr) unchecked((long) ((void*)LandscapeEditSystem) + 56))));
        }
        set
        {
            if ((AzureEditLandscape.GetHErosionDetailSmooth((FLandscapeUISettings*) ((void*) checked((IntPtr) unchecked((long) ((void*)LandscapeEditSystem) + 56))))!=value)){
                 AzureEditLandscape.SetHErosionDetailSmooth((FLandscapeUISettings*) ((void*) checked((IntPtr) unchecked((long) ((void*)LandscapeEditSystem) + 56))),(float)value);
            }
        }
    }

    public unsafe float HErosionDetailScale
    {
        get
        {
            return AzureEditLandscape.GetHErosionDetailScale((FLandscapeUISettings*) ((void*) checked((IntPtr) unchecked((long) ((void*)LandscapeEditSystem) + 56))));
        }
        set
        {
            if ((AzureEditLandscape.GetHErosionDetailScale((FLandscapeUISettings*) ((void*) checked((IntPtr) unchecked((long) ((void*)LandscapeEditSystem) + 56))))!=value)){
                 AzureEditLandscape.SetHErosionDetailScale((FLandscapeUISettings*) ((void*) checked((IntPtr) unchecked((long) ((void*)LandscapeEditSystem) + 56))),value);
            }
        }
    }

    public unsafe bool IsNoiseModeBoth
    {
        get
        {
            // The noise mode flags repeat the flatten-mode pattern over GetNoiseMode and
            // SetNoiseMode.
            bool b = AzureEditLandscape.GetNoiseMode((FLandscapeUISettings*) ((void*) checked((IntPtr) unchecked((long) ((void*)LandscapeEditSystem) + 56)))) == ELandscapeToolNoiseMode.Type.Both;
            return b;
        }
        set
        {
            bool b = AzureEditLandscape.GetNoiseMode((FLandscapeUISettings*) ((void*) checked((IntPtr) unchecked((long) ((void*)LandscapeEditSystem) + 56)))) == ELandscapeToolNoiseMode.Type.Both;
            if (value!=b){
                 // Writes Both when set true, or -1 when cleared while the mode is Both.
                 AzureEditLandscape.SetNoiseMode((FLandscapeUISettings*) ((void*) checked((IntPtr) unchecked((long) ((void*)LandscapeEditSystem) + 56))), value ? ELandscapeToolNoiseMode.Type.Both : (ELandscapeToolNoiseMode.Type)(-1));
            }
        }
    }

    public unsafe bool IsNoiseModeAdd
    {
        get
        {
            bool b = AzureEditLandscape.GetNoiseMode((FLandscapeUISettings*) ((void*) checked((IntPtr) unchecked((long) ((void*)LandscapeEditSystem) + 56)))) == ELandscapeToolNoiseMode.Type.Add;
            return b;
        }
        set
        {
            bool b = AzureEditLandscape.GetNoiseMode((FLandscapeUISettings*) ((void*) checked((IntPtr) unchecked((long) ((void*)LandscapeEditSystem) + 56)))) == ELandscapeToolNoiseMode.Type.Add;
            if (value!=b){
                // Writes Add when set true, or -1 when cleared while the mode is Add.
                AzureEditLandscape.SetNoiseMode((FLandscapeUISettings*) ((void*) checked((IntPtr) unchecked((long) ((void*)LandscapeEditSystem) + 56))), value ? ELandscapeToolNoiseMode.Type.Add : (ELandscapeToolNoiseMode.Type)(-1));
            }
        }
    }

    public unsafe bool IsNoiseModeSub
    {
        get
        {
            bool b = AzureEditLandscape.GetNoiseMode((FLandscapeUISettings*) ((void*) checked((IntPtr) unchecked((long) ((void*)LandscapeEditSystem) + 56)))) == ELandscapeToolNoiseMode.Type.Sub;
            return b;
        }
        set
        {
            bool b = AzureEditLandscape.GetNoiseMode((FLandscapeUISettings*) ((void*) checked((IntPtr) unchecked((long) ((void*)LandscapeEditSystem) + 56)))) == ELandscapeToolNoiseMode.Type.Sub;
            if (value!=b){
                 // Writes Sub when set true, or -1 when cleared while the mode is Sub.
                 AzureEditLandscape.SetNoiseMode((FLandscapeUISettings*) ((void*) checked((IntPtr) unchecked((long) ((void*)LandscapeEditSystem) + 56))), value ? ELandscapeToolNoiseMode.Type.Sub : (ELandscapeToolNoiseMode.Type)(-1));
            }
        }
    }

    public unsafe float NoiseScale
    {
        get
        {
            return AzureEditLandscape.GetNoiseScale((FLandscapeUISettings*) ((void*) checked((IntPtr) unchecked((long) ((void*)LandscapeEditSystem) + 56))));
        }
        set
        {
            if ((AzureEditLandscape.GetNoiseScale((FLandscapeUISettings*) ((void*) checked((IntPtr) unchecked((long) ((void*)LandscapeEditSystem) + 56))))!=value)){
                 AzureEditLandscape.SetNoiseScale((FLandscapeUISettings*) ((void*) checked((IntPtr) unchecked((long) ((void*)LandscapeEditSystem) + 56))),value);
            }
        }
    }

    public unsafe uint bDetailSmooth
    {
        get
        {
            // Same uint/float conversion as bHErosionDetailSmooth: the getter casts the native
            // result to uint and the setter writes the value as float.
            return (uint) AzureEditLandscape.GetDetailSmooth((FLandscapeUISettings*) ((void*) checked((IntPtr) unchecked((long) ((void*)LandscapeEditSystem) + 56))));
        }
        set
        {
            if ((AzureEditLandscape.GetDetailSmooth((FLandscapeUISettings*) ((void*) checked((IntPtr) unchecked((long) ((void*)LandscapeEditSystem) + 56))))!=value)){
                 AzureEditLandscape.SetDetailSmooth((FLandscapeUISettings*) ((void*) checked((IntPtr) unchecked((long) ((void*)LandscapeEditSystem) + 56))),(float)value);
            }
        }
    }

    public unsafe float DetailScale
    {
        get
        {
            return AzureEditLandscape.GetDetailScale((FLandscapeUISettings*) ((void*) checked((IntPtr) unchecked((long) ((void*)LandscapeEditSystem) + 56))));
        }
        set
        {
            if ((AzureEditLandscape.GetDetailScale((FLandscapeUISettings*) ((void*) checked((IntPtr) unchecked((long) ((void*)LandscapeEditSystem) + 56))))!=value)){
                 AzureEditLandscape.SetDetailScale((FLandscapeUISettings*) ((void*) checked((IntPtr) unchecked((long) ((void*)LandscapeEditSystem) + 56))),value);
            }
        }
    }

    public bool IsViewModeNormal
    {
        get
        {
            // The view mode lives in the static AzureEditLandscape.GLandscapeViewMode rather than
            // behind LandscapeEditSystem, so every reader of that global sees the change.
            bool b = AzureEditLandscape.GLandscapeViewMode == ELandscapeViewMode.Type.Normal;
            return b;
        }
        set
        {
            bool b = AzureEditLandscape.GLandscapeViewMode == ELandscapeViewMode.Type.Normal;
            if (value!=b){
                // Unlike the other native-backed setters, this one raises PropertyChanged. It does
                // so only under its own name, so the other two view-mode flags keep their old
                // binding values until they are refreshed separately.
                AzureEditLandscape.GLandscapeViewMode = value ? ELandscapeViewMode.Type.Normal : (ELandscapeViewMode.Type)(-1);
                 OnPropertyChanged("IsViewModeNormal");
            }
        }
    }

    public bool IsViewModeEditLayer
    {
        get
        {
            bool b = AzureEditLandscape.GLandscapeViewMode == ELandscapeViewMode.Type.EditLayer;
            return b;
        }
        set
        {
            bool b = AzureEditLandscape.GLandscapeViewMode == ELandscapeViewMode.Type.EditLayer;
            if (value!=b){
                // Writes EditLayer when set true, or -1 when cleared while EditLayer is active,
                // then notifies under this flag's name.
                AzureEditLandscape.GLandscapeViewMode = value ? ELandscapeViewMode.Type.EditLayer : (ELandscapeViewMode.Type)(-1);
                 OnPropertyChanged("IsViewModeEditLayer");
            }
        }
    }

    public bool IsViewModeDebugLayer
    {
        get
        {
            bool b = AzureEditLandscape.GLandscapeViewMode == ELandscapeViewMode.Type.DebugLayer;
            return b;
        }
        set
        {
            bool b = AzureEditLandscape.GLandscapeViewMode == ELandscapeViewMode.Type.DebugLayer;
            if (value!=b){
                 // Writes DebugLayer when set true, or -1 when cleared while DebugLayer is active,
                 // then notifies under this flag's name.
                 AzureEditLandscape.GLandscapeViewMode = value ? ELandscapeViewMode.Type.DebugLayer : (ELandscapeViewMode.Type)(-1);
                 OnPropertyChanged("IsViewModeDebugLayer");
            }
        }
    }

    protected void OnKeyUp(object Owner, KeyEventArgs Args)
    {
        // Releasing Enter pushes the TextBox's current text into its bound source. A typed value
        // therefore reaches its property immediately, without waiting for the binding's own update
        // trigger.
        if (Args.Key == Key.Return)
        {
            TextBox textBox = (TextBox)Args.Source;
            if ((object)textBox != null)
            {
                textBox.GetBindingExpression(TextBox.TextProperty).UpdateSource();
            }
        }
    }

    /// <summary>
    /// Subscribed to each target by UpdateTarget. It reacts only to the property names Hardness and
    /// Viewmode and ignores every other change.
    /// </summary>
    protected unsafe void OnLandscapeTargetLayerPropertyChanged(object Owner, PropertyChangedEventArgs Args)
    {
        if (string.Compare(Args.PropertyName, "Hardness") == 0)
        {
            LandscapeTarget landscapeTarget = (LandscapeTarget)Owner;
            // Targets with a negative Index have no native layer entry. Their Hardness is forced
            // to -1 in the else branch.
            if (landscapeTarget.Index >= 0)
            {
                // Keeps hardness within 0 to 1 before it reaches native data. For example, 1.7
                // becomes 1.0 and -0.2 becomes 0.0.
                landscapeTarget.Hardness = AzureEditLandscape.Clamp(landscapeTarget.Hardness, 0f, 1f);
                // Reads the landscape pointer stored 220 bytes into the mode object. When it is
                // null, the clamped value stays on the target and no native write happens.
                ALandscape* landscape = *(ALandscape**)((byte*)LandscapeEditSystem + 220);
                if (landscape != null)
                {
                    *(float*)((byte*)AzureEditLandscape.GetData((LayerInfoArray*)((byte*)landscape + 472), landscapeTarget.Index) + 8) = landscapeTarget.Hardness;
                    // The float at byte 8 of the layer entry at the target's Index is the same
                    // slot UpdateTarget reads hardness from. The landscape is notified only after
                    // that write.
                    AzureEditLandscape.NotifyLandscapeEditLayerChanged(landscape);
                }
            }
            else
            {
                landscapeTarget.Hardness = -1f;
            }
        }
        else if (string.Compare(Args.PropertyName, "Viewmode") == 0)
        {
            LandscapeTarget landscapeTarget = (LandscapeTarget)Owner;
            ALandscape* landscape = *(ALandscape**)((byte*)LandscapeEditSystem + 220);
            if (landscapeTarget.Index >= 0 && landscape != null)
            {
                // Builds a channel mask from the target's flags: R adds 1, G adds 2, B adds 4. For
                // example, R and B give 5.
                int num = 0;
                if (landscapeTarget.ViewmodeR)
                {
                    num = 1;
                }
                if (landscapeTarget.ViewmodeG)
                {
                    num += 2;
                }
                if (landscapeTarget.ViewmodeB)
                {
                    num += 4;
                }
                LayerInfoArray* layerInfos = (LayerInfoArray*)((byte*)landscape + 472);
                // Walks every native layer entry, giving the target its full mask and removing the
                // target's channels from every other layer.
                for (int i = 0; i < AzureEditLandscape.GetNum(layerInfos); i++)
                {
                    // The target's own layer receives the whole mask at byte 20 of its entry. Its
                    // list entry is then rebuilt so the displayed flags come from native data.
                    if (i == landscapeTarget.Index)
                    {
                        *(int*)((byte*)AzureEditLandscape.GetData(layerInfos, landscapeTarget.Index) + 20) = num;
                        UpdateTarget(landscapeTarget.Index);
                        continue;
                    }
                    bool changed = false;
                    // The subtractions below clear each channel the target now holds from this
                    // other layer. Each bit is subtracted only after it is checked as set, so this
                    // equals clearing the bit. For example, another layer holding 3 (R and G)
                    // while the target takes R and B drops to 2.
                    int* ptr = (int*)((byte*)AzureEditLandscape.GetData(layerInfos, i) + 20);
                    if (landscapeTarget.ViewmodeR && (*ptr & 1) != 0)
                    {
                        *ptr -= 1;
                        changed = true;
                    }
                    if (landscapeTarget.ViewmodeG && (*ptr & 2) != 0)
                    {
                        *ptr -= 2;
                        changed = true;
                    }
                    if (landscapeTarget.ViewmodeB && (*ptr & 4) != 0)
                    {
                        *ptr -= 4;
                        changed = true;
                    }
                    // Only layers whose mask actually changed get their list entries rebuilt.
                    if (changed)
                    {
                        UpdateTarget(i);
                    }
                }
                // A single visibility notification follows the whole pass, so the landscape sees
                // the final masks rather than the intermediate ones.
                AzureEditLandscape.NotifyLandscapeLevelVisibilityChanged(landscape);
            }
        }
    }

    protected void OnLandscapeTargetLayerChanged(object Owner, ExecutedRoutedEventArgs Args)
    {
        // Returns keyboard focus to the target list after a layer change command.
        TargetListBox.Focus();
    }

    protected void LayerRemoveButton_Click(object Owner, ExecutedRoutedEventArgs Args)
    {
        // The command parameter is the import-layer row to drop. CheckNeedNewEntry is called on
        // the collection after each removal.
        LandscapeImportLayer importLayer = (LandscapeImportLayer)Args.Parameter;
        LandscapeImportLayersValue.Remove(importLayer);
        LandscapeImportLayersValue.CheckNeedNewEntry();
    }

    protected unsafe void EditHardness_Click(object Owner, ExecutedRoutedEventArgs Args)
    {
        LandscapeTarget landscapeTarget = (LandscapeTarget)Args.Parameter;
        // Clamps the parameter's hardness to the 0 to 1 range before writing it, the same way the
        // Hardness property handler does.
        landscapeTarget.Hardness = AzureEditLandscape.Clamp(landscapeTarget.Hardness, 0f, 1f);
        ALandscape* ptr = *(ALandscape**)((byte*)LandscapeEditSystem + 220);
        if (ptr != null)
        {
            int currentTargetIndex = CurrentTargetIndexValue;
            // Converts the list position to a native layer index by subtracting one. Position 0
            // gives -1, and nothing is written.
            int num = currentTargetIndex - 1;
            if (num >= 0)
            {
                *(float*)((byte*)AzureEditLandscape.GetData((LayerInfoArray*)((byte*)ptr + 472), num) + 8) = landscapeTarget.Hardness;
            }
        }
    }

    protected unsafe void ToolButton_Click(object Owner, RoutedEventArgs Args)
    {
        // Looks up the tool grid and the five option panels by name in the window's visual root.
        // The casts expect each named element to exist with that type.
        DependencyObject rootVisual = InteropWindow.WindowSource.RootVisual;
        UniformGrid uniformGrid = (UniformGrid)LogicalTreeHelper.FindLogicalNode(rootVisual, "ToolGrid");
        // The tool index is the clicked button's position among the ToolGrid children. A sender
        // that is not a child yields -1, which leaves both the tool and the panels unchanged.
        int num = uniformGrid.Children.IndexOf((UIElement)Owner);
        StackPanel stackPanel = (StackPanel)LogicalTreeHelper.FindLogicalNode(rootVisual, "FlattenPanel");
        StackPanel stackPanel2 = (StackPanel)LogicalTreeHelper.FindLogicalNode(rootVisual, "ErosionPanel");
        StackPanel stackPanel3 = (StackPanel)LogicalTreeHelper.FindLogicalNode(rootVisual, "NoisePanel");
        StackPanel stackPanel4 = (StackPanel)LogicalTreeHelper.FindLogicalNode(rootVisual, "HydraulicErosionPanel");
        StackPanel stackPanel5 = (StackPanel)LogicalTreeHelper.FindLogicalNode(rootVisual, "SmoothOptionPanel");
        if (num != -1)
        {
            // ToolChange must run before the int at byte 236 is read, because the panel choice
            // depends on the value the native side holds after the switch.
            AzureEditLandscape.ToolChange(LandscapeEditSystem, num);
            int num2 = *(int*)((byte*)LandscapeEditSystem + 236);
            // Every panel is collapsed first, so at most one is visible after the switch. Values 1
            // through 5 show the erosion, noise, hydraulic erosion, smooth option and flatten
            // panels respectively. Any other value leaves all five hidden.
            stackPanel.Visibility = Visibility.Collapsed;
            stackPanel2.Visibility = Visibility.Collapsed;
            stackPanel3.Visibility = Visibility.Collapsed;
            stackPanel4.Visibility = Visibility.Collapsed;
            stackPanel5.Visibility = Visibility.Collapsed;
            switch (num2)
            {
                case 1:
                    stackPanel2.Visibility = Visibility.Visible;
                    break;
                case 2:
                    stackPanel3.Visibility = Visibility.Visible;
                    break;
                case 3:
                    stackPanel4.Visibility = Visibility.Visible;
                    break;
                case 4:
                    stackPanel5.Visibility = Visibility.Visible;
                    break;
                case 5:
                    stackPanel.Visibility = Visibility.Visible;
                    break;
            }
        }
    }

    public virtual event PropertyChangedEventHandler PropertyChanged
    {
        // Synchronized makes the accessor lock on this instance, so concurrent subscribe and
        // unsubscribe calls cannot lose each other's update to PropertyChangedHandler.
        [MethodImpl(MethodImplOptions.Synchronized)]
        add
        {
            PropertyChangedHandler = (PropertyChangedEventHandler)Delegate.Combine(PropertyChangedHandler, value);
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        remove
        {
            PropertyChangedHandler = (PropertyChangedEventHandler)Delegate.Remove(PropertyChangedHandler, value);
        }
    }

    [SpecialName]
    protected virtual void raise_PropertyChanged(object value0, PropertyChangedEventArgs value1)
    {
        // Copying the delegate to a local before the null check means a handler removed on another
        // thread between the check and the call cannot turn the call into a null invocation.
        PropertyChangedEventHandler propertyChanged = PropertyChangedHandler;
        if (propertyChanged != null)
        {
            propertyChanged(value0, value1);
        }
    }

    public void RefreshAllProperties()
    {
        // A null property name makes WPF bindings re-read every property. This is how the
        // native-backed properties, which never notify on their own, get refreshed.
        OnPropertyChanged(null);
    }

    public unsafe BitmapSource CreateBitmapSourceForThumbnail(FObjectThumbnail* InThumbnail)
    {
        ImageByteArray* ptr = AzureEditLandscape.GetImageData(InThumbnail);
        BitmapSource result = null;
        // An empty thumbnail buffer skips bitmap creation, and the method returns null.
        if (AzureEditLandscape.GetDataNum(ptr) > 0)
        {
            uint num = (uint)AzureEditLandscape.GetDataNum(ptr);
            IntPtr ptr2 = new IntPtr((void*)AzureEditLandscape.GetDataElem(ptr, 0));
            PixelFormat format = PixelFormats.Bgr32;
            // Bgr32 uses 4 bytes per pixel, so each row is the width shifted left by 2. For
            // example, a width of 64 gives a stride of 256 bytes.
            uint stride = (uint)(AzureEditLandscape.GetImageWidth(InThumbnail) << 2);
            // Builds the bitmap at 96 DPI from the thumbnail's width and height. The buffer length
            // passed is the element count of the image data.
            result = BitmapSource.Create(AzureEditLandscape.GetImageWidth(InThumbnail), AzureEditLandscape.GetImageHeight(InThumbnail), 96.0, 96.0, format, null, ptr2, (int)num, (int)stride);
        }
        return result;
    }

    public unsafe void UpdateTarget(int Index)
    {
        // A negative Index, as carried by targets without a native layer, leaves the list
        // untouched.
        if (Index >= 0)
        {
            LandscapeTargets landscapeTargetsValue = LandscapeTargetsValue;
            // The list entry for native layer Index sits one position higher. For example, layer 2
            // is at position 3, which requires Count to be at least 4 to pass the next check.
            int num = Index + 1;
            ALandscape* landscape = *(ALandscape**)((byte*)LandscapeEditSystem + 220);
            if (num < landscapeTargetsValue.Count && landscape != null)
            {
                byte* layerInfo = (byte*)AzureEditLandscape.GetData((LayerInfoArray*)((byte*)landscape + 472), Index);
                LandscapeTarget landscapeTarget = LandscapeTargetsValue[num];
                // The replacement keeps the old entry's name, description and image. It takes
                // hardness from the float at byte 8, a flag from bit 0 of the int at byte 12, and
                // the channel mask from the int at byte 20 of the native layer entry.
                LandscapeTarget landscapeTarget2 = new LandscapeTarget(landscapeTarget.LayerName, landscapeTarget.LayerDescription, landscapeTarget.Image, *(float*)(layerInfo + 8), (*(int*)(layerInfo + 12) & 1) != 0, *(int*)(layerInfo + 20), Index);
                // Every rebuilt entry is wired to the property handler, so later hardness or
                // view-mode edits on it flow back into native data.
                landscapeTarget2.PropertyChanged += OnLandscapeTargetLayerPropertyChanged;
                // Removing then inserting at the same position replaces the entry in place.
                // Observers of the collection see the new object, and neighbouring entries keep
                // their positions.
                LandscapeTargetsValue.RemoveAt(num);
                LandscapeTargetsValue.Insert(num, landscapeTarget2);
            }
        }
    }

    public void NotifyCurrentToolChanged(int ToolIndex)
    {
        // Finds the tool buttons by name, the same way ToolButton_Click does.
        UniformGrid uniformGrid = (UniformGrid)LogicalTreeHelper.FindLogicalNode(InteropWindow.WindowSource.RootVisual, "ToolGrid");
        for (int i = 0; i < uniformGrid.Children.Count; i++)
        {
            UIElement uIElement = uniformGrid.Children[i];
            // Only the button at ToolIndex ends up checked. An index outside the grid unchecks
            // every button. Each child is cast to ToggleButton.
            bool value = i == ToolIndex;
            ((ToggleButton)uIElement).IsChecked = value;
        }
    }

    public virtual void OnPropertyChanged(string Info)
    {
        // Every notification in this class passes through here with this window as the sender.
        // Subclasses can override it to observe or extend change notifications.
        raise_PropertyChanged(this, new PropertyChangedEventArgs(Info));
    }
}
