// The landscape edit window's members that MLandscapeEditWindow.cs calls: its start, the settings
// save, the landscape and target lists, and its reads and writes of the host's landscape edit mode
// (tool and brush settings, target layers, the view mode, thumbnails).
using System;
using System.Collections.Generic;
using System.ComponentModel;

using System.Windows;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

using WPF_Landscape;

unsafe partial class MLandscapeEditWindow
{
    const int DefaultWindowWidth = 300;
    const int DefaultWindowHeight = 800;

    public MLandscapeEditWindow(FEdModeLandscape* InLandscapeEditSystem)
    {
        LandscapeEditSystem = InLandscapeEditSystem;
    }

    /// <summary>
    /// Creates the window from LandscapeEditWindow.xaml as a visible child of the parent window, at
    /// the size saved last time, with this object as the view's data context. Hooks up the tool
    /// buttons, the landscape list, the Enter key of the text boxes and the target and import list
    /// commands, fills the lists and shows the current tool. Returns 1.
    /// </summary>
    public uint InitLandscapeEditWindow(HWND__* InParentWindowHandle)
    {
        int WindowWidth = LandscapeEditSystem->UISettings.WindowWidth;
        int WindowHeight = LandscapeEditSystem->UISettings.WindowHeight;
        if (WindowWidth <= 0 || WindowHeight <= 0)
        {
            WindowWidth = DefaultWindowWidth;
            WindowHeight = DefaultWindowHeight;
        }
        InteropWindow = Module1.CreateHwndSourceFromXaml(InParentWindowHandle, "LandscapeEditWindow.xaml", "LandscapeEditWindow", 0, 0, WindowWidth, WindowHeight,
                                                         (int)WS.WS_CHILD | (int)WS.WS_VISIBLE, 0, 0, false, false);

        FrameworkElement RootVisual = (FrameworkElement)InteropWindow.RootVisual;
        RootVisual.DataContext = this;

        LandscapeComboBox = (ComboBox)LogicalTreeHelper.FindLogicalNode(RootVisual, "LandscapeComboBox");
        LandscapeComboBox.SelectionChanged += new SelectionChangedEventHandler(LandscapeComboBox_SelectionChanged);
        ImportButton = (Button)LogicalTreeHelper.FindLogicalNode(RootVisual, "ImportButton");
        TargetListBox = (ListBox)LogicalTreeHelper.FindLogicalNode(RootVisual, "TargetListBox");

        UniformGrid ToolGridPanel = (UniformGrid)LogicalTreeHelper.FindLogicalNode(RootVisual, "ToolGrid");
        foreach (UIElement ToolButton in ToolGridPanel.Children)
        {
            ((ToggleButton)ToolButton).Click += new RoutedEventHandler(ToolButton_Click);
        }
        HookTextBoxKeys(RootVisual);

        RootVisual.CommandBindings.Add(new CommandBinding(LandscapeCommands.EditHardness, new ExecutedRoutedEventHandler(EditHardness_Click)));
        RootVisual.CommandBindings.Add(new CommandBinding(LandscapeCommands.RemoveImportLayer, new ExecutedRoutedEventHandler(LayerRemoveButton_Click)));

        UpdateLandscapeList();

        // Selecting the current tool again checks its button and shows its option panel.
        int CurrentToolIndex = LandscapeEditSystem->CurrentToolIndex;
        if (CurrentToolIndex >= 0 && CurrentToolIndex < ToolGridPanel.Children.Count)
        {
            ToolButton_Click(ToolGridPanel.Children[CurrentToolIndex], null);
        }
        return 1;
    }

    /// <summary>
    /// Keeps the window's size in the edit mode's settings, which the host saves. The tool and
    /// brush settings are there already: the properties write them as they change.
    /// </summary>
    public void SaveWindowSettings()
    {
        FrameworkElement RootVisual = (FrameworkElement)InteropWindow.RootVisual;
        LandscapeEditSystem->UISettings.WindowWidth = (int)RootVisual.ActualWidth;
        LandscapeEditSystem->UISettings.WindowHeight = (int)RootVisual.ActualHeight;
    }

