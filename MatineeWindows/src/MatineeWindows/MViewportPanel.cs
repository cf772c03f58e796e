using System;
using System.Windows;
using System.Windows.Controls;

namespace MatineeWindows.ViewportControls
{
    /// <summary>
    /// A panel showing a level viewport: the host's viewport window, hosted by an
    /// MLevelViewportHwndHost in the view's ViewportHostBorder.
    /// </summary>
    class MViewportPanel : MWPFPanel
    {
        MLevelViewportHwndHost ViewportHost;

        public MViewportPanel(String InXamlName, ELevelViewportType InViewportType, uint bInUseJoystickCapture)
            : base(InXamlName)
        {
            ViewportHost = new MLevelViewportHwndHost(InViewportType, bInUseJoystickCapture);
            ((Border)LogicalTreeHelper.FindLogicalNode(this, "ViewportHostBorder")).Child = ViewportHost;
        }
    }
}
