/*
 * Hosts a native window inside WPF through HwndHost and keeps an unmanaged pointer to an editor
 * level viewport client, which GetLevelViewportClient hands back as is.
 */
using System;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Controls;
using System.Windows.Interop;


using UnrealEdCSharp;
using UnrealEdCSharp.MouseWrapper;
using UnrealEdCSharp.CameraControls;
using UnrealEdCSharp.GraphicsWrapper;

using MatineeWindows.ViewportControls;

using U2ViewportHost;


internal partial class MLevelViewportHwndHost : System.Windows.Interop.HwndHost
{

    private ELevelViewportType InitialViewportType;

    /// <summary>
    /// Raw native pointer that the garbage collector does not track; callers of
    /// GetLevelViewportClient share this same pointer.
    /// </summary>
    private unsafe FEditorLevelViewportClient* LevelViewportClient;
    public unsafe FEditorLevelViewportClient* GetLevelViewportClient()
    {
        return LevelViewportClient;
    }

    private uint bUseJoystickCatpure;

    /// <summary>
    /// Returns zero for every message and never sets handled, so that flag keeps whatever value it
    /// came in with.
    /// </summary>
    protected override IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
    {
        return IntPtr.Zero;
    }
};
