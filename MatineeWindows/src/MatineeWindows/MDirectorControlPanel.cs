/*
 * Panel that passes its XAML name straight to MWPFPanel, declares a WxInterpEd pointer, and
 * forwards SetParentFrame unchanged to the base.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace MatineeWindows
{
    class MDirectorControlPanel : MWPFPanel
    {

        unsafe WxInterpEd* InterpEd;

        public MDirectorControlPanel(String InXamlName)
            : base(InXamlName)
        {

        }

        public override void SetParentFrame(MWPFFrame InParentFrame)
        {
            base.SetParentFrame(InParentFrame);
        }
    }
};
