/*
 * Backs a WPF landscape editing window with bindable properties. Plain UI state lives in fields
 * and raises PropertyChanged when it changes. Brush and tool settings are read and written
 * straight through the native FEdModeLandscape pointer, and their setters raise no notification.
 * View modes use the shared GLandscapeViewMode. Event handlers push edits from LandscapeTarget
 * items into the native target layer info. In the LandscapeTargets list, the entry at position
 * Index+1 stands for native layer Index.
 */
using System;
using System.IO;

using System.Linq;
using System.Collections.Generic;

using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media.Imaging;

using System.ComponentModel;

using WPF_Controls;
using WPF_Extenstion;
using WPF_Landscape;

unsafe partial class MLandscapeEditWindow : MWPFWindowWrapper, INotifyPropertyChanged
{
#region LandscapeEditing
    /// <summary>
    /// Neither this combo box nor ImportButton is assigned or read in this part of the class.
    /// </summary>
    ComboBox      LandscapeComboBox;
    Button        ImportButton;

    /// <summary>
    /// Every tool-setting property below reads and writes through this pointer and keeps no copy of
    /// its own. Target handlers also reach CurrentBrush and CurrentToolIndex through it.
    /// </summary>
    protected FEdModeLandscape* LandscapeEditSystem;

    /// <summary>
    /// Raised through OnPropertyChanged by the field-backed properties and the view-mode
    /// properties, and for every property at once by RefreshAllProperties.
    /// </summary>
    public virtual event PropertyChangedEventHandler PropertyChanged;

    int CurrentLandscapeIndexValue;
    /// <summary>
    /// The setter raises PropertyChanged only when the index actually differs, so assigning the
    /// same value again notifies nothing.
    /// </summary>
    public int CurrentLandscapeIndex
    {
        get
        {
            return CurrentLandscapeIndexValue;
        }
        set
        {
            if (CurrentLandscapeIndexValue != value)
            {
                CurrentLandscapeIndexValue = value;
                OnPropertyChanged("CurrentLandscapeIndex");
            }
        }
    }

    List<string> LandscapesValue = null;
    /// <summary>
    /// The comparison is by reference. Assigning a new list with the same contents still raises the
    /// event, while adding to or removing from the current list in place raises nothing.
    /// </summary>
    public List<string> Landscapes
    {
        get
        {
            return LandscapesValue;
        }
        set
        {
            if (LandscapesValue != value)
            {
                LandscapesValue = value;
                OnPropertyChanged("Landscapes");
            }
        }
    }
 
#region Import UI
    /// <summary>
    /// These two import fields are public and have no change notification, so writing them does not
    /// update any binding.
    /// </summary>
    public int HeightmapFileSize;
    public string LastImportPath;

    string HeightmapFileNameStringValue = "";
    /// <summary>
    /// Starts as an empty string, not null, so the first assignment of null also counts as a change
    /// and raises the event.
    /// </summary>
    public string HeightmapFileNameString
    {
        get
        {
            return HeightmapFileNameStringValue;
        }
        set
        {
            if (HeightmapFileNameStringValue != value)
            {
                HeightmapFileNameStringValue = value;
                OnPropertyChanged("HeightmapFileNameString");
            }             
        }
    }

    int WidthValue = 1;
    /// <summary>
    /// Width, Height, SectionSize, NumSections and TotalComponents all start at 1 and follow the
    /// same rule: store the value and notify only when it differs.
    /// </summary>
    public int Width
    {
        get
        {
            return WidthValue; 
        }
        set
        {
            if (WidthValue != value)
            {
                WidthValue = value;
                OnPropertyChanged("Width");
            }
        }
    }
    
    int HeightValue = 1;
    public int Height
    {
        get
        {
            return HeightValue; 
        }
        set
        {
            if (HeightValue != value)
            {
                HeightValue = value;
                OnPropertyChanged("Height");
            }
        }
    }

    int SectionSizeValue = 1;
    public int SectionSize
    {
        get
        {
            return SectionSizeValue; 
        }
        set
        {
            if (SectionSizeValue != value)
            {
                SectionSizeValue = value;
                OnPropertyChanged("SectionSize");
            }
        }
    }

    int NumSectionsValue = 1;
    public int NumSections
    {
        get
        {
            return NumSectionsValue; 
        }
        set
        {
            if (NumSectionsValue != value)
            {
                NumSectionsValue = value;
                OnPropertyChanged("NumSections");
            }
        }
    }

    int TotalComponentsValue = 1;
    public int TotalComponents
    {
        get
        {
            return TotalComponentsValue; 
        }
        set
        {
            if (TotalComponentsValue != value)
            {
                TotalComponentsValue = value;
                OnPropertyChanged("TotalComponents");
            }
        }
    }

    /// <summary>
    /// The field is public as well as the property. Assigning the field directly skips the
    /// PropertyChanged that the property setter raises.
    /// </summary>
    public LandscapeImportLayers LandscapeImportLayersValue = new LandscapeImportLayers();
    public LandscapeImportLayers LandscapeImportLayersProperty
    {
        get
        {
            return LandscapeImportLayersValue;
        }
        set
        {
            if (value != LandscapeImportLayersValue)
            {
                LandscapeImportLayersValue = value;
                OnPropertyChanged("LandscapeImportLayersProperty");
            }
        }
    }

