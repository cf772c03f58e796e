/*
 * Bridges the native editor host and managed WPF tool windows through static entry points. Most
 * entry points take a pointer to a native object, read a GCHandle stored as a 32-bit integer at a
 * fixed byte offset (usually 4), cast its Target to the managed window or panel, and forward a
 * call such as show, resize, refresh, focus or enable. For the start page, lightmap and landscape
 * windows, Construct puts an empty handle in the slot, Initialize places a new managed window in
 * it, and Destruct clears and frees it; methods that dereference Target without a null check
 * assume Initialize has run. Other helpers convert native strings, colors and GUIDs to .NET types,
 * host WPF visuals in HwndSource windows, decide whether a package can be saved, serialize a
 * hardware survey into a native buffer, and copy or release native data by passing reinterpreted
 * pointers to native routines.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System.Windows.Media;
using System.Management;
using Microsoft.Win32;

internal partial class Module1
{
    /// <summary>
    /// Disables the mesh paint window's root visual on Event_PreModal and re-enables it on
    /// Event_PostModal, so the tool takes no input while a modal dialog runs; any other event is
    /// ignored.
    /// </summary>
    internal static unsafe void OnMeshPaintCallback(FMeshPaintWindow* param_this, ECallbackEventType Event)
    {
        // The native object holds the handle as a 32-bit integer at byte offset 4, and going
        // through IntPtr rebuilds the GCHandle from that value.
        var __internal_handle = (System.Runtime.InteropServices.GCHandle)new IntPtr(*(int*)((byte*)param_this + 4));
        // Target is null before a managed window has been placed in the slot or after it has been
        // cleared, and the callback then does nothing.
        if (__internal_handle.Target != null)
        {
            var __internal_obj = (System.Windows.FrameworkElement)((MWPFWindowWrapper)__internal_handle.Target).GetRootVisual();
            switch (Event)
            {
                case ECallbackEventType.Event_PreModal :
                {
                    __internal_obj.IsEnabled = false;
                    break;
                }
                case ECallbackEventType.Event_PostModal :
                {
                    __internal_obj.IsEnabled = true;
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Runs a source control command on a temporary FPerforceNET backend, which the using block
    /// disposes after the call. The backend runs only when bit 2 of the provider's flag word at
    /// offset 4 is clear; when that bit is set the method returns 0 without running anything.
    /// </summary>
    internal static unsafe System.UInt32 ExecutePerforceCommand(FPerforceSourceControlProvider* param_this, FSourceControlCommand* InCommand)
    {
        // Shifting right by 2 and masking with 1 isolates bit 2. Example: flags 5 gives (5 >> 2) &
        // 1 = 1, so the method returns 0; flags 1 gives 0, so the command runs.
        if (((*(int*)((byte*)param_this + 4) >> 2) & 0x1) != 0)
        {
            return 0u;
        }
        else
            using (var TempPerforceBackend = new FPerforceNET(param_this))
            {
                *(int*)((byte*)InCommand + 12) = (int)TempPerforceBackend.ExecuteCommand(InCommand);
                // The result is first stored at offset 12 of the command, so the caller can read
                // it there as well as from the return value. The uint cast keeps the bit pattern,
                // so a stored -1 is returned as 4294967295.
                return (uint)(*(int*)((byte*)InCommand + 12));
            }
    }

    /// <summary>
    /// Reads the operation code at offset 16 of the command. Connect sets bit 0 of the provider's
    /// flag word at offset 4, and Disconnect clears it; any other operation leaves the word
    /// unchanged. Only bit 0 changes, so bit 2, which ExecutePerforceCommand tests, is untouched.
    /// Example: flags 4 become 5 after Connect and return to 4 after Disconnect.
    /// </summary>
    internal static unsafe void UpdateProviderEnabledFlag(FPerforceSourceControlProvider* param_this, FSourceControlCommand* InCommand)
    {
        var command = *(int*)((byte*)InCommand + 16);
        switch ((ESourceControlOperation)command)
        {
            case ESourceControlOperation.Source_Control_Operation_ConnectSCC :
            {
                *(int*)((byte*)param_this + 4) |= 1;
                break;
            }
            case ESourceControlOperation.Source_Control_Operation_DisconnectSCC :
            {
                *(int*)((byte*)param_this + 4) &= ~1;
                break;
            }
        }
    }

    /// <summary>
    /// Each call creates a new MEditorBackend and passes it to UnrealEd.Backend.InitBackend.
    /// </summary>
    internal static void InitializeEditorBackend()
    {
        var window = new InteropTools.MEditorBackend();
        UnrealEd.Backend.InitBackend(window);
    }

    /// <summary>
    /// Copies as many characters as GetFStringLength reports, starting at GetFStringData's buffer,
    /// into a new managed string, so later changes to the native string do not affect the result.
    /// </summary>
    internal static unsafe System.String ConvertFStringToString(FString* InFString)
    {
        return new System.String(GetFStringData(InFString), 0, GetFStringLength(InFString));
    }

    /// <summary>
    /// Elements are converted in index order. The capacity is set first so Add never has to grow
    /// the list. The count is read again on each pass, and an empty array yields an empty list.
    /// </summary>
    internal static unsafe System.Collections.Generic.List<System.String> ConvertFStringArrayToList(FStringArray* InFStrings)
    {
        var Result = new System.Collections.Generic.List<System.String>();
        Result.Capacity = GetFStringArrayNum(InFStrings);
        for (var Index = 0; Index < GetFStringArrayNum(InFStrings); Index++)
        {
            Result.Add(ConvertFStringToString(GetFStringArrayElement(InFStrings, Index)));
        }
        return Result;
    }

    /// <summary>
    /// The bytes at offsets 2, 1 and 0 become red, green and blue, so the native color stores blue
    /// first. The byte at offset 3 is never read, and FromRgb always gives full alpha. Example:
    /// bytes {10, 20, 30, x} give R=30, G=20, B=10.
    /// </summary>
    internal static unsafe System.Windows.Media.Color ConvertFColorToMediaColor(FColor* InFColor)
    {
        return System.Windows.Media.Color.FromRgb(*(byte*)((byte*)InFColor + 2), *(byte*)((byte*)InFColor + 1), *(byte*)InFColor);
    }

    /// <summary>
    /// Creates a Win32 window with ParentWindow as its parent, using the given position, size and
    /// style values, and hosts InWPFVisual in it. No message hook is installed. bSizeToContent
    /// chooses between fitting the window to the visual and keeping the given Width and Height.
    /// </summary>
    internal static unsafe System.Windows.Interop.HwndSource CreateHwndSource(HWND__* ParentWindow, System.Windows.Media.Visual InWPFVisual, System.String WindowTitle, System.Int32 X, System.Int32 Y, System.Int32 Width, System.Int32 Height, System.Int32 WindowStyle, System.Int32 ExtendedWindowStyle, System.Int32 WindowClassStyle, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] System.Boolean bUsesPerPixelOpacity, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] System.Boolean bSizeToContent)
    {
        var OutHwndSource = default(System.Windows.Interop.HwndSource);
        var hwndSourceParams = new System.Windows.Interop.HwndSourceParameters(WindowTitle);
        hwndSourceParams.PositionX = X;
        hwndSourceParams.PositionY = Y;
        hwndSourceParams.Width = Width;
        hwndSourceParams.Height = Height;
        hwndSourceParams.AdjustSizingForNonClientArea = false;
        hwndSourceParams.ParentWindow = new IntPtr(ParentWindow);
        hwndSourceParams.WindowStyle = WindowStyle;
        hwndSourceParams.ExtendedWindowStyle = ExtendedWindowStyle;
        hwndSourceParams.WindowClassStyle = WindowClassStyle;
        hwndSourceParams.UsesPerPixelOpacity = bUsesPerPixelOpacity;
        hwndSourceParams.HwndSourceHook = null;
        // All parameters take effect here, when the window is created. Only the root visual and
        // the sizing mode are set afterwards.
        OutHwndSource = new System.Windows.Interop.HwndSource(hwndSourceParams);
        // Set the window's root visual to our WPF window
        OutHwndSource.RootVisual = InWPFVisual;
        // Automatically size the window to fit the WPF window's contents
        OutHwndSource.SizeToContent = bSizeToContent ? System.Windows.SizeToContent.WidthAndHeight : System.Windows.SizeToContent.Manual;
        // FinishHwndSourceSetup runs only after the root visual and the sizing mode are in place.
        FinishHwndSourceSetup();
        return OutHwndSource;
    }

    /// <summary>
    /// Loads the XAML file through LoadXaml and passes the loaded object, together with every other
    /// argument unchanged, to CreateHwndSource.
    /// </summary>
    internal static unsafe System.Windows.Interop.HwndSource CreateHwndSourceFromXaml(HWND__* ParentWindow, System.String XamlFileName, System.String WindowTitle, System.Int32 X, System.Int32 Y, System.Int32 Width, System.Int32 Height, System.Int32 WindowStyle, System.Int32 ExtendedWindowStyle, System.Int32 WindowClassStyle, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] System.Boolean bUsesPerPixelOpacity, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] System.Boolean bSizeToContent)
    {
        var ControlInstance = LoadXaml(XamlFileName);
        return CreateHwndSource(ParentWindow, ControlInstance, WindowTitle, X, Y, Width, Height, WindowStyle, ExtendedWindowStyle, WindowClassStyle, bUsesPerPixelOpacity, bSizeToContent);
    }

    /// <summary>
    /// Walks the logical tree from VisualObj and replaces every string Content or string Header
    /// with the element returned by GetFocusRemovedTextBlock. Non-string values are left alone.
    /// After one pass the replaced values are no longer strings, so running the method again does
    /// not wrap them twice. A null argument returns at once.
    /// </summary>
    internal static void TranslateVisualTree(System.Windows.Media.Visual VisualObj)
    {
        var ContentObj = default(System.Windows.Controls.ContentControl);
        var HCCObj = default(System.Windows.Controls.HeaderedContentControl);
        var ContentString = default(System.String);
        var HeaderString = default(System.String);
        var ChildrenEnumerator = default(System.Collections.IEnumerator);
        var ChildVisual = default(System.Windows.Media.Visual);
        if (VisualObj != null)
        {
            ContentObj = VisualObj as System.Windows.Controls.ContentControl;
            if (ContentObj != null)
            {
                ContentString = ContentObj.Content as System.String;
                if (ContentString != null)
                {
                    ContentObj.Content = GetFocusRemovedTextBlock(ContentString, null, null, null);
                }
                // HeaderedContentControl derives from ContentControl, so the same object can have
                // both its content and its header replaced.
                HCCObj = ContentObj as System.Windows.Controls.HeaderedContentControl;
                if (HCCObj != null)
                {
                    HeaderString = HCCObj.Header as System.String;
                    if (HeaderString != null)
                    {
                        HCCObj.Header = GetFocusRemovedTextBlock(HeaderString, null, null, null);
                    }
                }
            }
            // Children come from the logical tree, not the visual tree, and only children that are
            // Visuals are visited. The enumerator is disposed only if it implements IDisposable.
            ChildrenEnumerator = System.Windows.LogicalTreeHelper.GetChildren(VisualObj).GetEnumerator();
            using (ChildrenEnumerator as System.IDisposable)
                while (ChildrenEnumerator.MoveNext())
                {
                    object Child = ChildrenEnumerator.Current;
                    ChildVisual = Child as System.Windows.Media.Visual;
                    if (ChildVisual != null)
                    {
                        TranslateVisualTree(ChildVisual);
                    }
                }
        }
    }

    /// <summary>
    /// Starts from 1 (can be saved) and returns 0 if the package has the given object flag, is the
    /// transient package, or has any of the masked bits set in the integer at offset 220. The
    /// checks run in that order, and the first match decides.
    /// </summary>
    internal static unsafe System.UInt32 CheckPackageSaveable(UPackage* Pkg)
    {
        System.UInt32 Result = 1u;
        if (HasAnyObjectFlags((UObject*)Pkg, 0x0000400000000000UL) != 0u)
        {
            Result = 0u;
        }
        else if ((void*)Pkg == (void*)GetTransientPackage())
        {
            Result = 0u;
        }
        else if ((*(int*)((byte*)Pkg + 220) & 0x340000) != 0)
        {
            Result = 0u;
        }
        return Result;
    }

    /// <summary>
    /// A null path gives false without calling IsEmptyAssetPath, which decides every other case.
    /// The U1 marshalling returns a one-byte bool to native callers.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static System.Boolean IsValidAssetPath(System.String AssetPathName)
    {
        return AssetPathName != null && !IsEmptyAssetPath(AssetPathName);
    }

    /// <summary>
    /// Returns true only for a non-null string with at least one character: "" gives false, and " "
    /// gives true.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static System.Boolean IsNonEmptyName(System.String AssetFullName)
    {
        return AssetFullName != null && AssetFullName.Length > 0;
    }

    /// <summary>
    /// Reads the 16-byte native GUID as a 32-bit value, two 16-bit values, and then eight single
    /// bytes. This matches the field order of System.Guid's (uint, ushort, ushort, byte×8)
    /// constructor, and the multi-byte fields are read in machine byte order.
    /// </summary>
    internal static unsafe System.Guid FromGUID(_GUID* SrcGuid)
    {
        return new System.Guid((uint)(*(int*)SrcGuid), *(ushort*)((byte*)SrcGuid + 4), *(ushort*)((byte*)SrcGuid + 6), *((byte*)SrcGuid + 8), *((byte*)SrcGuid + 9), *((byte*)SrcGuid + 10), *((byte*)SrcGuid + 11), *((byte*)SrcGuid + 12), *((byte*)SrcGuid + 13), *((byte*)SrcGuid + 14), *((byte*)SrcGuid + 15));
    }

    /// <summary>
    /// Finds the registry entry for the desktop monitor and copies EDID bytes 21 and 22 into the
    /// survey as the maximum horizontal and vertical image size in cm. It searches every device
    /// under HKLM\SYSTEM\CurrentControlSet\Enum\Display, except Default_Monitor, for a Driver value
    /// equal to the third part of the monitor device ID. The first match with a readable EDID
    /// returns. When no device matches, it throws an ApplicationException whose message includes
    /// every lookup error collected along the way.
    /// </summary>
    internal static void ReadPrimaryMonitorEdid(UDKSurveyPostProcessor.UDKSurvey SurveyData)
    {
        var ErrorString = System.String.Empty;
        var DesktopMonitorDeviceID = GetDesktopMonitorDeviceId();
        // The limit of 3 keeps everything after the second backslash in the third part, so
        // "A\B\C\D" splits into "A", "B" and "C\D". An ID with fewer than two backslashes throws
        // next.
        var DesktopMonitorParts = DesktopMonitorDeviceID.Split(new char[] {'\\'}, 3);
        if (DesktopMonitorParts.Length != 3)
        {
            throw (new System.ApplicationException(System.String.Format("DesktopMonitorDeviceID {0} does not have 3 parts", DesktopMonitorDeviceID)));
        }
        using var DisplayKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SYSTEM\\CurrentControlSet\\Enum\\Display");
        if (DisplayKey == null)
        {
            throw (new System.ApplicationException(@"Failed to open RegKey HKLM\SYSTEM\CurrentControlSet\Enum\Display"));
        }
        var ManufacturerNames = DisplayKey.GetSubKeyNames();
        foreach (var ManufacturerName in ManufacturerNames)
        {
            // The comparison ignores case, so "default_monitor" is skipped too.
            if (ManufacturerName.Equals(@"Default_Monitor", System.StringComparison.InvariantCultureIgnoreCase))
            {
                continue;
            }
            using var ManufacturerKey = DisplayKey.OpenSubKey(ManufacturerName);
            var ManufacturerDisplayKeyNames = ManufacturerKey.GetSubKeyNames();
            foreach (var DisplayKeyName in ManufacturerDisplayKeyNames)
            {
                using var DeviceKey = ManufacturerKey.OpenSubKey(DisplayKeyName);
                // A missing Driver value is recorded for every device. Missing Device Parameters
                // or EDID values are recorded only for devices whose driver matched.
                var DriverString = (System.String)DeviceKey.GetValue(@"Driver");
                if (DriverString == null)
                {
                    ErrorString = ErrorString + System.String.Format("Driver value not found in SubKey {0}.\n\n", DeviceKey.Name);
                    continue;
                }
                // A driver mismatch is not an error, so those devices are skipped without adding
                // to ErrorString.
                if (!DesktopMonitorParts[2].Equals(DriverString, System.StringComparison.InvariantCultureIgnoreCase))
                {
                    continue;
                }
                using var DeviceParametersKey = DeviceKey.OpenSubKey(@"Device Parameters");
                if (DeviceParametersKey == null)
                {
                    ErrorString = ErrorString + System.String.Format("Device Parameters SubKey not found in {0}.\n\n", DeviceKey.Name);
                    continue;
                }
                var EDIDBytes = (System.Byte[])DeviceParametersKey.GetValue(@"EDID");
                if (EDIDBytes == null)
                {
                    ErrorString = ErrorString + System.String.Format("EDID value not found in {0}.\n\n", DeviceParametersKey.Name);
                    continue;
                }
                // Bytes 21 and 22 hold the horizontal and vertical sizes. An EDID value shorter
                // than 23 bytes makes this indexing throw.
                var HszImgSize = EDIDBytes[21];
                var VImgSize = EDIDBytes[22];
                SurveyData.Hardware.PrimaryMonitor.MaxHorizontalImageSizeCm = HszImgSize;
                SurveyData.Hardware.PrimaryMonitor.MaxVerticalImageSizeCm = VImgSize;
                return;
            }
        }
        // The prefix is added only when errors were collected; otherwise the message ends after
        // the device ID.
        if (!System.String.IsNullOrEmpty(ErrorString))
        {
            ErrorString = @"Errors found while searching: " + ErrorString;
        }
        throw (new System.ApplicationException(System.String.Format("Could not find matching PNPID for Desktop monitor DeviceID {0}. {1}", DesktopMonitorDeviceID, ErrorString)));
    }

    /// <summary>
    /// Serializes the collected hardware survey to XML in memory and copies the bytes into the
    /// native payload, followed by a zero byte so native code can read the result as a
    /// null-terminated string. Example: 100 XML bytes size the payload to 101, fill indices 0 to
    /// 99, and set index 100 to 0.
    /// </summary>
    internal static unsafe void PerformHardwareSurveyCLR(PayloadBuffer* OutPayload)
    {
        var Result = new System.IO.MemoryStream();
        var Serializer = new System.Xml.Serialization.XmlSerializer(typeof(UDKSurveyPostProcessor.UDKSurvey));
        Serializer.Serialize(System.Xml.XmlWriter.Create(Result), CollectHardwareSurvey());
        var BytesArray = Result.ToArray();
        // Both payload calls receive the byte count plus one, to leave room for the trailing zero.
        ResizePayload(OutPayload, BytesArray.Length + 1);
        ResetPayload(OutPayload, BytesArray.Length + 1);
        // The data pointer is fetched after resizing, so it refers to the resized buffer.
        IntPtr BuffPointer = (System.IntPtr)(void*)GetPayloadData(OutPayload);
        System.Runtime.InteropServices.Marshal.Copy(BytesArray, 0, BuffPointer, BytesArray.Length);
        *(sbyte*)GetPayloadElement(OutPayload, BytesArray.Length) = 0;
    }

    /// <summary>
    /// Creates the start page control and stores it in the handle that ConstructStartPage left at
    /// offset 4, by setting that handle's Target. It then reads the control back and returns the
    /// result of InitStartPage, or 0 if the slot holds nothing. Setting Target on a handle that was
    /// never allocated throws, so ConstructStartPage must run first.
    /// </summary>
    internal static unsafe System.UInt32 InitializeStartPage(FStartPage* param_this, WxStartPageHost* InParent, HWND__* InParentWindowHandle)
    {
        var OutStartPageControl = default(MStartPageControl);
        var NewStartPageControl = new MStartPageControl();
        HandleSlot* PageRefSlot = (HandleSlot*)((byte*)param_this + 4);
        var PageRefHandle = (System.Runtime.InteropServices.GCHandle)new IntPtr(*(int*)PageRefSlot);
        // Reusing the existing handle, instead of allocating a new one, means the free in
        // DestructStartPage releases it.
        PageRefHandle.Target = NewStartPageControl;
        var ManagedHandle = (System.Runtime.InteropServices.GCHandle)new IntPtr(*(int*)((byte*)param_this + 4));
        OutStartPageControl = (MStartPageControl)ManagedHandle.Target;
        if (OutStartPageControl == null)
        {
            return 0u;
        }
        else
        {
            return OutStartPageControl.InitStartPage(InParent, InParentWindowHandle);
        }
    }

    /// <summary>The host made the start page's native half: its slot at 4 gets an empty handle.</summary>
    internal static unsafe void ConstructStartPage(FStartPage* param_this)
    {
        CreateEmptyStartPageHandle(&param_this->StartPageControl);
    }

    /// <summary>The host destroys the start page's native half: its control is disposed and the slot freed.</summary>
    internal static unsafe void DestructStartPage(FStartPage* param_this)
    {
        // The control is disposed while the slot still holds the handle, because the handle is the
        // only way to reach it. The null check covers a start page that was constructed but never
        // initialized.
        var OutStartPageControl = GetStartPageControl(&param_this->StartPageControl);
        if (OutStartPageControl != null)
        {
            OutStartPageControl.Dispose();
        }
        FreeStartPageHandle(&param_this->StartPageControl);
    }

    /// <summary>
    /// There is no null check, so InitializeStartPage must already have put a control in the slot.
    /// </summary>
    internal static unsafe void ResizeStartPage(FStartPage* param_this, HWND__* hWndParent, System.Int32 x, System.Int32 y, System.Int32 Width, System.Int32 Height)
    {
        var ManagedHandle = (System.Runtime.InteropServices.GCHandle)new IntPtr(*(int*)((byte*)param_this + 4));
        ((MStartPageControl)ManagedHandle.Target).Resize(hWndParent, x, y, Width, Height);
    }

    /// <summary>
    /// If no control has been stored, the focus request is ignored.
    /// </summary>
    internal static unsafe void FocusStartPage(FStartPage* param_this)
    {
        var ManagedHandle = (System.Runtime.InteropServices.GCHandle)new IntPtr(*(int*)((byte*)param_this + 4));
        var OutStartPageControl = (MStartPageControl)ManagedHandle.Target;
        if (OutStartPageControl != null)
        {
            OutStartPageControl.SetFocus();
        }
    }

    /// <summary>
    /// Creates the lightmap window, stores it in the slot at offset 4 through AssignLightmapHandle,
    /// reads it back through that slot, and returns the result of InitLightmapResRatioWindow.
    /// </summary>
    internal static unsafe System.UInt32 InitializeLightmapResRatioWindow(FLightmapResRatioWindow* param_this, HWND__* InParentWindowHandle)
    {
        var OutLRRWindow = new MLightmapResRatioWindow();
        AssignLightmapHandle((MarshalSupport.ManagedLightmapHandle*)((byte*)param_this + 4), OutLRRWindow);
        var ManagedHandle = (System.Runtime.InteropServices.GCHandle)new IntPtr(*(int*)((byte*)param_this + 4));
        return ((MLightmapResRatioWindow)ManagedHandle.Target).InitLightmapResRatioWindow(InParentWindowHandle);
    }

    /// <summary>The host made the lightmap window's native half: its slot at 4 gets an empty handle.</summary>
    internal static unsafe void ConstructLightmapResRatioWindow(FLightmapResRatioWindow* param_this)
    {
        AllocLightmapHandle((NativeLightmapSlot*)&param_this->WindowHandle, null);
    }

    /// <summary>The host destroys the lightmap window's native half: the window is disposed and the slot freed.</summary>
    internal static unsafe void DestructLightmapResRatioWindow(FLightmapResRatioWindow* param_this)
    {
        // The slot is cleared while it is still allocated, and only then freed.
        AssignLightmapHandle(&param_this->WindowHandle, null);
        FreeLightmapHandle((NativeLightmapSlot*)&param_this->WindowHandle);
    }

    /// <summary>
    /// Shows the window with SW_SHOW (5) for any nonzero bShow and hides it with SW_HIDE (0) for
    /// zero; for example, bShow = 2 shows it. OnLightmapWindowHidden runs after the window is
    /// hidden, and showing triggers no extra call.
    /// </summary>
    internal static unsafe void SetLightmapWindowVisible(FLightmapResRatioWindow* param_this, System.UInt32 bShow)
    {
        const int SW_HIDE = 0;
        const int SW_SHOW = 5;
        var ManagedHandle = (System.Runtime.InteropServices.GCHandle)new IntPtr(*(int*)((byte*)param_this + 4));
        HWND__* __internal_WindowHandle = ((MWPFWindowWrapper)ManagedHandle.Target).GetWindowHandle();
        var ShowType = (bShow != 0) ? SW_SHOW : SW_HIDE;
        ShowWindow(__internal_WindowHandle, ShowType);
        if (bShow == 0)
        {
            OnLightmapWindowHidden(param_this);
        }
    }

    /// <summary>
    /// Raises the window's change notification with a null property name instead of a single
    /// property name. There is no null check on the window.
    /// </summary>
    internal static unsafe void NotifyLightmapPropertiesChanged(FLightmapResRatioWindow* param_this)
    {
        var ManagedHandle = (System.Runtime.InteropServices.GCHandle)new IntPtr(*(int*)((byte*)param_this + 4));
        ((MLightmapResRatioWindow)ManagedHandle.Target).OnPropertyChanged(null);
    }

    /// <summary>
    /// Returns 1 only when a window exists and its root visual reports IsMouseOver, which also
    /// covers the pointer being over any child element; otherwise returns 0.
    /// </summary>
    internal static unsafe System.UInt32 IsLightmapWindowMouseOver(FLightmapResRatioWindow* param_this)
    {
        var __internal_handle = (System.Runtime.InteropServices.GCHandle)new IntPtr(*(int*)((byte*)param_this + 4));
        if (__internal_handle.Target != null)
        {
            var __internal_rootvisual = (System.Windows.FrameworkElement)((MWPFWindowWrapper)__internal_handle.Target).GetRootVisual();
            if (__internal_rootvisual.IsMouseOver)
            {
                return 1u;
            }
        }
        return 0u;
    }

    /// <summary>
    /// Disables the lightmap window's root visual on Event_PreModal and re-enables it on
    /// Event_PostModal. Any other event is ignored, and nothing happens if no window is stored.
    /// </summary>
    internal static unsafe void OnLightmapWindowCallback(FLightmapResRatioWindow* param_this, ECallbackEventType Event)
    {
        var __internal_handle = (System.Runtime.InteropServices.GCHandle)new IntPtr(*(int*)((byte*)param_this + 4));
        if (__internal_handle.Target != null)
        {
            var __internal_obj = (System.Windows.FrameworkElement)((MWPFWindowWrapper)__internal_handle.Target).GetRootVisual();
            switch (Event)
            {
                case ECallbackEventType.Event_PreModal :
                {
                    __internal_obj.IsEnabled = false;
                    break;
                }
                case ECallbackEventType.Event_PostModal :
                {
                    __internal_obj.IsEnabled = true;
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Has an empty body, so calling it has no effect.
    /// </summary>
    internal static void DoNothing()
    {
    }

    /// <summary>
    /// Uses the global consolidate window, whose panel handle is at offset 12 and frame handle at
    /// offset 8. It always adds the objects to the panel. The frame shows the panel only when the
    /// add returned nonzero and the frame's window is not already visible, so adding to an open
    /// window does not reset its content.
    /// </summary>
    internal static unsafe void AddConsolidationObjectsAndShow(ObjectList* InObjects, ResourceTypeList* InResourceTypes)
    {
        FConsolidateWindow* FConsolidateWindowPtr = GetConsolidateWindow();
        var PanelHandle = (System.Runtime.InteropServices.GCHandle)new IntPtr(*(int*)((byte*)FConsolidateWindowPtr + 12));
        var Result = ((MConsolidateObjectsPanel)PanelHandle.Target).AddConsolidationObjects(InObjects, InResourceTypes);
        var FrameHandle = (System.Runtime.InteropServices.GCHandle)new IntPtr(*(int*)((byte*)FConsolidateWindowPtr + 8));
        var ParentVisible = (System.UInt32)IsWindowVisible(((MWPFWindowWrapper)FrameHandle.Target).GetWindowHandle());
        if ((Result != 0) && (ParentVisible == 0))
        {
            var ConsolidateObjectsPanelObj = (MConsolidateObjectsPanel)PanelHandle.Target;
            ((MWPFFrame)FrameHandle.Target).SetContentAndShow(ConsolidateObjectsPanelObj);
        }
    }

    /// <summary>
    /// Forwards to the panel, which fills OutCompatibleObjects and provides the return value.
    /// </summary>
    internal static unsafe System.UInt32 DetermineConsolidationCompatibility(ObjectList* InProposedObjects, ObjectList* OutCompatibleObjects)
    {
        FConsolidateWindow* FConsolidateWindowPtr = GetConsolidateWindow();
        var PanelHandle = (System.Runtime.InteropServices.GCHandle)new IntPtr(*(int*)((byte*)FConsolidateWindowPtr + 12));
        return ((MConsolidateObjectsPanel)PanelHandle.Target).DetermineAssetCompatibility(InProposedObjects, OutCompatibleObjects);
    }

    /// <summary>
    /// Clears the panel's objects only on Event_MapChange with a nonzero flag; every other event is
    /// ignored. The handle is read 8 bytes past param_this (written as -4 + 12), which is the panel
    /// slot at offset 12 used above when param_this points 4 bytes into that window object.
    /// </summary>
    internal static unsafe void HandleConsolidateWindowEvent(FConsolidateWindow* param_this, ECallbackEventType InType, System.UInt32 InFlag)
    {
        if ((InType == ECallbackEventType.Event_MapChange) && (InFlag != 0))
        {
            var PanelHandle = (System.Runtime.InteropServices.GCHandle)new IntPtr(*(int*)((byte*)param_this - 4 + 12));
            ((MConsolidateObjectsPanel)PanelHandle.Target).ClearConsolidationObjects();
        }
    }

    internal static unsafe void ClearTokenChain(FTokenChain* param_this)
    {
        DestroyTokenChainData((TokenChainData*)param_this);
    }

    /// <summary>
    /// Constructs the property storage in place and returns the same pointer, so the caller can
    /// chain calls.
    /// </summary>
    internal static unsafe FPropertyData* InitPropertyData(FPropertyData* param_this)
    {
        ConstructPropertyStorage((PropertyStorage*)param_this);
        return param_this;
    }

    /// <summary>
    /// This method and the three Release methods below treat their argument as a DataChunk and
    /// destroy it the same way.
    /// </summary>
    internal static unsafe void DisposePropertyData(FPropertyData* param_this)
    {
        DestroyDataChunk((DataChunk*)param_this);
    }

    internal static unsafe void ReleaseDataChunk(PropertyStorage* param_this)
    {
        DestroyDataChunk((DataChunk*)param_this);
    }

    internal static unsafe void ReleaseDataBlock(DataBlock* param_this)
    {
        DestroyDataChunk((DataChunk*)param_this);
    }

    internal static unsafe void ReleaseDataSegment(DataSegment* param_this)
    {
        DestroyDataChunk((DataChunk*)param_this);
    }

    /// <summary>
    /// Builds the copy in four steps: the function info (a token plus six integers), the property
    /// storages at offsets 8508 and 8568, and the token at offset 4264, which is copied separately
    /// with CopyFunctionToken. It returns the destination pointer.
    /// </summary>
    internal static unsafe FFunctionData* CopyFunctionData(FFunctionData* param_this, FFunctionData* Other)
    {
        CopyFuncInfo((FFuncInfo*)param_this, (FFuncInfo*)Other);
        CopyPropertyStorage((PropertyStorage*)((byte*)param_this + 8508), (PropertyStorage*)((byte*)Other + 8508));
        CopyPropertyStorage((PropertyStorage*)((byte*)param_this + 8568), (PropertyStorage*)((byte*)Other + 8568));
        CopyFunctionToken((FToken*)((byte*)param_this + 4264), (FToken*)((byte*)Other + 4264));
        return param_this;
    }

    /// <summary>
    /// The token at the start is copied with CopyToken. The six 32-bit fields at offsets 4240 to
    /// 4260 (24 bytes) are then copied one by one, and the destination pointer is returned.
    /// </summary>
    internal static unsafe FFuncInfo* CopyFuncInfo(FFuncInfo* param_this, FFuncInfo* Other)
    {
        CopyToken((FToken*)param_this, (FToken*)Other);
        *(int*)((byte*)param_this + 4240) = *(int*)((byte*)Other + 4240);
        *(int*)((byte*)param_this + 4244) = *(int*)((byte*)Other + 4244);
        *(int*)((byte*)param_this + 4248) = *(int*)((byte*)Other + 4248);
        *(int*)((byte*)param_this + 4252) = *(int*)((byte*)Other + 4252);
        *(int*)((byte*)param_this + 4256) = *(int*)((byte*)Other + 4256);
        *(int*)((byte*)param_this + 4260) = *(int*)((byte*)Other + 4260);
        return param_this;
    }

    /// <summary>
    /// Copies the property storage at the start of the object and returns the destination pointer.
    /// </summary>
    internal static unsafe FPropertyData* CopyPropertyData(FPropertyData* param_this, FPropertyData* Other)
    {
        CopyPropertyStorage((PropertyStorage*)param_this, (PropertyStorage*)Other);
        return param_this;
    }

    /// <summary>
    /// The A, B and C variants go to DestroyFieldStorage, and the D, E and F variants go to
    /// DestroyFieldStorageAlt.
    /// </summary>
    internal static unsafe void ReleaseFieldDataA(FieldDataA* param_this)
    {
        DestroyFieldStorage((FieldStorage*)param_this);
    }

    internal static unsafe void ReleaseFieldDataD(FieldDataD* param_this)
    {
        DestroyFieldStorageAlt((FieldStorageAlt*)param_this);
    }

    internal static unsafe void ReleaseFieldDataB(FieldDataB* param_this)
    {
        DestroyFieldStorage((FieldStorage*)param_this);
    }

    internal static unsafe void ReleaseFieldDataE(FieldDataE* param_this)
    {
        DestroyFieldStorageAlt((FieldStorageAlt*)param_this);
    }

    internal static unsafe void ReleaseFieldDataC(FieldDataC* param_this)
    {
        DestroyFieldStorage((FieldStorage*)param_this);
    }

    internal static unsafe void ReleaseFieldDataF(FieldDataF* param_this)
    {
        DestroyFieldStorageAlt((FieldStorageAlt*)param_this);
    }

    internal static unsafe void ReleaseFieldDataG(MetadataStore* param_this)
    {
        DestroyMetadataBlock((MetadataBlock*)param_this);
    }

    internal static unsafe void ReleaseFieldDataH(MetadataStoreB* param_this)
    {
        DestroyMetadataBlock((MetadataBlock*)param_this);
    }

    internal static unsafe void ReleaseFieldDataI(MetadataStoreC* param_this)
    {
        DestroyMetadataBlock((MetadataBlock*)param_this);
    }

    /// <summary>
    /// Constructs the metadata store in place and returns the same pointer.
    /// </summary>
    internal static unsafe FCompilerMetadataManager* InitCompilerMetadataManager(FCompilerMetadataManager* param_this)
    {
        ConstructMetadataStore((MetadataStore*)param_this);
        return param_this;
    }

    /// <summary>
    /// Passes a wx focus event on to the managed K2 panel whose handle sits at offset 336 of the
    /// host panel. The event data is never read, and a missing panel is ignored.
    /// </summary>
    internal static unsafe void OnHostPanelFocus(WxK2AITree_HostPanel* param_this, wxFocusEvent* Event)
    {
        var K2PanelHandle = (System.Runtime.InteropServices.GCHandle)new IntPtr(*(int*)((byte*)param_this + 336));
        if (K2PanelHandle.Target != null)
        {
            ((MK2PanelBase)K2PanelHandle.Target).SetFocus();
        }
    }

    /// <summary>
    /// The utility panel keeps its handle at offset 340, not at the host panels' 336.
    /// </summary>
    internal static unsafe void OnUtilityPanelFocus(WxK2AITree_UtilityPanel* param_this, wxFocusEvent* Event)
    {
        var K2PanelHandle = (System.Runtime.InteropServices.GCHandle)new IntPtr(*(int*)((byte*)param_this + 340));
        if (K2PanelHandle.Target != null)
        {
            ((MK2PanelBase)K2PanelHandle.Target).SetFocus();
        }
    }

    /// <summary>
    /// The gather panel also keeps its handle at offset 340.
    /// </summary>
    internal static unsafe void OnGatherPanelFocus(WxK2AITree_GatherPanel* param_this, wxFocusEvent* Event)
    {
        var K2PanelHandle = (System.Runtime.InteropServices.GCHandle)new IntPtr(*(int*)((byte*)param_this + 340));
        if (K2PanelHandle.Target != null)
        {
            ((MK2PanelBase)K2PanelHandle.Target).SetFocus();
        }
    }

    /// <summary>
    /// Same forwarding as OnHostPanelFocus, using the handle at offset 336.
    /// </summary>
    internal static unsafe void OnK2HostPanelFocus(WxK2HostPanel* param_this, wxFocusEvent* Event)
    {
        var K2PanelHandle = (System.Runtime.InteropServices.GCHandle)new IntPtr(*(int*)((byte*)param_this + 336));
        if (K2PanelHandle.Target != null)
        {
            ((MK2PanelBase)K2PanelHandle.Target).SetFocus();
        }
    }

    /// <summary>
    /// Destroys only the FString at offset 28 of the build settings and leaves the other fields
    /// untouched.
    /// </summary>
    internal static unsafe void ReleaseBuildSettingsString(FEditorBuildUtils.FEditorAutomatedBuildSettings* param_this)
    {
        DestroyFString((FString*)((byte*)param_this + 28));
    }

    /// <summary>
    /// Any nonzero bShow shows the window and then calls RefreshLightingTools; zero hides it and
    /// then calls OnLightingToolsHidden. The lightmap version differs: it makes an extra call only
    /// when hiding.
    /// </summary>
    internal static unsafe void SetLightingToolsWindowVisible(FLightingToolsWindow* param_this, System.UInt32 bShow)
    {
        const int SW_HIDE = 0;
        const int SW_SHOW = 5;
        var ManagedHandle = (System.Runtime.InteropServices.GCHandle)new IntPtr(*(int*)((byte*)param_this + 4));
        HWND__* __internal_WindowHandle = ((MWPFWindowWrapper)ManagedHandle.Target).GetWindowHandle();
        var ShowType = (bShow != 0) ? SW_SHOW : SW_HIDE;
        ShowWindow(__internal_WindowHandle, ShowType);
        if (bShow != 0)
        {
            RefreshLightingTools();
        }
        else
            OnLightingToolsHidden(param_this);
    }

    /// <summary>
    /// Raises the lighting tools' change notification with a null property name. There is no null
    /// check on the window.
    /// </summary>
    internal static unsafe void NotifyLightingToolsPropertiesChanged(FLightingToolsWindow* param_this)
    {
        var ManagedHandle = (System.Runtime.InteropServices.GCHandle)new IntPtr(*(int*)((byte*)param_this + 4));
        ((MLightingToolsWindow)ManagedHandle.Target).OnPropertyChanged(null);
    }

    /// <summary>
    /// Returns 1 only when a window exists and the pointer is over its root visual or any child;
    /// otherwise returns 0.
    /// </summary>
    internal static unsafe System.UInt32 IsLightingToolsMouseOver(FLightingToolsWindow* param_this)
    {
        var __internal_handle = (System.Runtime.InteropServices.GCHandle)new IntPtr(*(int*)((byte*)param_this + 4));
        if (__internal_handle.Target != null)
        {
            var __internal_rootvisual = (System.Windows.FrameworkElement)((MWPFWindowWrapper)__internal_handle.Target).GetRootVisual();
            if (__internal_rootvisual.IsMouseOver)
            {
                return 1u;
            }
        }
        return 0u;
    }

    /// <summary>
    /// Disables the root visual around modal dialogs and re-enables it afterwards. Other events are
    /// ignored, and nothing happens if no window is stored.
    /// </summary>
    internal static unsafe void OnLightingToolsCallback(FLightingToolsWindow* param_this, ECallbackEventType Event)
    {
        var __internal_handle = (System.Runtime.InteropServices.GCHandle)new IntPtr(*(int*)((byte*)param_this + 4));
        if (__internal_handle.Target != null)
        {
            var __internal_obj = (System.Windows.FrameworkElement)((MWPFWindowWrapper)__internal_handle.Target).GetRootVisual();
            switch (Event)
            {
                case ECallbackEventType.Event_PreModal :
                {
                    __internal_obj.IsEnabled = false;
                    break;
                }
                case ECallbackEventType.Event_PostModal :
                {
                    __internal_obj.IsEnabled = true;
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Builds the landscape edit window around InLandscapeEditSystem and returns the result of
    /// InitLandscapeEditWindow.
    /// </summary>
    internal static unsafe System.UInt32 InitializeLandscapeEditWindow(FLandscapeEditWindow* param_this, FEdModeLandscape* InLandscapeEditSystem, HWND__* InParentWindowHandle)
    {
        var OutLEWindow = new MLandscapeEditWindow(InLandscapeEditSystem);
        // AssignLandscapeEditHandle fills the slot at offset 4, which is then read back to reach the
        // new window.
        AssignLandscapeEditHandle((MarshalSupport.ManagedLandscapeHandle*)((byte*)param_this + 4), OutLEWindow);
        var ManagedHandle = (System.Runtime.InteropServices.GCHandle)new IntPtr(*(int*)((byte*)param_this + 4));
        return ((MLandscapeEditWindow)ManagedHandle.Target).InitLandscapeEditWindow(InParentWindowHandle);
    }

    /// <summary>The host made the landscape window's native half: its slot at 4 gets an empty handle.</summary>
    internal static unsafe void ConstructLandscapeEditWindow(FLandscapeEditWindow* param_this)
    {
        AllocLandscapeEditHandle(&param_this->ManagedWindow, null);
    }

    /// <summary>The host destroys the landscape window's native half: the window is disposed and the slot freed.</summary>
    internal static unsafe void DestructLandscapeEditWindow(FLandscapeEditWindow* param_this)
    {
        // The slot is cleared while it is still allocated, and only then freed.
        AssignLandscapeEditHandle(&param_this->ManagedWindow, null);
        FreeLandscapeEditHandle((NativeLandscapeEditSlot*)&param_this->ManagedWindow);
    }

    /// <summary>
    /// Raises the window's change notification with a null property name. There is no null check on
    /// the window.
    /// </summary>
    internal static unsafe void NotifyLandscapeEditPropertiesChanged(FLandscapeEditWindow* param_this)
    {
        var ManagedHandle = (System.Runtime.InteropServices.GCHandle)new IntPtr(*(int*)((byte*)param_this + 4));
        ((MLandscapeEditWindow)ManagedHandle.Target).OnPropertyChanged(null);
    }

    /// <summary>
    /// Saves the window's settings. There is no null check, so the window must already be
    /// initialized.
    /// </summary>
    internal static unsafe void PersistLandscapeEditSettings(FLandscapeEditWindow* param_this)
    {
        var ManagedHandle = (System.Runtime.InteropServices.GCHandle)new IntPtr(*(int*)((byte*)param_this + 4));
        ((MLandscapeEditWindow)ManagedHandle.Target).SaveWindowSettings();
    }

    /// <summary>
    /// Returns 1 only when a window exists and the pointer is over its root visual or any child;
    /// otherwise returns 0.
    /// </summary>
    internal static unsafe System.UInt32 IsLandscapeEditMouseOver(FLandscapeEditWindow* param_this)
    {
        var __internal_handle = (System.Runtime.InteropServices.GCHandle)new IntPtr(*(int*)((byte*)param_this + 4));
        if (__internal_handle.Target != null)
        {
            var __internal_rootvisual = (System.Windows.FrameworkElement)((MWPFWindowWrapper)__internal_handle.Target).GetRootVisual();
            if (__internal_rootvisual.IsMouseOver)
            {
                return 1u;
            }
        }
        return 0u;
    }

    /// <summary>
    /// Handles more events than the other tool callbacks. A map change, world change or added level
    /// rebuilds the landscape list, while Event_PreModal and Event_PostModal disable and re-enable
    /// the root visual. Other events are ignored.
    /// </summary>
    internal static unsafe void OnLandscapeEditCallback(FLandscapeEditWindow* param_this, ECallbackEventType Event)
    {
        var __internal_handle = (System.Runtime.InteropServices.GCHandle)new IntPtr(*(int*)((byte*)param_this + 4));
        if (__internal_handle.Target != null)
        {
            var __internal_obj = (System.Windows.FrameworkElement)((MWPFWindowWrapper)__internal_handle.Target).GetRootVisual();
            switch (Event)
            {
                case ECallbackEventType.Event_MapChange :
                case ECallbackEventType.Event_WorldChange :
                case ECallbackEventType.Event_LevelAdded :
                {
                    // Reads the same slot at offset 4 that was checked above, so Target is known
                    // to be non-null here.
                    var ManagedHandle = (System.Runtime.InteropServices.GCHandle)new IntPtr(*(int*)((byte*)param_this + 4));
                    ((MLandscapeEditWindow)ManagedHandle.Target).UpdateLandscapeList();
                    break;
                }
                case ECallbackEventType.Event_PreModal :
                {
                    __internal_obj.IsEnabled = false;
                    break;
                }
                case ECallbackEventType.Event_PostModal :
                {
                    __internal_obj.IsEnabled = true;
                    break;
                }
            }
        }
    }
}
