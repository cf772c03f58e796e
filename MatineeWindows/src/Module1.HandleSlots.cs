/*
 * Bridges native editor objects and managed WPF panels by storing GCHandle values as 32-bit
 * integers in native-memory slots. Slot methods share one pattern: a Create method allocates a
 * handle, either empty with a null target or for a given object, and writes it into the slot's
 * first four bytes. Set and Copy change the target of that existing handle, Get reads it back, and
 * Free releases the handle and zeroes the slot. For the frame-reference, mesh-paint and lightmap
 * slots, assignment goes through a replace method that disposes the previous target before storing
 * the new one. The welcome-screen and landscape helpers read handles from fixed offsets inside
 * native structs, and the release helpers destroy native welcome-screen memory and free it with
 * the C runtime.
 */
using System;

internal partial class Module1
{
/// <summary>
/// Binds delete to the C runtime's free, so it may only be given memory from the matching malloc
/// below. Passing a null pointer is a no-op under the C standard.
/// </summary>
[System.Runtime.InteropServices.DllImport("msvcrt.dll", EntryPoint = "free")]
[System.Security.SuppressUnmanagedCodeSecurity]
public static extern unsafe void delete(void* p0);
/// <summary>Native allocation of untyped memory that delete frees: the module's own native halves.</summary>
[System.Runtime.InteropServices.DllImport("msvcrt.dll", EntryPoint = "malloc")]
[System.Security.SuppressUnmanagedCodeSecurity]
public static extern unsafe void* malloc(System.UIntPtr size);
/// <summary>
/// Forwards a tool change from a native landscape edit window to its managed window. The managed
/// window is reached through a GCHandle stored as an int four bytes into the native struct, and
/// nothing happens when that handle's target is null.
/// </summary>
internal static unsafe void NotifyLandscapeToolChanged(FLandscapeEditWindow* window, int ToolIndex)
{
  // The handle sits at byte offset 4, not 0. It must be a live, non-zero handle, because
  // converting zero to a GCHandle throws InvalidOperationException.
  System.IntPtr nativeValue = new System.IntPtr(*(int*)((IntPtr) window + 4));
  System.Runtime.InteropServices.GCHandle gcHandle1 = (System.Runtime.InteropServices.GCHandle) nativeValue;
  // A null target means no managed window is attached, and returning here avoids calling through a
  // null reference.
  if (gcHandle1.Target == null)
    return;
  // The slot is read again rather than reusing gcHandle1. Both reads yield the same handle,
  // because nothing between them writes the slot.
  System.IntPtr nativeValue2 = new System.IntPtr(*(int*)((IntPtr) window + 4));
  System.Runtime.InteropServices.GCHandle gcHandle2 = (System.Runtime.InteropServices.GCHandle) nativeValue2;
  ((MLandscapeEditWindow) gcHandle2.Target).NotifyCurrentToolChanged(ToolIndex);
}

/// <summary>
/// Shows the welcome screen by handing its managed panel to its managed frame. Both are reached
/// through GCHandles stored inside the native welcome-screen object.
/// </summary>
internal static unsafe void ShowWelcomeScreen()
{
  // The returned object must be non-null, because its fields are read directly below.
  FWelcomeScreen* native1 = GetWelcomeScreenInstance();
  // Offset 4 holds the handle of the panel to display.
  System.IntPtr nativeValue1 = new System.IntPtr(*(int*)((IntPtr) native1 + 4));
  System.Runtime.InteropServices.GCHandle gcHandle1 = (System.Runtime.InteropServices.GCHandle) nativeValue1;
  MWelcomeScreenPanel target = (MWelcomeScreenPanel) gcHandle1.Target;
  // Offset 0 holds the handle of the hosting frame, so the layout of frame at 0 and panel at 4 has
  // to match the native struct.
  System.IntPtr nativeValue2 = new System.IntPtr(*(int*)native1);
  // Because the panel is resolved first, a failing panel lookup throws before the frame is
  // touched.
  System.Runtime.InteropServices.GCHandle gcHandle2 = (System.Runtime.InteropServices.GCHandle) nativeValue2;
  ((MWPFFrame) gcHandle2.Target).SetContentAndShow(target);
}

/// <summary>
/// Tears down the shared welcome-screen instance, if there is one, and clears the static pointer.
/// </summary>
internal static unsafe void ReleaseWelcomeScreenStatic()
{
  FWelcomeScreen* native = WelcomeScreenInstance;
  // Skipping a null instance lets this run when no welcome screen was created, or after an earlier
  // release.
  if ((FWelcomeScreen*) null != native)
  {
    // Destruction runs before free returns the memory, so the object's cleanup still sees valid
    // fields.
    DestructWelcomeScreen(native);
    delete((void*) native);
  }
  // The static is cleared in both branches. A second call therefore finds null and does nothing,
  // and later readers of WelcomeScreenInstance never see freed memory.
  WelcomeScreenInstance = (FWelcomeScreen*) null;
}

/// <summary>
/// Destroys a native welcome-screen object and, when bit 0 of flags is set, also frees its storage.
/// The same pointer is returned either way.
/// </summary>
internal static unsafe void* ReleaseNativeWelcomeScreen(FWelcomeScreen* screen, uint flags)
{
  DestructWelcomeScreen(screen);
  // Only bit 0 is tested. Flags 1 or 3 destroy and free, while flags 0 or 2 destroy only and leave
  // the storage to whoever owns it.
  if (((int) flags & 1) != 0)
    delete((void*) screen);
  // When the storage was freed, the returned pointer no longer refers to valid memory and must not
  // be read through.
  return (void*) screen;
}

/// <summary>
/// Allocates a GCHandle whose target is null and writes it into the slot, so the slot is valid
/// before any content browser exists. SetContentBrowserControl later fills the target without
/// changing the slot value.
/// </summary>
[System.Diagnostics.DebuggerStepThrough]
internal static unsafe ManagedHandleSlot* CreateEmptyContentBrowserHandle(ManagedHandleSlot* handle)
{
  // GCHandle.Alloc without a type makes a Normal handle, which keeps its target alive until Free
  // is called. The following ToInt32 requires the handle value to fit in 32 bits and throws
  // OverflowException otherwise.
  System.IntPtr nativeValue = (System.IntPtr) System.Runtime.InteropServices.GCHandle.Alloc(null);
  *(int*) handle = nativeValue.ToInt32();
  // Returning the slot pointer lets the caller use the result of construction directly.
  return handle;
}

/// <summary>
/// Works like the empty form, but the new handle already targets value, which may itself be null.
/// The slot's previous contents are overwritten without being freed, so the slot must not hold a
/// live handle.
/// </summary>
internal static unsafe ManagedHandleSlot* CreateContentBrowserHandleFor(ManagedHandleSlot* handle, MContentBrowserControl value)
{
  System.IntPtr nativeValue = (System.IntPtr) System.Runtime.InteropServices.GCHandle.Alloc(value);
  *(int*) handle = nativeValue.ToInt32();
  return handle;
}

/// <summary>
/// Releases the slot's handle and zeroes the slot. Calling this twice, or reading the slot
/// afterwards, throws InvalidOperationException, because the zero value cannot be converted back to
/// a GCHandle.
/// </summary>
[System.Diagnostics.DebuggerStepThrough]
internal static unsafe void FreeContentBrowserHandle(ManagedHandleSlot* handle)
{
  System.IntPtr nativeValue = new System.IntPtr(*(int*) handle);
  System.Runtime.InteropServices.GCHandle gcHandle = (System.Runtime.InteropServices.GCHandle) nativeValue;
  // Free ends the handle's hold on the target, so the object becomes collectable once nothing else
  // references it.
  gcHandle.Free();
  *(int*) handle = 0;
}

/// <summary>
/// Retargets the existing handle in place. The integer in the slot stays the same, so every copy of
/// that integer sees the new control, and the slot must hold a live handle.
/// </summary>
[System.Diagnostics.DebuggerStepThrough]
internal static unsafe ManagedHandleSlot* SetContentBrowserControl(ManagedHandleSlot* handle, MContentBrowserControl value)
{
  System.IntPtr nativeValue = new System.IntPtr(*(int*) handle);
  System.Runtime.InteropServices.GCHandle gcHandle = (System.Runtime.InteropServices.GCHandle) nativeValue;
  gcHandle.Target = value;
  return handle;
}

/// <summary>
/// Copies the target, not the handle. The destination keeps its own handle and only its target
/// changes, so both slots then point at one control but must still be freed separately.
/// </summary>
internal static unsafe ManagedHandleSlot* CopyContentBrowserControl(ManagedHandleSlot* handle, ManagedHandleSlot* source)
{
  System.IntPtr nativeValue1 = new System.IntPtr(*(int*) source);
  System.Runtime.InteropServices.GCHandle gcHandle1 = (System.Runtime.InteropServices.GCHandle) nativeValue1;
  // A source with a null target copies null. A target of another type throws InvalidCastException
  // here, before the destination is changed.
  MContentBrowserControl contentBrowserControl = (MContentBrowserControl) gcHandle1.Target;
  System.IntPtr nativeValue2 = new System.IntPtr(*(int*) handle);
  System.Runtime.InteropServices.GCHandle gcHandle2 = (System.Runtime.InteropServices.GCHandle) nativeValue2;
  gcHandle2.Target = contentBrowserControl;
  return handle;
}

/// <summary>
/// Returns the slot's current target, which is null for an empty slot. A target of another type
/// makes the cast throw InvalidCastException.
/// </summary>
internal static unsafe MContentBrowserControl GetContentBrowserControl(ManagedHandleSlot* handle)
{
  System.IntPtr nativeValue = new System.IntPtr(*(int*) handle);
  System.Runtime.InteropServices.GCHandle gcHandle = (System.Runtime.InteropServices.GCHandle) nativeValue;
  return (MContentBrowserControl) gcHandle.Target;
}

/// <summary>
/// Reads the slot exactly as GetContentBrowserControl does.
/// </summary>
internal static unsafe MContentBrowserControl GetContentBrowserControlFromHandle(ManagedHandleSlot* handle)
{
  System.IntPtr nativeValue = new System.IntPtr(*(int*) handle);
  System.Runtime.InteropServices.GCHandle gcHandle = (System.Runtime.InteropServices.GCHandle) nativeValue;
  return (MContentBrowserControl) gcHandle.Target;
}

/// <summary>
/// Allocates a handle for the given dictionary, which may be null, and stores it in the slot. The
/// handle targets the same dictionary object, so changes made through either side are shared.
/// </summary>
internal static unsafe MarshalSupport.NativeDictionaryHandle* CreateStringIntDictionaryHandle(MarshalSupport.NativeDictionaryHandle* handle, System.Collections.Generic.Dictionary<string, int> _ptr)
{
  System.IntPtr nativeValue = (System.IntPtr) System.Runtime.InteropServices.GCHandle.Alloc(_ptr);
  *(int*) handle = nativeValue.ToInt32();
  return handle;
}

/// <summary>
/// Delegates assignment to ResetStringIntDictionary and returns the slot pointer, so the call can
/// be chained like an assignment.
/// </summary>
internal static unsafe MarshalSupport.NativeDictionaryHandle* SetStringIntDictionary(MarshalSupport.NativeDictionaryHandle* handle, System.Collections.Generic.Dictionary<string, int> _right)
{
  ResetStringIntDictionary(handle, _right);
  return handle;
}

/// <summary>
/// Returns the dictionary that the slot's handle targets, or null when the target is null.
/// </summary>
internal static unsafe System.Collections.Generic.Dictionary<string, int> GetStringIntDictionary(MarshalSupport.NativeDictionaryHandle* handle)
{
  System.IntPtr nativeValue = new System.IntPtr(*(int*) handle);
  System.Runtime.InteropServices.GCHandle gcHandle = (System.Runtime.InteropServices.GCHandle) nativeValue;
  return (System.Collections.Generic.Dictionary<string, int>) gcHandle.Target;
}

/// <summary>
/// Performs the same read as GetStringIntDictionary.
/// </summary>
internal static unsafe System.Collections.Generic.Dictionary<string, int> GetStringIntDictionaryFromHandle(MarshalSupport.NativeDictionaryHandle* handle)
{
  System.IntPtr nativeValue = new System.IntPtr(*(int*) handle);
  System.Runtime.InteropServices.GCHandle gcHandle = (System.Runtime.InteropServices.GCHandle) nativeValue;
  return (System.Collections.Generic.Dictionary<string, int>) gcHandle.Target;
}

/// <summary>
/// Allocates a handle targeting the journal client and writes it into the slot. Any earlier handle
/// in the slot is overwritten without being freed.
/// </summary>
internal static unsafe MarshalSupport.GameAssetJournalClientHandle* CreateGameAssetJournalClientHandle(MarshalSupport.GameAssetJournalClientHandle* handle, MGameAssetJournalClient _ptr)
{
  System.IntPtr nativeValue = (System.IntPtr) System.Runtime.InteropServices.GCHandle.Alloc(_ptr);
  *(int*) handle = nativeValue.ToInt32();
  return handle;
}

/// <summary>
/// Delegates to ResetGameAssetJournalClient and returns the slot pointer for chaining.
/// </summary>
internal static unsafe MarshalSupport.GameAssetJournalClientHandle* SetGameAssetJournalClient(MarshalSupport.GameAssetJournalClientHandle* handle, MGameAssetJournalClient _right)
{
  ResetGameAssetJournalClient(handle, _right);
  return handle;
}

/// <summary>
/// Reads back the client targeted by the slot's handle, or null when the target is null.
/// </summary>
internal static unsafe MGameAssetJournalClient GetGameAssetJournalClient(MarshalSupport.GameAssetJournalClientHandle* handle)
{
  System.IntPtr nativeValue = new System.IntPtr(*(int*) handle);
  System.Runtime.InteropServices.GCHandle gcHandle = (System.Runtime.InteropServices.GCHandle) nativeValue;
  return (MGameAssetJournalClient) gcHandle.Target;
}

/// <summary>
/// Uses the same allocation pattern for a journal file object, and the previous slot contents are
/// overwritten unfreed.
/// </summary>
internal static unsafe MarshalSupport.GameAssetJournalFileHandle* CreateGameAssetJournalFileHandle(MarshalSupport.GameAssetJournalFileHandle* handle, MGameAssetJournalFile _ptr)
{
  System.IntPtr nativeValue = (System.IntPtr) System.Runtime.InteropServices.GCHandle.Alloc(_ptr);
  *(int*) handle = nativeValue.ToInt32();
  return handle;
}

/// <summary>
/// Delegates to ResetGameAssetJournalFile and returns the slot pointer for chaining.
/// </summary>
internal static unsafe MarshalSupport.GameAssetJournalFileHandle* SetGameAssetJournalFile(MarshalSupport.GameAssetJournalFileHandle* handle, MGameAssetJournalFile _right)
{
  ResetGameAssetJournalFile(handle, _right);
  return handle;
}

/// <summary>
/// Returns the journal file targeted by the slot's handle, or null.
/// </summary>
internal static unsafe MGameAssetJournalFile GetGameAssetJournalFile(MarshalSupport.GameAssetJournalFileHandle* handle)
{
  System.IntPtr nativeValue = new System.IntPtr(*(int*) handle);
  System.Runtime.InteropServices.GCHandle gcHandle = (System.Runtime.InteropServices.GCHandle) nativeValue;
  return (MGameAssetJournalFile) gcHandle.Target;
}

/// <summary>
/// Gives a frame slot a live handle with a null target, which SetWpfFrame or CopyWpfFrame can fill
/// later.
/// </summary>
[System.Diagnostics.DebuggerStepThrough]
internal static unsafe WpfFrameHandle* CreateEmptyWpfFrameHandle(WpfFrameHandle* handle)
{
  System.IntPtr nativeValue = (System.IntPtr) System.Runtime.InteropServices.GCHandle.Alloc(null);
  *(int*) handle = nativeValue.ToInt32();
  return handle;
}

/// <summary>
/// Creates the frame slot's handle already targeting value.
/// </summary>
internal static unsafe WpfFrameHandle* CreateWpfFrameHandleFor(WpfFrameHandle* handle, MWPFFrame value)
{
  System.IntPtr nativeValue = (System.IntPtr) System.Runtime.InteropServices.GCHandle.Alloc(value);
  *(int*) handle = nativeValue.ToInt32();
  return handle;
}

/// <summary>
/// Frees the frame handle and zeroes the slot. The frame object is only released from the handle,
/// not disposed.
/// </summary>
[System.Diagnostics.DebuggerStepThrough]
internal static unsafe void FreeWpfFrameHandle(WpfFrameHandle* handle)
{
  System.IntPtr nativeValue = new System.IntPtr(*(int*) handle);
  System.Runtime.InteropServices.GCHandle gcHandle = (System.Runtime.InteropServices.GCHandle) nativeValue;
  gcHandle.Free();
  *(int*) handle = 0;
}

/// <summary>
/// Replaces the target in place without disposing the previous frame, unlike SetWpfFrameReference.
/// </summary>
[System.Diagnostics.DebuggerStepThrough]
internal static unsafe WpfFrameHandle* SetWpfFrame(WpfFrameHandle* handle, MWPFFrame value)
{
  System.IntPtr nativeValue = new System.IntPtr(*(int*) handle);
  System.Runtime.InteropServices.GCHandle gcHandle = (System.Runtime.InteropServices.GCHandle) nativeValue;
  gcHandle.Target = value;
  return handle;
}

/// <summary>
/// Points this slot's handle at the frame held by source, while each slot keeps its own handle and
/// must be freed on its own. The source target is read before the destination changes, so copying a
/// slot onto itself leaves it unchanged.
/// </summary>
internal static unsafe WpfFrameHandle* CopyWpfFrame(WpfFrameHandle* handle, WpfFrameHandle* source)
{
  System.IntPtr nativeValue1 = new System.IntPtr(*(int*) source);
  System.Runtime.InteropServices.GCHandle gcHandle1 = (System.Runtime.InteropServices.GCHandle) nativeValue1;
  MWPFFrame mwpfFrame = (MWPFFrame) gcHandle1.Target;
  System.IntPtr nativeValue2 = new System.IntPtr(*(int*) handle);
  System.Runtime.InteropServices.GCHandle gcHandle2 = (System.Runtime.InteropServices.GCHandle) nativeValue2;
  gcHandle2.Target = mwpfFrame;
  return handle;
}

/// <summary>
/// Returns the frame targeted by the slot, or null for an empty slot.
/// </summary>
internal static unsafe MWPFFrame GetWpfFrame(WpfFrameHandle* handle)
{
  System.IntPtr nativeValue = new System.IntPtr(*(int*) handle);
  System.Runtime.InteropServices.GCHandle gcHandle = (System.Runtime.InteropServices.GCHandle) nativeValue;
  return (MWPFFrame) gcHandle.Target;
}

/// <summary>
/// Performs the same read as GetWpfFrame.
/// </summary>
internal static unsafe MWPFFrame GetWpfFrameFromHandle(WpfFrameHandle* handle)
{
  System.IntPtr nativeValue = new System.IntPtr(*(int*) handle);
  System.Runtime.InteropServices.GCHandle gcHandle = (System.Runtime.InteropServices.GCHandle) nativeValue;
  return (MWPFFrame) gcHandle.Target;
}

/// <summary>
/// Creates an empty handle for a consolidate-objects panel slot. The panel is supplied later
/// through SetConsolidateObjectsPanel or CopyConsolidateObjectsPanel.
/// </summary>
[System.Diagnostics.DebuggerStepThrough]
internal static unsafe ConsolidateObjectsPanelHandle* CreateEmptyConsolidateObjectsPanelHandle(ConsolidateObjectsPanelHandle* handle)
{
  System.IntPtr nativeValue = (System.IntPtr) System.Runtime.InteropServices.GCHandle.Alloc(null);
  *(int*) handle = nativeValue.ToInt32();
  return handle;
}

/// <summary>
/// Allocates the handle already targeting value, and overwrites the slot without freeing what it
/// held.
/// </summary>
internal static unsafe ConsolidateObjectsPanelHandle* CreateConsolidateObjectsPanelHandleFor(ConsolidateObjectsPanelHandle* handle, MConsolidateObjectsPanel value)
{
  System.IntPtr nativeValue = (System.IntPtr) System.Runtime.InteropServices.GCHandle.Alloc(value);
  *(int*) handle = nativeValue.ToInt32();
  return handle;
}

/// <summary>
/// Releases the handle and zeroes the slot. Later reads of this slot throw until a new handle is
/// created in it.
/// </summary>
[System.Diagnostics.DebuggerStepThrough]
internal static unsafe void FreeConsolidateObjectsPanelHandle(ConsolidateObjectsPanelHandle* handle)
{
  System.IntPtr nativeValue = new System.IntPtr(*(int*) handle);
  System.Runtime.InteropServices.GCHandle gcHandle = (System.Runtime.InteropServices.GCHandle) nativeValue;
  gcHandle.Free();
  *(int*) handle = 0;
}

/// <summary>
/// Swaps the panel in place, and the old panel is not disposed.
/// </summary>
[System.Diagnostics.DebuggerStepThrough]
internal static unsafe ConsolidateObjectsPanelHandle* SetConsolidateObjectsPanel(ConsolidateObjectsPanelHandle* handle, MConsolidateObjectsPanel value)
{
  System.IntPtr nativeValue = new System.IntPtr(*(int*) handle);
  System.Runtime.InteropServices.GCHandle gcHandle = (System.Runtime.InteropServices.GCHandle) nativeValue;
  gcHandle.Target = value;
  return handle;
}

/// <summary>
/// Copies the source's panel into this slot's own handle. Both slots then share one panel but keep
/// separate handles.
/// </summary>
internal static unsafe ConsolidateObjectsPanelHandle* CopyConsolidateObjectsPanel(ConsolidateObjectsPanelHandle* handle, ConsolidateObjectsPanelHandle* source)
{
  System.IntPtr nativeValue1 = new System.IntPtr(*(int*) source);
  System.Runtime.InteropServices.GCHandle gcHandle1 = (System.Runtime.InteropServices.GCHandle) nativeValue1;
  MConsolidateObjectsPanel consolidateObjectsPanel = (MConsolidateObjectsPanel) gcHandle1.Target;
  System.IntPtr nativeValue2 = new System.IntPtr(*(int*) handle);
  System.Runtime.InteropServices.GCHandle gcHandle2 = (System.Runtime.InteropServices.GCHandle) nativeValue2;
  gcHandle2.Target = consolidateObjectsPanel;
  return handle;
}

/// <summary>
/// Returns the panel targeted by the slot, or null.
/// </summary>
internal static unsafe MConsolidateObjectsPanel GetConsolidateObjectsPanel(ConsolidateObjectsPanelHandle* handle)
{
  System.IntPtr nativeValue = new System.IntPtr(*(int*) handle);
  System.Runtime.InteropServices.GCHandle gcHandle = (System.Runtime.InteropServices.GCHandle) nativeValue;
  return (MConsolidateObjectsPanel) gcHandle.Target;
}

/// <summary>
/// Performs the same read as GetConsolidateObjectsPanel.
/// </summary>
internal static unsafe MConsolidateObjectsPanel GetConsolidateObjectsPanelFromHandle(ConsolidateObjectsPanelHandle* handle)
{
  System.IntPtr nativeValue = new System.IntPtr(*(int*) handle);
  System.Runtime.InteropServices.GCHandle gcHandle = (System.Runtime.InteropServices.GCHandle) nativeValue;
  return (MConsolidateObjectsPanel) gcHandle.Target;
}

/// <summary>
/// Creates an empty handle for a color-picker slot, to be filled by SetColorPickerPanel or
/// CopyColorPickerPanel.
/// </summary>
[System.Diagnostics.DebuggerStepThrough]
internal static unsafe ColorPickerHandle* CreateEmptyColorPickerHandle(ColorPickerHandle* handle)
{
  System.IntPtr nativeValue = (System.IntPtr) System.Runtime.InteropServices.GCHandle.Alloc(null);
  *(int*) handle = nativeValue.ToInt32();
  return handle;
}

/// <summary>
/// Constructs a color-picker slot around an existing panel, which may be null.
/// </summary>
internal static unsafe ColorPickerHandle* CreateColorPickerHandleFor(ColorPickerHandle* handle, MColorPickerPanel value)
{
  System.IntPtr nativeValue = (System.IntPtr) System.Runtime.InteropServices.GCHandle.Alloc(value);
  *(int*) handle = nativeValue.ToInt32();
  return handle;
}

/// <summary>
/// Frees the color-picker handle, and the zeroed slot then marks it as holding no handle.
/// </summary>
[System.Diagnostics.DebuggerStepThrough]
internal static unsafe void FreeColorPickerHandle(ColorPickerHandle* handle)
{
  System.IntPtr nativeValue = new System.IntPtr(*(int*) handle);
  System.Runtime.InteropServices.GCHandle gcHandle = (System.Runtime.InteropServices.GCHandle) nativeValue;
  gcHandle.Free();
  *(int*) handle = 0;
}

/// <summary>
/// Retargets the color-picker handle without disposing the old panel.
/// </summary>
[System.Diagnostics.DebuggerStepThrough]
internal static unsafe ColorPickerHandle* SetColorPickerPanel(ColorPickerHandle* handle, MColorPickerPanel value)
{
  System.IntPtr nativeValue = new System.IntPtr(*(int*) handle);
  System.Runtime.InteropServices.GCHandle gcHandle = (System.Runtime.InteropServices.GCHandle) nativeValue;
  gcHandle.Target = value;
  return handle;
}

/// <summary>
/// Shares the source's panel through this slot's own handle, and a null source target copies null.
/// </summary>
internal static unsafe ColorPickerHandle* CopyColorPickerPanel(ColorPickerHandle* handle, ColorPickerHandle* source)
{
  System.IntPtr nativeValue1 = new System.IntPtr(*(int*) source);
  System.Runtime.InteropServices.GCHandle gcHandle1 = (System.Runtime.InteropServices.GCHandle) nativeValue1;
  MColorPickerPanel colorPickerPanel = (MColorPickerPanel) gcHandle1.Target;
  System.IntPtr nativeValue2 = new System.IntPtr(*(int*) handle);
  System.Runtime.InteropServices.GCHandle gcHandle2 = (System.Runtime.InteropServices.GCHandle) nativeValue2;
  gcHandle2.Target = colorPickerPanel;
  return handle;
}

/// <summary>
/// Returns the color-picker panel, or null for an empty slot.
/// </summary>
internal static unsafe MColorPickerPanel GetColorPickerPanel(ColorPickerHandle* handle)
{
  System.IntPtr nativeValue = new System.IntPtr(*(int*) handle);
  System.Runtime.InteropServices.GCHandle gcHandle = (System.Runtime.InteropServices.GCHandle) nativeValue;
  return (MColorPickerPanel) gcHandle.Target;
}

/// <summary>
/// Performs the same read as GetColorPickerPanel.
/// </summary>
internal static unsafe MColorPickerPanel GetColorPickerPanelFromHandle(ColorPickerHandle* handle)
{
  System.IntPtr nativeValue = new System.IntPtr(*(int*) handle);
  System.Runtime.InteropServices.GCHandle gcHandle = (System.Runtime.InteropServices.GCHandle) nativeValue;
  return (MColorPickerPanel) gcHandle.Target;
}

/// <summary>
/// Creates a frame reference slot targeting the given frame. Unlike WpfFrameHandle slots,
/// assignment on these slots disposes the previous frame.
/// </summary>
internal static unsafe MarshalSupport.NativeWpfFrameHandle* CreateWpfFrameReference(MarshalSupport.NativeWpfFrameHandle* handle, MWPFFrame _ptr)
{
  System.IntPtr nativeValue = (System.IntPtr) System.Runtime.InteropServices.GCHandle.Alloc(_ptr);
  *(int*) handle = nativeValue.ToInt32();
  return handle;
}

/// <summary>
/// Routes assignment through SetWpfFrameReference, so the previous frame is disposed, and returns
/// the slot for chaining.
/// </summary>
internal static unsafe MarshalSupport.NativeWpfFrameHandle* AssignWpfFrameReference(MarshalSupport.NativeWpfFrameHandle* handle, MWPFFrame _right)
{
  SetWpfFrameReference(handle, _right);
  return handle;
}

/// <summary>
/// Returns the referenced frame, or null.
/// </summary>
internal static unsafe MWPFFrame GetWpfFrameReference(MarshalSupport.NativeWpfFrameHandle* handle)
{
  System.IntPtr nativeValue = new System.IntPtr(*(int*) handle);
  System.Runtime.InteropServices.GCHandle gcHandle = (System.Runtime.InteropServices.GCHandle) nativeValue;
  return (MWPFFrame) gcHandle.Target;
}

/// <summary>
/// Performs the same read as GetWpfFrameReference.
/// </summary>
internal static unsafe MWPFFrame GetWpfFrameReferenceValue(MarshalSupport.NativeWpfFrameHandle* handle)
{
  System.IntPtr nativeValue = new System.IntPtr(*(int*) handle);
  System.Runtime.InteropServices.GCHandle gcHandle = (System.Runtime.InteropServices.GCHandle) nativeValue;
  return (MWPFFrame) gcHandle.Target;
}

/// <summary>
/// Replaces the frame behind the slot, disposing the old one first. For example, if the slot holds
/// frame A, passing A returns at once and leaves A alive. Passing B disposes A and stores B, and
/// passing null disposes A and leaves a live handle with a null target.
/// </summary>
internal static unsafe void SetWpfFrameReference(MarshalSupport.NativeWpfFrameHandle* handle, MWPFFrame _new_ptr)
{
  System.IntPtr nativeValue1 = new System.IntPtr(*(int*) handle);
  System.Runtime.InteropServices.GCHandle gcHandle1 = (System.Runtime.InteropServices.GCHandle) nativeValue1;
  // This compares object references. Without the early return, assigning the same frame would
  // dispose it and then store the disposed object.
  if (gcHandle1.Target == _new_ptr)
    return;
  // HasWpfFrameTarget decides whether there is a previous frame to dispose.
  if (HasWpfFrameTarget(handle))
  {
    System.IntPtr nativeValue2 = new System.IntPtr(*(int*) handle);
    System.Runtime.InteropServices.GCHandle gcHandle2 = (System.Runtime.InteropServices.GCHandle) nativeValue2;
    // If the old target is non-null, it must implement IDisposable. Otherwise the cast throws
    // InvalidCastException before the new frame is stored.
    IDisposable disposable = (IDisposable) gcHandle2.Target;
    // A null target casts to a null IDisposable, which is skipped.
    if (disposable != null)
      disposable.Dispose();
  }
  System.IntPtr nativeValue3 = new System.IntPtr(*(int*) handle);
  System.Runtime.InteropServices.GCHandle gcHandle3 = (System.Runtime.InteropServices.GCHandle) nativeValue3;
  // The handle is only retargeted, never reallocated, so the slot value seen by native code stays
  // the same across assignments.
  gcHandle3.Target = _new_ptr;
}

/// <summary>
/// Creates a mesh-paint window slot. As with frame reference slots, assignment here disposes the
/// replaced window.
/// </summary>
internal static unsafe MarshalSupport.MeshPaintWindowHandle* CreateMeshPaintWindowHandle(MarshalSupport.MeshPaintWindowHandle* handle, MMeshPaintWindow _ptr)
{
  System.IntPtr nativeValue = (System.IntPtr) System.Runtime.InteropServices.GCHandle.Alloc(_ptr);
  *(int*) handle = nativeValue.ToInt32();
  return handle;
}

/// <summary>
/// Routes assignment through SetMeshPaintWindow and returns the slot.
/// </summary>
internal static unsafe MarshalSupport.MeshPaintWindowHandle* AssignMeshPaintWindow(MarshalSupport.MeshPaintWindowHandle* handle, MMeshPaintWindow _right)
{
  SetMeshPaintWindow(handle, _right);
  return handle;
}

/// <summary>
/// Returns the mesh-paint window, or null.
/// </summary>
internal static unsafe MMeshPaintWindow GetMeshPaintWindow(MarshalSupport.MeshPaintWindowHandle* handle)
{
  System.IntPtr nativeValue = new System.IntPtr(*(int*) handle);
  System.Runtime.InteropServices.GCHandle gcHandle = (System.Runtime.InteropServices.GCHandle) nativeValue;
  return (MMeshPaintWindow) gcHandle.Target;
}

/// <summary>
/// Performs the same read as GetMeshPaintWindow.
/// </summary>
internal static unsafe MMeshPaintWindow GetMeshPaintWindowValue(MarshalSupport.MeshPaintWindowHandle* handle)
{
  System.IntPtr nativeValue = new System.IntPtr(*(int*) handle);
  System.Runtime.InteropServices.GCHandle gcHandle = (System.Runtime.InteropServices.GCHandle) nativeValue;
  return (MMeshPaintWindow) gcHandle.Target;
}

/// <summary>
/// Follows the same replace-and-dispose order as SetWpfFrameReference. It returns when the window
/// is unchanged, disposes the old window when HasMeshPaintTarget reports one, then retargets the
/// handle.
/// </summary>
internal static unsafe void SetMeshPaintWindow(MarshalSupport.MeshPaintWindowHandle* handle, MMeshPaintWindow _new_ptr)
{
  System.IntPtr nativeValue1 = new System.IntPtr(*(int*) handle);
  System.Runtime.InteropServices.GCHandle gcHandle1 = (System.Runtime.InteropServices.GCHandle) nativeValue1;
  // The early return keeps a reassignment of the current window from disposing the window being
  // kept.
  if (gcHandle1.Target == _new_ptr)
    return;
  if (HasMeshPaintTarget(handle))
  {
    System.IntPtr nativeValue2 = new System.IntPtr(*(int*) handle);
    System.Runtime.InteropServices.GCHandle gcHandle2 = (System.Runtime.InteropServices.GCHandle) nativeValue2;
    // A non-null previous window must implement IDisposable for this cast to succeed.
    IDisposable disposable = (IDisposable) gcHandle2.Target;
    if (disposable != null)
      disposable.Dispose();
  }
  System.IntPtr nativeValue3 = new System.IntPtr(*(int*) handle);
  System.Runtime.InteropServices.GCHandle gcHandle3 = (System.Runtime.InteropServices.GCHandle) nativeValue3;
  // Retargeting keeps the slot value stable for native code.
  gcHandle3.Target = _new_ptr;
}

/// <summary>
/// Start-page slots get an empty handle here and receive their control only through
/// SetStartPageControl.
/// </summary>
[System.Diagnostics.DebuggerStepThrough]
internal static unsafe HandleSlot* CreateEmptyStartPageHandle(HandleSlot* handle)
{
  System.IntPtr nativeValue = (System.IntPtr) System.Runtime.InteropServices.GCHandle.Alloc(null);
  *(int*) handle = nativeValue.ToInt32();
  return handle;
}

/// <summary>
/// Frees the start-page handle and zeroes the slot, after which reads of the slot throw.
/// </summary>
[System.Diagnostics.DebuggerStepThrough]
internal static unsafe void FreeStartPageHandle(HandleSlot* handle)
{
  System.IntPtr nativeValue = new System.IntPtr(*(int*) handle);
  System.Runtime.InteropServices.GCHandle gcHandle = (System.Runtime.InteropServices.GCHandle) nativeValue;
  gcHandle.Free();
  *(int*) handle = 0;
}

/// <summary>
/// Stores the start-page control in the existing handle, and the previous control is not disposed.
/// </summary>
[System.Diagnostics.DebuggerStepThrough]
internal static unsafe HandleSlot* SetStartPageControl(HandleSlot* handle, MStartPageControl value)
{
  System.IntPtr nativeValue = new System.IntPtr(*(int*) handle);
  System.Runtime.InteropServices.GCHandle gcHandle = (System.Runtime.InteropServices.GCHandle) nativeValue;
  gcHandle.Target = value;
  return handle;
}

/// <summary>
/// Returns the start-page control, or null.
/// </summary>
internal static unsafe MStartPageControl GetStartPageControl(HandleSlot* handle)
{
  System.IntPtr nativeValue = new System.IntPtr(*(int*) handle);
  System.Runtime.InteropServices.GCHandle gcHandle = (System.Runtime.InteropServices.GCHandle) nativeValue;
  return (MStartPageControl) gcHandle.Target;
}

/// <summary>
/// Performs the same read as GetStartPageControl.
/// </summary>
internal static unsafe MStartPageControl GetStartPageControlFromHandle(HandleSlot* handle)
{
  System.IntPtr nativeValue = new System.IntPtr(*(int*) handle);
  System.Runtime.InteropServices.GCHandle gcHandle = (System.Runtime.InteropServices.GCHandle) nativeValue;
  return (MStartPageControl) gcHandle.Target;
}

/// <summary>
/// Creates a lightmap resolution-ratio window slot, where assignment disposes the replaced window.
/// </summary>
internal static unsafe MarshalSupport.ManagedLightmapHandle* CreateLightmapResRatioHandle(MarshalSupport.ManagedLightmapHandle* handle, MLightmapResRatioWindow _ptr)
{
  System.IntPtr nativeValue = (System.IntPtr) System.Runtime.InteropServices.GCHandle.Alloc(_ptr);
  *(int*) handle = nativeValue.ToInt32();
  return handle;
}

/// <summary>
/// Routes assignment through SetLightmapResRatioWindow and returns the slot.
/// </summary>
internal static unsafe MarshalSupport.ManagedLightmapHandle* AssignLightmapResRatioWindow(MarshalSupport.ManagedLightmapHandle* handle, MLightmapResRatioWindow _right)
{
  SetLightmapResRatioWindow(handle, _right);
  return handle;
}

/// <summary>
/// Returns the window, or null.
/// </summary>
internal static unsafe MLightmapResRatioWindow GetLightmapResRatioWindow(MarshalSupport.ManagedLightmapHandle* handle)
{
  System.IntPtr nativeValue = new System.IntPtr(*(int*) handle);
  System.Runtime.InteropServices.GCHandle gcHandle = (System.Runtime.InteropServices.GCHandle) nativeValue;
  return (MLightmapResRatioWindow) gcHandle.Target;
}

/// <summary>
/// Performs the same read as GetLightmapResRatioWindow.
/// </summary>
internal static unsafe MLightmapResRatioWindow GetLightmapResRatioWindowValue(MarshalSupport.ManagedLightmapHandle* handle)
{
  System.IntPtr nativeValue = new System.IntPtr(*(int*) handle);
  System.Runtime.InteropServices.GCHandle gcHandle = (System.Runtime.InteropServices.GCHandle) nativeValue;
  return (MLightmapResRatioWindow) gcHandle.Target;
}

/// <summary>
/// Follows the same replace-and-dispose order as the frame and mesh-paint setters, with
/// HasLightmapTarget deciding whether an old window exists.
/// </summary>
internal static unsafe void SetLightmapResRatioWindow(MarshalSupport.ManagedLightmapHandle* handle, MLightmapResRatioWindow _new_ptr)
{
  System.IntPtr nativeValue1 = new System.IntPtr(*(int*) handle);
  System.Runtime.InteropServices.GCHandle gcHandle1 = (System.Runtime.InteropServices.GCHandle) nativeValue1;
  // Assigning the window already held leaves it untouched and undisposed.
  if (gcHandle1.Target == _new_ptr)
    return;
  if (HasLightmapTarget(handle))
  {
    System.IntPtr nativeValue2 = new System.IntPtr(*(int*) handle);
    System.Runtime.InteropServices.GCHandle gcHandle2 = (System.Runtime.InteropServices.GCHandle) nativeValue2;
    // The cast throws InvalidCastException if a non-null old target is not IDisposable, which
    // leaves the old target in place.
    IDisposable disposable = (IDisposable) gcHandle2.Target;
    if (disposable != null)
      disposable.Dispose();
  }
  // The new window, possibly null, becomes the target of the same handle.
  System.IntPtr nativeValue3 = new System.IntPtr(*(int*) handle);
  System.Runtime.InteropServices.GCHandle gcHandle3 = (System.Runtime.InteropServices.GCHandle) nativeValue3;
  gcHandle3.Target = _new_ptr;
}

/// <summary>
/// Director panel slots start with an empty handle, and the helper is attached later by
/// SetDirectorPanelHelper.
/// </summary>
[System.Diagnostics.DebuggerStepThrough]
internal static unsafe DirectorPanelHandle* CreateEmptyDirectorPanelHandle(DirectorPanelHandle* handle)
{
  System.IntPtr nativeValue = (System.IntPtr) System.Runtime.InteropServices.GCHandle.Alloc(null);
  *(int*) handle = nativeValue.ToInt32();
  return handle;
}

/// <summary>
/// Frees the director panel handle and zeroes the slot.
/// </summary>
[System.Diagnostics.DebuggerStepThrough]
internal static unsafe void FreeDirectorPanelHandle(DirectorPanelHandle* handle)
{
  System.IntPtr nativeValue = new System.IntPtr(*(int*) handle);
  System.Runtime.InteropServices.GCHandle gcHandle = (System.Runtime.InteropServices.GCHandle) nativeValue;
  gcHandle.Free();
  *(int*) handle = 0;
}

/// <summary>
/// Retargets the handle to the helper without disposing the previous one.
/// </summary>
[System.Diagnostics.DebuggerStepThrough]
internal static unsafe DirectorPanelHandle* SetDirectorPanelHelper(DirectorPanelHandle* handle, MatineeWindows.MDirectorPanelHelper value)
{
  System.IntPtr nativeValue = new System.IntPtr(*(int*) handle);
  System.Runtime.InteropServices.GCHandle gcHandle = (System.Runtime.InteropServices.GCHandle) nativeValue;
  gcHandle.Target = value;
  return handle;
}

/// <summary>
/// Returns the director panel helper, or null.
/// </summary>
internal static unsafe MatineeWindows.MDirectorPanelHelper GetDirectorPanelHelper(DirectorPanelHandle* handle)
{
  System.IntPtr nativeValue = new System.IntPtr(*(int*) handle);
  System.Runtime.InteropServices.GCHandle gcHandle = (System.Runtime.InteropServices.GCHandle) nativeValue;
  return (MatineeWindows.MDirectorPanelHelper) gcHandle.Target;
}

/// <summary>
/// Performs the same read as GetDirectorPanelHelper.
/// </summary>
internal static unsafe MatineeWindows.MDirectorPanelHelper GetDirectorPanelHelperFromHandle(DirectorPanelHandle* handle)
{
  System.IntPtr nativeValue = new System.IntPtr(*(int*) handle);
  System.Runtime.InteropServices.GCHandle gcHandle = (System.Runtime.InteropServices.GCHandle) nativeValue;
  return (MatineeWindows.MDirectorPanelHelper) gcHandle.Target;
}

/// <summary>
/// Record panel slots start with an empty handle, which SetRecordPanelHelper fills.
/// </summary>
[System.Diagnostics.DebuggerStepThrough]
internal static unsafe RecordPanelHandle* CreateEmptyRecordPanelHandle(RecordPanelHandle* handle)
{
  System.IntPtr nativeValue = (System.IntPtr) System.Runtime.InteropServices.GCHandle.Alloc(null);
  *(int*) handle = nativeValue.ToInt32();
  return handle;
}

/// <summary>
/// Frees the record panel handle and zeroes the slot.
/// </summary>
[System.Diagnostics.DebuggerStepThrough]
internal static unsafe void FreeRecordPanelHandle(RecordPanelHandle* handle)
{
  System.IntPtr nativeValue = new System.IntPtr(*(int*) handle);
  System.Runtime.InteropServices.GCHandle gcHandle = (System.Runtime.InteropServices.GCHandle) nativeValue;
  gcHandle.Free();
  *(int*) handle = 0;
}

/// <summary>
/// Retargets the handle to the helper, and the previous helper is not disposed.
/// </summary>
[System.Diagnostics.DebuggerStepThrough]
internal static unsafe RecordPanelHandle* SetRecordPanelHelper(RecordPanelHandle* handle, MatineeWindows.MRecordPanelHelper value)
{
  System.IntPtr nativeValue = new System.IntPtr(*(int*) handle);
  System.Runtime.InteropServices.GCHandle gcHandle = (System.Runtime.InteropServices.GCHandle) nativeValue;
  gcHandle.Target = value;
  return handle;
}

/// <summary>
/// Returns the record panel helper, or null.
/// </summary>
internal static unsafe MatineeWindows.MRecordPanelHelper GetRecordPanelHelper(RecordPanelHandle* handle)
{
  System.IntPtr nativeValue = new System.IntPtr(*(int*) handle);
  System.Runtime.InteropServices.GCHandle gcHandle = (System.Runtime.InteropServices.GCHandle) nativeValue;
  return (MatineeWindows.MRecordPanelHelper) gcHandle.Target;
}

/// <summary>
/// Performs the same read as GetRecordPanelHelper.
/// </summary>
internal static unsafe MatineeWindows.MRecordPanelHelper GetRecordPanelHelperFromHandle(RecordPanelHandle* handle)
{
  System.IntPtr nativeValue = new System.IntPtr(*(int*) handle);
  System.Runtime.InteropServices.GCHandle gcHandle = (System.Runtime.InteropServices.GCHandle) nativeValue;
  return (MatineeWindows.MRecordPanelHelper) gcHandle.Target;
}

/// <summary>
/// Creates an empty handle for a file-system notification slot.
/// </summary>
[System.Diagnostics.DebuggerStepThrough]
internal static unsafe FileSystemNotificationHandle* CreateEmptyFileSystemNotificationHandle(FileSystemNotificationHandle* handle)
{
  System.IntPtr nativeValue = (System.IntPtr) System.Runtime.InteropServices.GCHandle.Alloc(null);
  *(int*) handle = nativeValue.ToInt32();
  return handle;
}

/// <summary>
/// Constructs the slot around an existing wrapper, overwriting the slot without freeing what it
/// held.
/// </summary>
internal static unsafe FileSystemNotificationHandle* CreateFileSystemNotificationHandleFor(FileSystemNotificationHandle* handle, MFileSystemNotificationWrapper value)
{
  System.IntPtr nativeValue = (System.IntPtr) System.Runtime.InteropServices.GCHandle.Alloc(value);
  *(int*) handle = nativeValue.ToInt32();
  return handle;
}

/// <summary>
/// Frees the handle and zeroes the slot, and the wrapper object is not disposed here.
/// </summary>
[System.Diagnostics.DebuggerStepThrough]
internal static unsafe void FreeFileSystemNotificationHandle(FileSystemNotificationHandle* handle)
{
  System.IntPtr nativeValue = new System.IntPtr(*(int*) handle);
  System.Runtime.InteropServices.GCHandle gcHandle = (System.Runtime.InteropServices.GCHandle) nativeValue;
  gcHandle.Free();
  *(int*) handle = 0;
}

/// <summary>
/// Retargets the handle to the given wrapper in place.
/// </summary>
[System.Diagnostics.DebuggerStepThrough]
internal static unsafe FileSystemNotificationHandle* SetFileSystemNotificationWrapper(FileSystemNotificationHandle* handle, MFileSystemNotificationWrapper value)
{
  System.IntPtr nativeValue = new System.IntPtr(*(int*) handle);
  System.Runtime.InteropServices.GCHandle gcHandle = (System.Runtime.InteropServices.GCHandle) nativeValue;
  gcHandle.Target = value;
  return handle;
}

/// <summary>
/// Copies the source's wrapper into this slot's own handle, so both slots must still be freed
/// separately.
/// </summary>
internal static unsafe FileSystemNotificationHandle* CopyFileSystemNotificationWrapper(FileSystemNotificationHandle* handle, FileSystemNotificationHandle* source)
{
  System.IntPtr nativeValue1 = new System.IntPtr(*(int*) source);
  System.Runtime.InteropServices.GCHandle gcHandle1 = (System.Runtime.InteropServices.GCHandle) nativeValue1;
  MFileSystemNotificationWrapper systemNotificationWrapper = (MFileSystemNotificationWrapper) gcHandle1.Target;
  System.IntPtr nativeValue2 = new System.IntPtr(*(int*) handle);
  System.Runtime.InteropServices.GCHandle gcHandle2 = (System.Runtime.InteropServices.GCHandle) nativeValue2;
  gcHandle2.Target = systemNotificationWrapper;
  return handle;
}

/// <summary>
/// Returns the wrapper, or null for an empty slot.
/// </summary>
internal static unsafe MFileSystemNotificationWrapper GetFileSystemNotificationWrapper(FileSystemNotificationHandle* handle)
{
  System.IntPtr nativeValue = new System.IntPtr(*(int*) handle);
  System.Runtime.InteropServices.GCHandle gcHandle = (System.Runtime.InteropServices.GCHandle) nativeValue;
  return (MFileSystemNotificationWrapper) gcHandle.Target;
}

/// <summary>
/// Performs the same read as GetFileSystemNotificationWrapper.
/// </summary>
internal static unsafe MFileSystemNotificationWrapper GetFileSystemNotificationWrapperFromHandle(FileSystemNotificationHandle* handle)
{
  System.IntPtr nativeValue = new System.IntPtr(*(int*) handle);
  System.Runtime.InteropServices.GCHandle gcHandle = (System.Runtime.InteropServices.GCHandle) nativeValue;
  return (MFileSystemNotificationWrapper) gcHandle.Target;
}

/// <summary>
/// Creates an empty handle for a tree panel slot, to be filled by SetK2AITreePanel or
/// CopyK2AITreePanel.
/// </summary>
[System.Diagnostics.DebuggerStepThrough]
internal static unsafe K2AITreeHandle* CreateEmptyK2AITreeHandle(K2AITreeHandle* handle)
{
  System.IntPtr nativeValue = (System.IntPtr) System.Runtime.InteropServices.GCHandle.Alloc(null);
  *(int*) handle = nativeValue.ToInt32();
  return handle;
}

/// <summary>
/// Constructs the slot with its handle already targeting value.
/// </summary>
internal static unsafe K2AITreeHandle* CreateK2AITreeHandleFor(K2AITreeHandle* handle, MK2AITreePanel value)
{
  System.IntPtr nativeValue = (System.IntPtr) System.Runtime.InteropServices.GCHandle.Alloc(value);
  *(int*) handle = nativeValue.ToInt32();
  return handle;
}

/// <summary>
/// Frees the tree panel handle and zeroes the slot.
/// </summary>
[System.Diagnostics.DebuggerStepThrough]
internal static unsafe void FreeK2AITreeHandle(K2AITreeHandle* handle)
{
  System.IntPtr nativeValue = new System.IntPtr(*(int*) handle);
  System.Runtime.InteropServices.GCHandle gcHandle = (System.Runtime.InteropServices.GCHandle) nativeValue;
  gcHandle.Free();
  *(int*) handle = 0;
}

/// <summary>
/// Retargets the handle in place without disposing the previous panel.
/// </summary>
[System.Diagnostics.DebuggerStepThrough]
internal static unsafe K2AITreeHandle* SetK2AITreePanel(K2AITreeHandle* handle, MK2AITreePanel value)
{
  System.IntPtr nativeValue = new System.IntPtr(*(int*) handle);
  System.Runtime.InteropServices.GCHandle gcHandle = (System.Runtime.InteropServices.GCHandle) nativeValue;
  gcHandle.Target = value;
  return handle;
}

/// <summary>
/// Shares the source's panel through this slot's own handle, and the source is read before the
/// destination changes.
/// </summary>
internal static unsafe K2AITreeHandle* CopyK2AITreePanel(K2AITreeHandle* handle, K2AITreeHandle* source)
{
  System.IntPtr nativeValue1 = new System.IntPtr(*(int*) source);
  System.Runtime.InteropServices.GCHandle gcHandle1 = (System.Runtime.InteropServices.GCHandle) nativeValue1;
  MK2AITreePanel k2AiTreePanel = (MK2AITreePanel) gcHandle1.Target;
  System.IntPtr nativeValue2 = new System.IntPtr(*(int*) handle);
  System.Runtime.InteropServices.GCHandle gcHandle2 = (System.Runtime.InteropServices.GCHandle) nativeValue2;
  gcHandle2.Target = k2AiTreePanel;
  return handle;
}

/// <summary>
/// Returns the tree panel, or null.
/// </summary>
internal static unsafe MK2AITreePanel GetK2AITreePanel(K2AITreeHandle* handle)
{
  System.IntPtr nativeValue = new System.IntPtr(*(int*) handle);
  System.Runtime.InteropServices.GCHandle gcHandle = (System.Runtime.InteropServices.GCHandle) nativeValue;
  return (MK2AITreePanel) gcHandle.Target;
}

/// <summary>
/// Performs the same read as GetK2AITreePanel.
/// </summary>
internal static unsafe MK2AITreePanel GetK2AITreePanelFromHandle(K2AITreeHandle* handle)
{
  System.IntPtr nativeValue = new System.IntPtr(*(int*) handle);
  System.Runtime.InteropServices.GCHandle gcHandle = (System.Runtime.InteropServices.GCHandle) nativeValue;
  return (MK2AITreePanel) gcHandle.Target;
}

/// <summary>
/// Creates an empty handle for a tree utility panel slot.
/// </summary>
[System.Diagnostics.DebuggerStepThrough]
internal static unsafe K2AITreeUtilityHandle* CreateEmptyK2AITreeUtilityHandle(K2AITreeUtilityHandle* handle)
{
  System.IntPtr nativeValue = (System.IntPtr) System.Runtime.InteropServices.GCHandle.Alloc(null);
  *(int*) handle = nativeValue.ToInt32();
  return handle;
}

/// <summary>
/// Constructs the slot with its handle already targeting value.
/// </summary>
internal static unsafe K2AITreeUtilityHandle* CreateK2AITreeUtilityHandleFor(K2AITreeUtilityHandle* handle, MK2AITreeUtilityPanel value)
{
  System.IntPtr nativeValue = (System.IntPtr) System.Runtime.InteropServices.GCHandle.Alloc(value);
  *(int*) handle = nativeValue.ToInt32();
  return handle;
}

/// <summary>
/// Frees the tree utility handle and zeroes the slot.
/// </summary>
[System.Diagnostics.DebuggerStepThrough]
internal static unsafe void FreeK2AITreeUtilityHandle(K2AITreeUtilityHandle* handle)
{
  System.IntPtr nativeValue = new System.IntPtr(*(int*) handle);
  System.Runtime.InteropServices.GCHandle gcHandle = (System.Runtime.InteropServices.GCHandle) nativeValue;
  // Zeroing after Free means the slot never keeps the value of a released handle, which the
  // runtime could hand out again for another object.
  gcHandle.Free();
  *(int*) handle = 0;
}
}