    /// <summary>
    /// Holds the flag as 0 or 1 for ExportLayers. Any other nonzero value written here directly
    /// still reads as true.
    /// </summary>
    public uint bExportLayers;

    /// <summary>
    /// Converts the bool to 1 or 0 before comparing, so setting true when bExportLayers is already
    /// 1 raises nothing.
    /// </summary>
    public bool ExportLayers
    {
        get 
        {
            return bExportLayers != 0;
        }
        set 
        {
            if ((value ? (uint)1 : (uint)0) != bExportLayers)
            {
                bExportLayers = (value ? (uint)1 : (uint)0);
                OnPropertyChanged("ExportLayers");
            }
        } 
    }

#endregion
    
#region Edit UI
    /// <summary>
    /// Position 0 of this list is not tied to a native layer by the code here. Native layer n is
    /// read from and written to position n+1 by UpdateTarget, and by EditHardness_Click through
    /// CurrentTargetIndex-1.
    /// </summary>
    public LandscapeTargets LandscapeTargetsValue = new LandscapeTargets();
    public LandscapeTargets LandscapeTargetsProperty
    {
        get
        {
            return LandscapeTargetsValue;
        }
        set
        {
            if (value != LandscapeTargetsValue)
            {
                LandscapeTargetsValue = value;
                OnPropertyChanged("LandscapeTargetsProperty");
            }
        }
    }

    /// <summary>
    /// OnLandscapeTargetLayerChanged focuses this list box, so it has to be assigned before that
    /// command runs.
    /// </summary>
    public ListBox TargetListBox = null;

    int CurrentTargetIndexValue;
    /// <summary>
    /// This is a position in LandscapeTargets, not a native layer index. EditHardness_Click
    /// subtracts 1 to reach the layer, so index 0 touches no layer.
    /// </summary>
    public int CurrentTargetIndex
    {
        get
        {
            return CurrentTargetIndexValue;
        }
        set
        {
            if (CurrentTargetIndexValue != value)
            {
                CurrentTargetIndexValue = value;
                OnPropertyChanged("CurrentTargetIndex");
            }
        }
    }

    /// <summary>
    /// Reads any nonzero bNoBlending as true. With the initial 0xFFFFFFFF, the getter returns true,
    /// yet setting true stores 1 and raises the event once because 1 differs from 0xFFFFFFFF.
    /// </summary>
    public bool NoBlending
    {
        get { return (bNoBlending != 0); }
        set 
        {
            if ((value ? (uint)1 : (uint)0) != bNoBlending)
            {
                bNoBlending = (value ? (uint)1 : (uint)0);
                OnPropertyChanged("NoBlending");
            }
        }
    }

    public uint bNoBlending = 0xFFFFFFFF;

    /// <summary>
    /// These four channel buttons are not assigned or read in this part of the class.
    /// </summary>
    public Button AlphaTextureUseRButton = null;
    public Button AlphaTextureUseGButton = null;
    public Button AlphaTextureUseBButton = null;
    public Button AlphaTextureUseAButton = null;

    string AddLayerNameStringValue = "";
    public string AddLayerNameString
    {
        get
        {
            return AddLayerNameStringValue;
        }
        set
        {
            if (AddLayerNameStringValue != value)
            {
                AddLayerNameStringValue = value;
                OnPropertyChanged("AddLayerNameString");
            }
        }
    }
 
    float HardnessValue = 0.5f;
    /// <summary>
    /// Compared exactly as a float. Any difference, however small, stores the value and raises the
    /// event.
    /// </summary>
    public float Hardness
    {
        get 
        { 
            return HardnessValue; 
        }
        set
        {
            if (HardnessValue != value)
            {
                HardnessValue = value;
                OnPropertyChanged("Hardness");
            }
        }
    }
#endregion

#region Tool Settings
    /// <summary>
    /// This and the other native-backed settings below follow one pattern. They read the current
    /// value from the edit mode and call the setter only when the new value differs exactly. No
    /// PropertyChanged is raised, so bound controls pick up native changes only through
    /// RefreshAllProperties.
    /// </summary>
    public float ToolStrength
    {
        get 
        { 
            return GetToolStrength(LandscapeEditSystem); 
        }
        set
        {
            if (GetToolStrength(LandscapeEditSystem) != value)
            {
                SetToolStrength(LandscapeEditSystem, value);
            }
        }
    }
    
    public float BrushRadius
    {
        get 
        {
            return GetBrushRadius(LandscapeEditSystem);
        }
        set
        {
            if (GetBrushRadius(LandscapeEditSystem) != value)
            {
                SetBrushRadius(LandscapeEditSystem, value);
            }
        }
    }
    
    public float BrushFalloff
    {
        get 
        { 
            return GetBrushFalloff(LandscapeEditSystem);
        }
        set
        {
            if (GetBrushFalloff(LandscapeEditSystem) != value)
            {
                SetBrushFalloff(LandscapeEditSystem, value);
            }
        }
    }

    public float AlphaBrushScale
    {
        get
        { 
            return GetAlphaBrushScale(LandscapeEditSystem);
        }
        set
        {
            if (GetAlphaBrushScale(LandscapeEditSystem) != value)
            {
                SetAlphaBrushScale(LandscapeEditSystem, value);
            }
        }
    }

