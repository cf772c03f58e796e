/*
 * Panel whose constructor passes its XAML name to MWPFPanel and whose SetParentFrame override adds
 * nothing beyond the base call.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace MatineeWindows
{
    class MRecordControlPanel : MWPFPanel
    {
        public MRecordControlPanel(String InXamlName)
            : base(InXamlName)
        {

        }

        public override void SetParentFrame(MWPFFrame InParentFrame)
        {
            base.SetParentFrame(InParentFrame);
        }
    }
}
