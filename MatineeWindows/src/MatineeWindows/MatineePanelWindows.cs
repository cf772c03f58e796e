using System;
using MatineeWindows;
using MatineeWindows.ViewportControls;

internal partial class Module1
{
    /// <summary>
    /// Builds the record window: the viewport layout holding the record control panel and a
    /// perspective preview viewport that takes the joystick. The three panels go in a new record
    /// helper stored in the editor's record slot, and a frame shows the layout.
    /// </summary>
    internal static unsafe void InitializeRecordWindow(WxInterpEd* InInterpEd)
    {
        var Helper = new MRecordPanelHelper();
        var Layout = new MRecordViewportLayoutPanel("MatineeRecordViewportLayout.xaml");
        var ControlPanel = new MRecordControlPanel("MatineeRecordControlPanel.xaml");
        var PreviewViewport = new MViewportPanel("MatineeViewportPanel.xaml", ELevelViewportType.LVT_Perspective, 1u);
        Layout.SetControlPanel(ControlPanel);
        Layout.SetPreviewViewport(PreviewViewport);
        Helper.RecordPanelList.Add(Layout);
        Helper.RecordPanelList.Add(ControlPanel);
        Helper.RecordPanelList.Add(PreviewViewport);
        SetRecordPanelHelper(&InInterpEd->RecordPanels, Helper);
        new MWPFFrame(InInterpEd->Window.m_hWnd, "Record").SetContentAndShow(Layout);
    }

    /// <summary>
    /// Builds the director window: its control panel goes in a new director helper stored in the
    /// editor's director slot, and a frame shows it.
    /// </summary>
    internal static unsafe void InitializeDirectorWindow(WxInterpEd* InInterpEd)
    {
        var Helper = new MDirectorPanelHelper();
        var ControlPanel = new MDirectorControlPanel("MatineeDirectorControlPanel.xaml");
        Helper.DirectorPanelList.Add(ControlPanel);
        SetDirectorPanelHelper(&InInterpEd->DirectorPanels, Helper);
        new MWPFFrame(InInterpEd->Window.m_hWnd, "Director").SetContentAndShow(ControlPanel);
    }

    /// <summary>The host made the sequence editor's frame: its director and record slots get empty handles.</summary>
    internal static unsafe void ConstructInterpEdPanels(WxInterpEd* InInterpEd)
    {
        CreateEmptyDirectorPanelHandle(&InInterpEd->DirectorPanels);
        CreateEmptyRecordPanelHandle(&InInterpEd->RecordPanels);
    }

    /// <summary>The host destroys the sequence editor's frame: both helpers dispose their panels and the slots are freed.</summary>
    internal static unsafe void DestructInterpEdPanels(WxInterpEd* InInterpEd)
    {
        var DirectorHelper = GetDirectorPanelHelper(&InInterpEd->DirectorPanels);
        if (DirectorHelper != null)
        {
            DirectorHelper.Dispose();
        }
        var RecordHelper = GetRecordPanelHelper(&InInterpEd->RecordPanels);
        if (RecordHelper != null)
        {
            RecordHelper.Dispose();
        }
        FreeDirectorPanelHandle(&InInterpEd->DirectorPanels);
        FreeRecordPanelHandle(&InInterpEd->RecordPanels);
    }
}