    public float AlphaBrushRotation
    {
        get
        { 
            return GetAlphaBrushRotation(LandscapeEditSystem);
        }
        set
        {
            if (GetAlphaBrushRotation(LandscapeEditSystem) != value)
            {
                SetAlphaBrushRotation(LandscapeEditSystem, value);
            }
        }
    }

    public float AlphaBrushPanU
    {
        get
        { 
            return GetAlphaBrushPanU(LandscapeEditSystem);
        }
        set
        {
            if (GetAlphaBrushPanU(LandscapeEditSystem) != value)
            {
                SetAlphaBrushPanU(LandscapeEditSystem, value);
            }
        }
    }

    public float AlphaBrushPanV
    {
        get 
        {
            return GetAlphaBrushPanV(LandscapeEditSystem);
        }
        set
        {
            if (GetAlphaBrushPanV(LandscapeEditSystem) != value)
            {
                SetAlphaBrushPanV(LandscapeEditSystem, value);
            }
        }
    }
    
    /// <summary>
    /// The three flatten properties share one native enum, like a radio group. Setting true selects
    /// that mode. Setting false selects ELTNM_None, but only while that mode is active: with the
    /// mode at Add, setting IsFlattenModeBoth to false leaves Add in place.
    /// </summary>
    public bool IsFlattenModeBoth
    {
        get 
        {
            return GetFlattenMode(LandscapeEditSystem) == ELandscapeToolNoiseMode.ELTNM_Both;
        }
        set
        {
            if (value != IsFlattenModeBoth)
            {
                if (value)
                {
                    SetFlattenMode(LandscapeEditSystem, ELandscapeToolNoiseMode.ELTNM_Both);
                }
                else
                {
                    SetFlattenMode(LandscapeEditSystem, ELandscapeToolNoiseMode.ELTNM_None);
                }
            }
        }
    }

    /// <summary>
    /// Writes the same native flatten mode as IsFlattenModeBoth, so making this true also turns the
    /// Both and Sub properties false, with no notification for them.
    /// </summary>
    public bool IsFlattenModeAdd
    {
        get 
        {
            return GetFlattenMode(LandscapeEditSystem) == ELandscapeToolNoiseMode.ELTNM_Add;
        }
        set
        {
            if (value != IsFlattenModeAdd)
            {
                if (value)
                {
                    SetFlattenMode(LandscapeEditSystem, ELandscapeToolNoiseMode.ELTNM_Add);
                }
                else
                {
                    SetFlattenMode(LandscapeEditSystem, ELandscapeToolNoiseMode.ELTNM_None);
                }
            }
        }
    }
    /// <summary>
    /// Same one-mode-at-a-time mapping as the other flatten properties, for ELTNM_Sub.
    /// </summary>
    public bool IsFlattenModeSub
    {
        get 
        {
            return GetFlattenMode(LandscapeEditSystem) == ELandscapeToolNoiseMode.ELTNM_Sub;
        }
        set
        {
            if (value != IsFlattenModeSub)
            {
                if (value)
                {
                    SetFlattenMode(LandscapeEditSystem, ELandscapeToolNoiseMode.ELTNM_Sub);
                }
                else
                {
                    SetFlattenMode(LandscapeEditSystem, ELandscapeToolNoiseMode.ELTNM_None);
                }
            }
        }
    }

    /// <summary>
    /// The erosion integers pass through unchanged. No range is enforced here, so any limits depend
    /// on the native setter.
    /// </summary>
    public int ErodeThresh
    {
        get 
        { 
            return GetErodeThresh(LandscapeEditSystem);
        }
        set
        {
            if (GetErodeThresh(LandscapeEditSystem) != value)
            {
                SetErodeThresh(LandscapeEditSystem, value);
            }
        }
    }
    
    public int ErodeIterationNum
    {
        get 
        { 
            return GetErodeIterNum(LandscapeEditSystem);
        }
        set
        {
            if (GetErodeIterNum(LandscapeEditSystem) != value)
            {
                SetErodeIterNum(LandscapeEditSystem, value);
            }
        }
    }

    public int ErodeSurfaceThickness
    {
        get 
        { 
            return GetErodeSurfaceThickness(LandscapeEditSystem);
        }
        set
        {
            if (GetErodeSurfaceThickness(LandscapeEditSystem) != value)
            {
                SetErodeSurfaceThickness(LandscapeEditSystem, value);
            }
        }
    }

    /// <summary>
    /// The erosion-noise group works the same way as the flatten group: it picks one of Both, Add
    /// or Sub, and setting the active one false stores ELTNM_None.
    /// </summary>
    public bool IsErosionNoiseModeBoth
    {
        get 
        {
            bool bResult = false;
            if (GetErosionNoiseMode(LandscapeEditSystem) == ELandscapeToolNoiseMode.ELTNM_Both)
            {
                bResult = true;
            }
            return bResult;
        }
        set
        {
            if (value != IsErosionNoiseModeBoth)
            {
                if (value)
                {
                    SetErosionNoiseMode(LandscapeEditSystem, ELandscapeToolNoiseMode.ELTNM_Both);
                }
                else
                {
                    SetErosionNoiseMode(LandscapeEditSystem, ELandscapeToolNoiseMode.ELTNM_None);
                }
            }
        }
    }