    /// <summary>
    /// Refills the landscape list from the landscapes of the loaded levels and selects the edited
    /// one. When the edited landscape is gone, the first one (or none) is edited instead. The
    /// target list is then rebuilt for it.
    /// </summary>
    public void UpdateLandscapeList()
    {
        List<string> NewLandscapes = new List<string>();
        int NewLandscapeIndex = -1;
        for (int LandscapeIndex = 0; LandscapeIndex < LandscapeEditSystem->NumLandscapes; LandscapeIndex++)
        {
            ALandscape* Landscape = LandscapeEditSystem->Landscapes[LandscapeIndex];
            NewLandscapes.Add(Module1.ConvertFStringToString(&Landscape->Name));
            if (Landscape == LandscapeEditSystem->CurrentBrush)
            {
                NewLandscapeIndex = LandscapeIndex;
            }
        }
        if (NewLandscapeIndex == -1)
        {
            if (LandscapeEditSystem->NumLandscapes > 0)
            {
                NewLandscapeIndex = 0;
                LandscapeEditSystem->CurrentBrush = LandscapeEditSystem->Landscapes[0];
            }
            else
            {
                LandscapeEditSystem->CurrentBrush = null;
            }
        }
        Landscapes = NewLandscapes;
        CurrentLandscapeIndex = NewLandscapeIndex;
        UpdateTargetList();
    }

    /// <summary>
    /// Rebuilds the target list for the edited landscape: the heightmap first (no layer: index -1,
    /// hardness -1), then one entry per paint layer made from the layer's values. Every entry
    /// reports its edits to OnLandscapeTargetLayerPropertyChanged.
    /// </summary>
    void UpdateTargetList()
    {
        LandscapeTargetsValue.Clear();
        LandscapeTarget HeightmapTarget = new LandscapeTarget("Heightmap", "Heightmap", null, -1.0f, false, 0, -1);
        HeightmapTarget.PropertyChanged += new PropertyChangedEventHandler(OnLandscapeTargetLayerPropertyChanged);
        LandscapeTargetsValue.Add(HeightmapTarget);

        ALandscape* CurrentBrush = LandscapeEditSystem->CurrentBrush;
        if (CurrentBrush != null)
        {
            for (int LayerIndex = 0; LayerIndex < GetLandscapeTargetLayerInfoCount(CurrentBrush); LayerIndex++)
            {
                FLandscapeLayerInfo* LayerInfo = GetTargetLayerInfoHandle(CurrentBrush, LayerIndex);
                string LayerName = Module1.ConvertFStringToString(&LayerInfo->LayerName);
                BitmapSource LayerImage = null;
                if (LayerInfo->Thumbnail != null)
                {
                    LayerImage = CreateBitmapSourceForThumbnail(LayerInfo->Thumbnail);
                }
                LandscapeTarget LayerTarget = new LandscapeTarget(LayerName, LayerName, LayerImage, LayerInfo->Hardness, ((LayerInfo->Flags & 1) != 0), LayerInfo->LayerUsageDebugColor, LayerIndex);
                LayerTarget.PropertyChanged += new PropertyChangedEventHandler(OnLandscapeTargetLayerPropertyChanged);
                LandscapeTargetsValue.Add(LayerTarget);
            }
        }
        CurrentTargetIndex = 0;
    }

    /// <summary>
    /// Picking a landscape in the list makes it the edited one and shows its targets.
    /// </summary>
    void LandscapeComboBox_SelectionChanged(object Owner, SelectionChangedEventArgs Args)
    {
        int LandscapeIndex = LandscapeComboBox.SelectedIndex;
        if (LandscapeIndex >= 0 && LandscapeIndex < LandscapeEditSystem->NumLandscapes && LandscapeEditSystem->Landscapes[LandscapeIndex] != LandscapeEditSystem->CurrentBrush)
        {
            LandscapeEditSystem->CurrentBrush = LandscapeEditSystem->Landscapes[LandscapeIndex];
            UpdateTargetList();
        }
    }

