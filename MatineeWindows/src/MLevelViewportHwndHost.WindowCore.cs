using System;
using System.Runtime.InteropServices;

internal partial class MLevelViewportHwndHost
{
    public MLevelViewportHwndHost(ELevelViewportType InViewportType, uint bInUseJoystickCapture)
    {
        InitialViewportType = InViewportType;
        bUseJoystickCatpure = bInUseJoystickCapture;
    }

    /// <summary>
    /// Makes the host's level viewport client, whose window is created as a child of the parent,
    /// and hosts that window.
    /// </summary>
    protected override unsafe HandleRef BuildWindowCore(HandleRef hwndParent)
    {
        LevelViewportClient = global::Module1.CreateLevelViewportClient((HWND__*)hwndParent.Handle.ToPointer(), InitialViewportType, bUseJoystickCatpure);
        return new HandleRef(this, new IntPtr(LevelViewportClient->ViewportWindow));
    }

    /// <summary>
    /// Destroys the viewport client and its window.
    /// </summary>
    protected override unsafe void DestroyWindowCore(HandleRef hwnd)
    {
        global::Module1.DestroyLevelViewportClient(LevelViewportClient);
        LevelViewportClient = null;
    }
}