    public bool IsErosionNoiseModeAdd
    {
        get 
        {
            bool bResult = false;
            if (GetErosionNoiseMode(LandscapeEditSystem) == ELandscapeToolNoiseMode.ELTNM_Add)
            {
                bResult = true;
            }
            return bResult;
        }
        set
        {
            if (value != IsErosionNoiseModeAdd)
            {
                if (value)
                {
                    SetErosionNoiseMode(LandscapeEditSystem, ELandscapeToolNoiseMode.ELTNM_Add);
                }
                else
                {
                    SetErosionNoiseMode(LandscapeEditSystem, ELandscapeToolNoiseMode.ELTNM_None);
                }
            }
        }
    }
    public bool IsErosionNoiseModeSub
    {
        get 
        {
            bool bResult = false;
            if (GetErosionNoiseMode(LandscapeEditSystem) == ELandscapeToolNoiseMode.ELTNM_Sub)
            {
                bResult = true;
            }
            return bResult;
        }
        set
        {
            if (value != IsErosionNoiseModeSub)
            {
                if (value)
                {
                    SetErosionNoiseMode(LandscapeEditSystem, ELandscapeToolNoiseMode.ELTNM_Sub);
                }
                else
                {
                    SetErosionNoiseMode(LandscapeEditSystem, ELandscapeToolNoiseMode.ELTNM_None);
                }
            }
        }
    }

    public float ErosionNoiseScale
    {
        get 
        { 
            return GetErosionNoiseScale(LandscapeEditSystem);
        }
        set
        {
            if (GetErosionNoiseScale(LandscapeEditSystem) != value)
            {
                SetErosionNoiseScale(LandscapeEditSystem, value);
            }
        }
    }

    /// <summary>
    /// Rain amount, sediment capacity and hydraulic iteration count are forwarded to the native
    /// tool without clamping.
    /// </summary>
    public int RainAmount
    {
        get { return GetRainAmount(LandscapeEditSystem); }
        set
        {
            if (GetRainAmount(LandscapeEditSystem) != value)
            {
                SetRainAmount(LandscapeEditSystem, value);
            }
        }
    }

    public float SedimentCapacity
    {
        get { return GetSedimentCapacity(LandscapeEditSystem); }
        set
        {
            if (GetSedimentCapacity(LandscapeEditSystem) != value)
            {
                SetSedimentCapacity(LandscapeEditSystem, value);
            }  
        }
    }

    public int HErodeIterationNum
    {
        get { return GetHErodeIterNum(LandscapeEditSystem); }
        set
        {
            if (GetHErodeIterNum(LandscapeEditSystem) != value)
            {
                SetHErodeIterNum(LandscapeEditSystem, value);
            }
        }
    }

    /// <summary>
    /// Only Both and Add have properties for the rain distribution mode. Setting either one false
    /// while it is active stores ELTNM_None.
    /// </summary>
    public bool IsRainDistModeBoth
    {
        get 
        {
            return GetRainDistMode(LandscapeEditSystem) == ELandscapeToolNoiseMode.ELTNM_Both;
        }
        set
        {
            if (value != IsRainDistModeBoth)
            {
                if (value)
                {
                    SetRainDistMode(LandscapeEditSystem, ELandscapeToolNoiseMode.ELTNM_Both);
                }
                else
                {
                    SetRainDistMode(LandscapeEditSystem, ELandscapeToolNoiseMode.ELTNM_None);
                }
            }
        }
    }

    public bool IsRainDistModeAdd
    {
        get 
        {
            return GetRainDistMode(LandscapeEditSystem) == ELandscapeToolNoiseMode.ELTNM_Add;
        }
        set
        {
            if (value != IsRainDistModeAdd)
            {
                if (value)
                {
                    SetRainDistMode(LandscapeEditSystem, ELandscapeToolNoiseMode.ELTNM_Add);
                }
                else
                {
                    SetRainDistMode(LandscapeEditSystem, ELandscapeToolNoiseMode.ELTNM_None);
                }
            }
        }
    }

    public float RainDistScale
    {
        get 
        { 
            return GetRainDistScale(LandscapeEditSystem);
        }
        set
        {
            if (GetRainDistScale(LandscapeEditSystem) != value)
            {
                SetRainDistScale(LandscapeEditSystem, value);
            }
        }
    }

    /// <summary>
    /// Uses a uint rather than a bool, so a bound control sees the raw native value, and any
    /// nonzero value passes through unchanged.
    /// </summary>
    public uint bHErosionDetailSmooth
    {
        get 
        { 
            return GetHErosionDetailSmooth(LandscapeEditSystem);
        }
        set
        {
            if (GetHErosionDetailSmooth(LandscapeEditSystem) != value)
            {
                SetHErosionDetailSmooth(LandscapeEditSystem, value);
            }
        }
    }

    public float HErosionDetailScale
    {
        get 
        { 
            return GetHErosionDetailScale(LandscapeEditSystem);
        }
        set
        {
            if (GetHErosionDetailScale(LandscapeEditSystem) != value)
            {
                SetHErosionDetailScale(LandscapeEditSystem, value);
            }
        }
    }