    /// <summary>
    /// Hooks OnKeyUp to every text box in the view, so that Enter writes its value at once.
    /// </summary>
    void HookTextBoxKeys(DependencyObject Parent)
    {
        foreach (object Child in LogicalTreeHelper.GetChildren(Parent))
        {
            if (Child is TextBox)
            {
                ((TextBox)Child).KeyUp += new KeyEventHandler(OnKeyUp);
            }
            else if (Child is DependencyObject)
            {
                HookTextBoxKeys((DependencyObject)Child);
            }
        }
    }

#region Edit mode access
    // The edit mode's tool and brush settings.
    static float GetToolStrength(FEdModeLandscape* InEdMode) { return InEdMode->UISettings.ToolStrength; }
    static void SetToolStrength(FEdModeLandscape* InEdMode, float Value) { InEdMode->UISettings.ToolStrength = Value; }
    static float GetBrushRadius(FEdModeLandscape* InEdMode) { return InEdMode->UISettings.BrushRadius; }
    static void SetBrushRadius(FEdModeLandscape* InEdMode, float Value) { InEdMode->UISettings.BrushRadius = Value; }
    static float GetBrushFalloff(FEdModeLandscape* InEdMode) { return InEdMode->UISettings.BrushFalloff; }
    static void SetBrushFalloff(FEdModeLandscape* InEdMode, float Value) { InEdMode->UISettings.BrushFalloff = Value; }
    static float GetAlphaBrushScale(FEdModeLandscape* InEdMode) { return InEdMode->UISettings.AlphaBrushScale; }
    static void SetAlphaBrushScale(FEdModeLandscape* InEdMode, float Value) { InEdMode->UISettings.AlphaBrushScale = Value; }
    static float GetAlphaBrushRotation(FEdModeLandscape* InEdMode) { return InEdMode->UISettings.AlphaBrushRotation; }
    static void SetAlphaBrushRotation(FEdModeLandscape* InEdMode, float Value) { InEdMode->UISettings.AlphaBrushRotation = Value; }
    static float GetAlphaBrushPanU(FEdModeLandscape* InEdMode) { return InEdMode->UISettings.AlphaBrushPanU; }
    static void SetAlphaBrushPanU(FEdModeLandscape* InEdMode, float Value) { InEdMode->UISettings.AlphaBrushPanU = Value; }
    static float GetAlphaBrushPanV(FEdModeLandscape* InEdMode) { return InEdMode->UISettings.AlphaBrushPanV; }
    static void SetAlphaBrushPanV(FEdModeLandscape* InEdMode, float Value) { InEdMode->UISettings.AlphaBrushPanV = Value; }
    static ELandscapeToolNoiseMode GetFlattenMode(FEdModeLandscape* InEdMode) { return InEdMode->UISettings.FlattenMode; }
    static void SetFlattenMode(FEdModeLandscape* InEdMode, ELandscapeToolNoiseMode Value) { InEdMode->UISettings.FlattenMode = Value; }
    static int GetErodeThresh(FEdModeLandscape* InEdMode) { return InEdMode->UISettings.ErodeThresh; }
    static void SetErodeThresh(FEdModeLandscape* InEdMode, int Value) { InEdMode->UISettings.ErodeThresh = Value; }
    static int GetErodeIterNum(FEdModeLandscape* InEdMode) { return InEdMode->UISettings.ErodeIterNum; }
    static void SetErodeIterNum(FEdModeLandscape* InEdMode, int Value) { InEdMode->UISettings.ErodeIterNum = Value; }
    static int GetErodeSurfaceThickness(FEdModeLandscape* InEdMode) { return InEdMode->UISettings.ErodeSurfaceThickness; }
    static void SetErodeSurfaceThickness(FEdModeLandscape* InEdMode, int Value) { InEdMode->UISettings.ErodeSurfaceThickness = Value; }
    static ELandscapeToolNoiseMode GetErosionNoiseMode(FEdModeLandscape* InEdMode) { return InEdMode->UISettings.ErosionNoiseMode; }
    static void SetErosionNoiseMode(FEdModeLandscape* InEdMode, ELandscapeToolNoiseMode Value) { InEdMode->UISettings.ErosionNoiseMode = Value; }
    static float GetErosionNoiseScale(FEdModeLandscape* InEdMode) { return InEdMode->UISettings.ErosionNoiseScale; }
    static void SetErosionNoiseScale(FEdModeLandscape* InEdMode, float Value) { InEdMode->UISettings.ErosionNoiseScale = Value; }
    static int GetRainAmount(FEdModeLandscape* InEdMode) { return InEdMode->UISettings.RainAmount; }
    static void SetRainAmount(FEdModeLandscape* InEdMode, int Value) { InEdMode->UISettings.RainAmount = Value; }
    static float GetSedimentCapacity(FEdModeLandscape* InEdMode) { return InEdMode->UISettings.SedimentCapacity; }
    static void SetSedimentCapacity(FEdModeLandscape* InEdMode, float Value) { InEdMode->UISettings.SedimentCapacity = Value; }
    static int GetHErodeIterNum(FEdModeLandscape* InEdMode) { return InEdMode->UISettings.HErodeIterNum; }
    static void SetHErodeIterNum(FEdModeLandscape* InEdMode, int Value) { InEdMode->UISettings.HErodeIterNum = Value; }
    static ELandscapeToolNoiseMode GetRainDistMode(FEdModeLandscape* InEdMode) { return InEdMode->UISettings.RainDistMode; }
    static void SetRainDistMode(FEdModeLandscape* InEdMode, ELandscapeToolNoiseMode Value) { InEdMode->UISettings.RainDistMode = Value; }
    static float GetRainDistScale(FEdModeLandscape* InEdMode) { return InEdMode->UISettings.RainDistScale; }
    static void SetRainDistScale(FEdModeLandscape* InEdMode, float Value) { InEdMode->UISettings.RainDistScale = Value; }
    static uint GetHErosionDetailSmooth(FEdModeLandscape* InEdMode) { return InEdMode->UISettings.bHErosionDetailSmooth; }
    static void SetHErosionDetailSmooth(FEdModeLandscape* InEdMode, uint Value) { InEdMode->UISettings.bHErosionDetailSmooth = Value; }
    static float GetHErosionDetailScale(FEdModeLandscape* InEdMode) { return InEdMode->UISettings.HErosionDetailScale; }
    static void SetHErosionDetailScale(FEdModeLandscape* InEdMode, float Value) { InEdMode->UISettings.HErosionDetailScale = Value; }
    static ELandscapeToolNoiseMode GetNoiseMode(FEdModeLandscape* InEdMode) { return InEdMode->UISettings.NoiseMode; }
    static void SetNoiseMode(FEdModeLandscape* InEdMode, ELandscapeToolNoiseMode Value) { InEdMode->UISettings.NoiseMode = Value; }
    static float GetNoiseScale(FEdModeLandscape* InEdMode) { return InEdMode->UISettings.NoiseScale; }
    static void SetNoiseScale(FEdModeLandscape* InEdMode, float Value) { InEdMode->UISettings.NoiseScale = Value; }
    static uint GetDetailSmooth(FEdModeLandscape* InEdMode) { return InEdMode->UISettings.bDetailSmooth; }
    static void SetDetailSmooth(FEdModeLandscape* InEdMode, uint Value) { InEdMode->UISettings.bDetailSmooth = Value; }
    static float GetDetailScale(FEdModeLandscape* InEdMode) { return InEdMode->UISettings.DetailScale; }
    static void SetDetailScale(FEdModeLandscape* InEdMode, float Value) { InEdMode->UISettings.DetailScale = Value; }

