/*
 * Panel that fills two slots in its logical tree: SetPreviewViewport puts a viewport panel into
 * the Border named ViewportBorder, and SetControlPanel puts a control panel into the Border named
 * ControlBorder.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using MatineeWindows.ViewportControls;

namespace MatineeWindows
{
    class MRecordViewportLayoutPanel : MWPFPanel
    {
        public MRecordViewportLayoutPanel(String InXamlName)
            : base(InXamlName)
        {

        }

        public override void SetParentFrame(MWPFFrame InParentFrame)
        {
            base.SetParentFrame(InParentFrame);

        }

        public void SetPreviewViewport(MViewportPanel InNewPreviewPanel)
        {
            System.Windows.Controls.Border Node = null;
            // FindLogicalNode returns null when no element has the name, and the cast throws when
            // the element is not a Border, so the panel's XAML must declare both Borders before
            // either setter runs.
            Node = (System.Windows.Controls.Border)LogicalTreeHelper.FindLogicalNode(this, "ViewportBorder");
            // Assigning Child replaces any panel placed here earlier.
            Node.Child = InNewPreviewPanel;
        }

        public void SetControlPanel(MRecordControlPanel InNewControlPanel)
        {
            System.Windows.Controls.Border Node = null;
            Node = (System.Windows.Controls.Border)LogicalTreeHelper.FindLogicalNode(this, "ControlBorder");
            Node.Child = InNewControlPanel;
        }
    }
}