    /// <summary>
    /// The noise-mode group repeats the erosion-noise mapping on a separate native setting.
    /// </summary>
    public bool IsNoiseModeBoth
    {
        get 
        {
            bool bResult = false;
            if (GetNoiseMode(LandscapeEditSystem) == ELandscapeToolNoiseMode.ELTNM_Both)
            {
                bResult = true;
            }
            return bResult;
        }
        set
        {
            if (value != IsNoiseModeBoth)
            {
                if (value)
                {
                    SetNoiseMode(LandscapeEditSystem, ELandscapeToolNoiseMode.ELTNM_Both);
                }
                else
                {
                    SetNoiseMode(LandscapeEditSystem, ELandscapeToolNoiseMode.ELTNM_None);
                }
            }
        }
    }

    public bool IsNoiseModeAdd
    {
        get 
        {
            bool bResult = false;
            if (GetNoiseMode(LandscapeEditSystem) == ELandscapeToolNoiseMode.ELTNM_Add)
            {
                bResult = true;
            }
            return bResult;
        }
        set
        {
            if (value != IsNoiseModeAdd)
            {
                if (value)
                {
                    SetNoiseMode(LandscapeEditSystem, ELandscapeToolNoiseMode.ELTNM_Add);
                }
                else
                {
                    SetNoiseMode(LandscapeEditSystem, ELandscapeToolNoiseMode.ELTNM_None);
                }
            }
        }
    }

    public bool IsNoiseModeSub
    {
        get 
        {
            bool bResult = false;
            if (GetNoiseMode(LandscapeEditSystem) == ELandscapeToolNoiseMode.ELTNM_Sub)
            {
                bResult = true;
            }
            return bResult;
        }
        set
        {
            if (value != IsNoiseModeSub)
            {
                if (value)
                {
                    SetNoiseMode(LandscapeEditSystem, ELandscapeToolNoiseMode.ELTNM_Sub);
                }
                else
                {
                    SetNoiseMode(LandscapeEditSystem, ELandscapeToolNoiseMode.ELTNM_None);
                }
            }
        }
    }

    public float NoiseScale
    {
        get 
        { 
            return GetNoiseScale(LandscapeEditSystem);
        }
        set
        {
            if (GetNoiseScale(LandscapeEditSystem) != value)
            {
                SetNoiseScale(LandscapeEditSystem, value);
            }
        }
    }

    /// <summary>
    /// Same raw uint forwarding as bHErosionDetailSmooth, for the non-hydraulic detail smoothing
    /// flag.
    /// </summary>
    public uint bDetailSmooth
    {
        get 
        { 
            return GetDetailSmooth(LandscapeEditSystem);
        }
        set
        {
            if (GetDetailSmooth(LandscapeEditSystem) != value)
            {
                SetDetailSmooth(LandscapeEditSystem, value);
            }
        }
    }

    public float DetailScale
    {
        get 
        { 
            return GetDetailScale(LandscapeEditSystem);
        }
        set
        {
            if (GetDetailScale(LandscapeEditSystem) != value)
            {
                SetDetailScale(LandscapeEditSystem, value);
            }
        }
    }
#endregion

#region View Modes

    /// <summary>
    /// The three view-mode properties share the global GLandscapeViewMode. Setting one true selects
    /// its mode, and setting the active one false selects ELVM_None.
    /// </summary>
    public bool IsViewModeNormal
    {
        get
        {
            return GLandscapeViewMode == ELandscapeViewMode.ELVM_Normal;
        }
        set
        {
            if (value != IsViewModeNormal)
            {
                if (value)
                {
                    GLandscapeViewMode = ELandscapeViewMode.ELVM_Normal;
                }
                else
                {
                    GLandscapeViewMode = ELandscapeViewMode.ELVM_None;
                }
                // Only this property's change is raised. The other two view-mode properties may
                // also have changed value, but they get no notification from here.
                OnPropertyChanged("IsViewModeNormal");
            }
        }
    }

    public bool IsViewModeEditLayer
    {
        get 
        {
            return GLandscapeViewMode == ELandscapeViewMode.ELVM_EditLayer;
        }
        set
        {
            if (value != IsViewModeEditLayer)
            {
                if (value)
                {
                    GLandscapeViewMode = ELandscapeViewMode.ELVM_EditLayer;
                }
                else
                {
                    GLandscapeViewMode = ELandscapeViewMode.ELVM_None;
                }
                OnPropertyChanged("IsViewModeEditLayer");
            }
        }
    }
    
    public bool IsViewModeDebugLayer
    {
        get 
        {
            return GLandscapeViewMode == ELandscapeViewMode.ELVM_DebugLayer;
        }
        set
        {
            if (value != IsViewModeDebugLayer)
            {
                if (value)
                {
                    GLandscapeViewMode = ELandscapeViewMode.ELVM_DebugLayer;
                }
                else
                {
                    GLandscapeViewMode = ELandscapeViewMode.ELVM_None;
                }
                OnPropertyChanged("IsViewModeDebugLayer");
            }
        }
    }
#endregion

#region Event Handlers
    /// <summary>
    /// Pressing Enter in a bound text box writes its text to the source right away, without waiting
    /// for the binding's normal update trigger.
    /// </summary>
    protected void OnKeyUp(object Owner, KeyEventArgs Args)
    {
        TextBox SourceTextBox = null;
        if (Args.Key == Key.Enter)
        {
            SourceTextBox = (TextBox)Args.Source;
            if (SourceTextBox != null)
            {
                // UpdateSource copies the current text into the bound property, which then runs
                // that property's setter and its notification.
                SourceTextBox.GetBindingExpression(TextBox.TextProperty).UpdateSource();
            }
        }
    }
    