    /// <summary>
    /// Selects a tool of the edit mode; an index past its tools leaves the current one. The edit
    /// mode then tells the window which tool is current, which checks that tool's button alone.
    /// </summary>
    void SetCurrentTool(FEdModeLandscape* InEdMode, int ToolIndex)
    {
        if (ToolIndex < InEdMode->NumTools)
        {
            InEdMode->CurrentToolIndex = ToolIndex;
        }
        NotifyCurrentToolChanged(InEdMode->CurrentToolIndex);
    }

    static float Clamp(float Value, float Min, float Max)
    {
        return (Value < Min) ? Min : ((Value > Max) ? Max : Value);
    }

    static ELandscapeViewMode GLandscapeViewMode
    {
        get { return Module1.GLandscapeViewMode; }
        set { Module1.GLandscapeViewMode = value; }
    }

    static int GetLandscapeTargetLayerInfoCount(ALandscape* InLandscape)
    {
        return InLandscape->NumLayerInfos;
    }

    static FLandscapeLayerInfo* GetTargetLayerInfoHandle(ALandscape* InLandscape, int LayerIndex)
    {
        return &InLandscape->LayerInfos[LayerIndex];
    }

    /// <summary>
    /// Has the host rebuild the landscape's preview caches, after a layer's hardness changed.
    /// </summary>
    static void RefreshAllPreviewCaches(ALandscape* InLandscape)
    {
        InLandscape->PreviewCacheRevision++;
    }

    /// <summary>
    /// The edit mode's refresh of the preview caches, after the layers' debug colours changed.
    /// </summary>
    static void FLandscapeEdModeRefreshPreviewCaches(ALandscape* InLandscape)
    {
        RefreshAllPreviewCaches(InLandscape);
    }

    // The thumbnail's image: its uncompressed bytes and size.
    static PayloadBuffer* GetImageData(FObjectThumbnail* InThumbnail) { return Module1.GetUncompressedImageData(InThumbnail); }
    static int GetWidth(FObjectThumbnail* InThumbnail) { return Module1.GetImageWidth(InThumbnail); }
    static int GetHeight(FObjectThumbnail* InThumbnail) { return Module1.GetImageHeight(InThumbnail); }
    static byte* GetElement(PayloadBuffer* InBuffer, int Index) { return Module1.GetPayloadElement(InBuffer, Index); }
#endregion
}