    /// <summary>
    /// Handles PropertyChanged from each LandscapeTarget that UpdateTarget subscribes. It mirrors
    /// Hardness and Viewmode edits into the native layer info of the current brush, and skips
    /// targets whose Index is negative.
    /// </summary>
    protected void OnLandscapeTargetLayerPropertyChanged(object Owner, PropertyChangedEventArgs Args)
    {
        LandscapeTarget SourceTarget = null;
        SourceTarget = null;

        // Other property names fall through with no effect.
        if (String.Compare(Args.PropertyName, "Hardness") == 0)
        {
            SourceTarget = (LandscapeTarget)Owner;
            if (SourceTarget.Index >= 0)
            {
                // Clamps hardness to [0,1] before it reaches the native layer, so 1.7 becomes 1.0
                // and -0.2 becomes 0.0. The clamped value is also written back to the target so
                // the UI shows what was stored.
                SourceTarget.Hardness = Clamp(SourceTarget.Hardness, 0.0f, 1.0f);
                if (LandscapeEditSystem->CurrentBrush != null)
                {
                    GetTargetLayerInfoHandle(LandscapeEditSystem->CurrentBrush, SourceTarget.Index)->Hardness = SourceTarget.Hardness;
                    // Preview caches are rebuilt because the native hardness just changed.
                    RefreshAllPreviewCaches(LandscapeEditSystem->CurrentBrush);
                }
            }
            else
            {
                // Targets with a negative Index map to no native layer, so their hardness is
                // forced to -1 whatever the user typed.
                SourceTarget.Hardness = -1.0f;
            }
        }
        else if (String.Compare(Args.PropertyName, "Viewmode") == 0)
        {
            SourceTarget = (LandscapeTarget)Owner;
            if (SourceTarget.Index >= 0)
            {
                if (LandscapeEditSystem->CurrentBrush != null)
                {
                    // Builds a channel mask from the target's toggles: R adds 1, G adds 2 and B
                    // adds 4. For example, R and B on gives 5.
                    int NewLayerRenderMode = 0;
                    if (SourceTarget.ViewmodeR)
                    {
                        NewLayerRenderMode += 1;
                    }
                    if (SourceTarget.ViewmodeG)
                    {
                        NewLayerRenderMode += 2;
                    }
                    if (SourceTarget.ViewmodeB)
                    {
                        NewLayerRenderMode += 4;
                    }

                    // i runs from 1, so i-1 is the native layer index and covers layers 0 through
                    // count-1. The count is read again on each pass.
                    for (int i = 1; (i - 1) < GetLandscapeTargetLayerInfoCount(LandscapeEditSystem->CurrentBrush); i++)
                    {
                        int* CurrentLayerRenderModePointer = &GetTargetLayerInfoHandle(LandscapeEditSystem->CurrentBrush, (i - 1))->LayerUsageDebugColor;
                        if ((i - 1) == SourceTarget.Index)
                        {
                            *CurrentLayerRenderModePointer = NewLayerRenderMode;
                            UpdateTarget(SourceTarget.Index);
                        }
                        else
                        {
                            // For every other layer, each channel the source target now claims is
                            // cleared, so R, G and B stay with the source layer alone. For
                            // example, with source mask 5, a layer holding 3 (R and G) loses R and
                            // drops to 2.
                            uint Flag = 0;
                            if (SourceTarget.ViewmodeR)
                            {
                                if ((*CurrentLayerRenderModePointer & 1) != 0)
                                {
                                    Flag = 1;
                                    (*CurrentLayerRenderModePointer)--;
                                }
                            }
                            if (SourceTarget.ViewmodeG)
                            {
                                if ((*CurrentLayerRenderModePointer & 2) != 0)
                                {
                                    Flag = 1;
                                    *CurrentLayerRenderModePointer -= 2;
                                }
                            }
                            if (SourceTarget.ViewmodeB)
                            {
                                if ((*CurrentLayerRenderModePointer & 4) != 0)
                                {
                                    Flag = 1;
                                    *CurrentLayerRenderModePointer -= 4;
                                }
                            }
                            if (Flag != 0)
                            {
                                UpdateTarget(i - 1);
                            }
                        }
                    }
                    // Refreshed once after the whole loop, so every cleared and set mask is in
                    // place before the cache rebuild.
                    FLandscapeEdModeRefreshPreviewCaches(LandscapeEditSystem->CurrentBrush);
                }
            }
        }
    }

    /// <summary>
    /// Moves keyboard focus to TargetListBox when the layer-change command runs.
    /// </summary>
    protected void OnLandscapeTargetLayerChanged(object Owner, ExecutedRoutedEventArgs Args)
    {
        TargetListBox.Focus();
    }

    /// <summary>
    /// The command parameter is expected to be the LandscapeImportLayer for the row whose remove
    /// button was clicked.
    /// </summary>
    protected void LayerRemoveButton_Click(object Owner, ExecutedRoutedEventArgs Args)
    {
        LandscapeImportLayer CurrentImportLayer = null;
        //Remove the current Entry
        CurrentImportLayer = (LandscapeImportLayer)Args.Parameter;
        // Edits the public field's collection directly, so LandscapeImportLayersProperty raises no
        // property change for this removal.
        LandscapeImportLayersValue.Remove(CurrentImportLayer);

        //See whether or not we should add a new one at the end
        LandscapeImportLayersValue.CheckNeedNewEntry();
    }

    /// <summary>
    /// Clamps the clicked target's hardness to [0,1] and writes it into native layer
    /// CurrentTargetIndex-1. Preview caches are not refreshed here, unlike the Hardness branch of
    /// OnLandscapeTargetLayerPropertyChanged.
    /// </summary>
    protected void EditHardness_Click(object Owner, ExecutedRoutedEventArgs Args)
    {
        LandscapeTarget SelectedTarget = null;
        SelectedTarget = (LandscapeTarget)Args.Parameter;
        SelectedTarget.Hardness = Clamp(SelectedTarget.Hardness, 0.0f, 1.0f);

        ALandscape* CurrentBrush = LandscapeEditSystem->CurrentBrush;
        if (CurrentBrush != null)
        {
            // The layer written is chosen by the current list selection, not by the clicked
            // target's own Index.
            int SelectedTargetIndex = CurrentTargetIndexValue;
            // A CurrentTargetIndex of 0 gives -1, so nothing is written. Index 3 writes layer 2.
            if (SelectedTargetIndex - 1 >= 0)
            {
                GetTargetLayerInfoHandle(CurrentBrush, SelectedTargetIndex - 1)->Hardness = SelectedTarget.Hardness;
            }
        }
    }

    /// <summary>
    /// The clicked button's position in the ToolGrid panel is used as the tool index. The option
    /// panels are found by name in the logical tree on every click, and only the panel for the
    /// chosen tool is shown.
    /// </summary>
    protected void ToolButton_Click(object Owner, RoutedEventArgs Args)
    {
        Visual RootVisual = null;
        RootVisual = InteropWindow.RootVisual;

        int ToolIndex;

        UniformGrid ToolGridPanel = null;
        ToolGridPanel = (UniformGrid)LogicalTreeHelper.FindLogicalNode(RootVisual, "ToolGrid");
        // IndexOf returns -1 when the sender is not a direct child of ToolGrid, and the check
        // below then leaves both the tool and the panels as they are.
        ToolIndex = ToolGridPanel.Children.IndexOf((UIElement)Owner);

        StackPanel FlattenPanel = null;
        FlattenPanel = (StackPanel)LogicalTreeHelper.FindLogicalNode(RootVisual, "FlattenPanel");

        StackPanel ErosionPanel = null;
        ErosionPanel = (StackPanel)LogicalTreeHelper.FindLogicalNode(RootVisual, "ErosionPanel");

        StackPanel NoisePanel = null;
        NoisePanel = (StackPanel)LogicalTreeHelper.FindLogicalNode(RootVisual, "NoisePanel");

        StackPanel HydraulicErosionPanel = null;
        HydraulicErosionPanel = (StackPanel)LogicalTreeHelper.FindLogicalNode(RootVisual, "HydraulicErosionPanel");

        StackPanel SmoothOptionPanel = null;
        SmoothOptionPanel = (StackPanel)LogicalTreeHelper.FindLogicalNode(RootVisual, "SmoothOptionPanel");

        // The native CurrentToolIndex is read back after SetCurrentTool instead of reusing
        // ToolIndex, so panel visibility follows the tool the edit mode actually selected.
        if (ToolIndex != -1)
        {
            SetCurrentTool(LandscapeEditSystem, ToolIndex);
            int CurrentToolIndex = LandscapeEditSystem->CurrentToolIndex;
            // All five panels are collapsed first, so at most one is visible after the switch
            // below.
            FlattenPanel.Visibility = Visibility.Collapsed;
            ErosionPanel.Visibility = Visibility.Collapsed;
            NoisePanel.Visibility = Visibility.Collapsed;
            HydraulicErosionPanel.Visibility = Visibility.Collapsed;
            SmoothOptionPanel.Visibility = Visibility.Collapsed;
            // Tool 1 shows erosion, 2 noise, 3 hydraulic erosion, 4 smoothing and 5 flatten. Tool
            // 0 and any higher index leave every panel collapsed.
            switch (CurrentToolIndex)
            {
                case 1:
                    ErosionPanel.Visibility = Visibility.Visible;
                    break;
                case 2:
                    NoisePanel.Visibility = Visibility.Visible;
                    break;
                case 3:
                    HydraulicErosionPanel.Visibility = Visibility.Visible;
                    break;
                case 4:
                    SmoothOptionPanel.Visibility = Visibility.Visible;
                    break;
                case 5:
                    FlattenPanel.Visibility = Visibility.Visible;
                    break;
                default:
                    break;
            }
        }
    }
#endregion

#region Utilities
    /// <summary>
    /// A null property name tells WPF bindings that every property changed. This is how the
    /// native-backed tool settings, which raise nothing themselves, get their controls updated.
    /// </summary>
    public void RefreshAllProperties()
    {
        OnPropertyChanged(null);
    }

    /// <summary>
    /// Wraps the thumbnail's raw pixel payload in a 96-dpi Bgr32 BitmapSource. It returns null when
    /// the payload has no elements.
    /// </summary>
    public BitmapSource CreateBitmapSourceForThumbnail(FObjectThumbnail* InThumbnail)
    {
        PayloadBuffer* ImageAsBytes = GetImageData(InThumbnail);
        BitmapSource ImageSource;
        PixelFormat PixelFormat;
        PixelFormat = PixelFormats.Bgr32;

        unchecked
        {
            // Bgr32 takes 4 bytes per pixel, so a 64-pixel-wide thumbnail has a stride of 256
            // bytes. The unchecked block lets very large widths wrap instead of throwing.
            uint Stride = (uint)(GetWidth(InThumbnail) * 4);
            uint ImageSize;
            IntPtr ImageBuffer;

            ImageSource = null;
            // An empty payload skips creation, and the method returns the null set above.
            if (ImageAsBytes->ArrayNum > 0)
            {
                ImageSize = (uint)ImageAsBytes->ArrayNum;
                // Points at the first payload element. The full ArrayNum count is passed as the
                // buffer size below.
                ImageBuffer = new IntPtr(GetElement(ImageAsBytes, 0));
                // Width and height come from the thumbnail, while the buffer size comes from the
                // payload count. BitmapSource.Create needs that size to cover height times stride.
                ImageSource = BitmapSource.Create(GetWidth(InThumbnail), GetHeight(InThumbnail), 96, 96, PixelFormat, null,
                                                  ImageBuffer,
                                                  (int)ImageSize,
                                                  (int)Stride);
            }
        }

        return ImageSource;
    }

    /// <summary>
    /// Rebuilds list entry Index+1 from native layer Index, taking hardness, bit 0 of Flags and
    /// LayerUsageDebugColor. The entry is replaced rather than edited in place.
    /// </summary>
    public void UpdateTarget(int Index)
    {
        LandscapeTarget OldTarget = null;
        LandscapeTarget NewLandscapeTarget = null;
        if (Index >= 0)
        {
            LandscapeTargets LandscapeTargets = LandscapeTargetsValue;
            // Skips the update when the index falls past the list end. For example, with 4
            // entries, layers 0 to 2 update and layer 3 does nothing.
            if ((Index + 1) < LandscapeTargets.Count)
            {
                if (LandscapeEditSystem->CurrentBrush != null)
                {
                    OldTarget = LandscapeTargetsValue[(Index + 1)];
                    // Name, description and image are carried over from the old entry. Only the
                    // values held in the native layer info are refreshed.
                    NewLandscapeTarget = new LandscapeTarget(OldTarget.LayerName, OldTarget.LayerDescription, OldTarget.Image, GetTargetLayerInfoHandle(LandscapeEditSystem->CurrentBrush, Index)->Hardness,
                                                             ((GetTargetLayerInfoHandle(LandscapeEditSystem->CurrentBrush, Index)->Flags & 1) != 0), GetTargetLayerInfoHandle(LandscapeEditSystem->CurrentBrush, Index)->LayerUsageDebugColor, Index);
                    NewLandscapeTarget.PropertyChanged += new PropertyChangedEventHandler(OnLandscapeTargetLayerPropertyChanged);
                    // The new entry gets its own PropertyChanged subscription above. The old entry
                    // is dropped from the list, but its handler is not removed.
                    LandscapeTargetsValue.RemoveAt(Index + 1);
                    LandscapeTargetsValue.Insert(Index + 1, NewLandscapeTarget);
                }
            }
        }
    }

    /// <summary>
    /// Syncs the ToolGrid toggle buttons to a tool chosen elsewhere: only the button at ToolIndex
    /// is checked. If ToolIndex is out of range, every button ends unchecked.
    /// </summary>
    public void NotifyCurrentToolChanged(int ToolIndex)
    {
        int ToolButtonIndex;
        Visual RootVisual = null;
        RootVisual = InteropWindow.RootVisual;

        UniformGrid ToolGridPanel = null;
        ToolGridPanel = (UniformGrid)LogicalTreeHelper.FindLogicalNode(RootVisual, "ToolGrid");

        ToggleButton CurrentToolButton = null;
        for (ToolButtonIndex = 0; ToolButtonIndex < ToolGridPanel.Children.Count; ToolButtonIndex++)
        {
            CurrentToolButton = (ToggleButton)ToolGridPanel.Children[ToolButtonIndex];
            // Each child is cast to ToggleButton, so ToolGrid is expected to hold only toggle
            // buttons.
            if (ToolButtonIndex == ToolIndex)
            {
                CurrentToolButton.IsChecked = true;
            }
            else
            {
                CurrentToolButton.IsChecked = false;
            }
        }
    }
#endregion

    /// <summary>
    /// Shared by every notifying property above. Passing null signals that all properties changed.
    /// </summary>
    public virtual void OnPropertyChanged(string Info)
    {
        // The event is read once into a local, so a handler removed between the null check and the
        // call cannot turn the call into a null invoke.
        PropertyChangedEventHandler Handler = PropertyChanged;
        if (Handler != null)
        {
            Handler(this, new PropertyChangedEventArgs(Info));
        }
    }
#endregion // LandscapeEditing
}
