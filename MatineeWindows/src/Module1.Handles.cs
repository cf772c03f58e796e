internal partial class Module1
{
    /// <summary>
    /// Retargets the GCHandle already stored in the slot instead of allocating a new one. The slot
    /// keeps the same handle value, and anything reading the slot sees the new panel straight away.
    /// Passing null empties the target but leaves the handle allocated. The slot must hold a live
    /// handle, because converting a zero IntPtr to a GCHandle throws InvalidOperationException.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough()]
    internal static unsafe K2AITreeUtilityHandle* SetUtilityPanelTarget(K2AITreeUtilityHandle* _Lhs, MK2AITreeUtilityPanel? _val)
    {
        nint _Native;
        System.Runtime.InteropServices.GCHandle _Managed;
        // The handle value sits as an int in the first four bytes of the slot. Widening it to an
        // IntPtr and converting it gives a GCHandle view of the same handle-table entry, so
        // assigning Target below changes what the slot refers to.
        _Native = new System.IntPtr(*(int*)_Lhs);
        _Managed = ((System.Runtime.InteropServices.GCHandle)_Native);
        _Managed.Target = _val;
        return _Lhs;
    }
    /// <summary>
    /// Gives the left slot the right slot's panel. The object is read out of the right handle and
    /// stored into the left handle's existing entry. Afterwards both handles reference one panel
    /// but remain two separate handles, so freeing or retargeting one leaves the other as it was. A
    /// null right target makes the left target null too.
    /// </summary>
    internal static unsafe K2AITreeUtilityHandle* CopyUtilityPanelTarget(K2AITreeUtilityHandle* _Lhs, K2AITreeUtilityHandle* _Right)
    {
        MK2AITreeUtilityPanel? _right;
        nint _Native;
        System.Runtime.InteropServices.GCHandle _Managed;
        nint _Native1;
        System.Runtime.InteropServices.GCHandle _Managed1;
        _Native1 = new System.IntPtr(*(int*)_Right);
        _Managed1 = ((System.Runtime.InteropServices.GCHandle)_Native1);
        // The right target is read and cast before the left slot is touched. If the cast throws
        // because the right handle holds some other type, the left slot is left unchanged.
        _right = ((MK2AITreeUtilityPanel)_Managed1.Target);
        _Native = new System.IntPtr(*(int*)_Lhs);
        _Managed = ((System.Runtime.InteropServices.GCHandle)_Native);
        _Managed.Target = _right;
        return _Lhs;
    }
    /// <summary>
    /// Returns the object the slot's handle currently references. It returns null when the handle
    /// was allocated empty or retargeted to null. A target of another type makes the cast throw
    /// InvalidCastException rather than return null.
    /// </summary>
    internal static unsafe MK2AITreeUtilityPanel? GetUtilityPanel(K2AITreeUtilityHandle* _Operand)
    {
        nint _Native;
        System.Runtime.InteropServices.GCHandle _Managed;
        _Native = new System.IntPtr(*(int*)_Operand);
        _Managed = ((System.Runtime.InteropServices.GCHandle)_Native);
        return (MK2AITreeUtilityPanel)_Managed.Target;
    }
    /// <summary>
    /// Takes the same steps as GetUtilityPanel, so it returns the same result for the same slot.
    /// </summary>
    internal static unsafe MK2AITreeUtilityPanel? ReadUtilityPanel(K2AITreeUtilityHandle* _Operand)
    {
        nint _Native;
        System.Runtime.InteropServices.GCHandle _Managed;
        _Native = new System.IntPtr(*(int*)_Operand);
        _Managed = ((System.Runtime.InteropServices.GCHandle)_Native);
        return (MK2AITreeUtilityPanel)_Managed.Target;
    }
    /// <summary>
    /// Writes a new handle with no target into the slot. The slot can then be retargeted through
    /// SetGatherPanelTarget or CopyGatherPanelTarget without another allocation. Any handle already
    /// in the slot is overwritten without being freed, so this belongs on a fresh or freed slot.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough()]
    internal static unsafe NativeGatherPanelHandle* AllocGatherPanelHandle(NativeGatherPanelHandle* _Lhs)
    {
        nint _Native;
        _Native = ((nint)System.Runtime.InteropServices.GCHandle.Alloc(null!));
        *(int*)_Lhs = (int)_Native;
        return _Lhs;
    }
    /// <summary>
    /// Like the empty overload, but the handle starts out referencing _val. While the handle is
    /// allocated, it keeps that panel reachable by the garbage collector even if no managed field
    /// holds it.
    /// </summary>
    internal static unsafe NativeGatherPanelHandle* AllocGatherPanelHandle(NativeGatherPanelHandle* _Lhs, MK2AITreeGatherPanel? _val)
    {
        nint _Native;
        _Native = ((nint)System.Runtime.InteropServices.GCHandle.Alloc(_val));
        *(int*)_Lhs = (int)_Native;
        return _Lhs;
    }
    /// <summary>
    /// Releases the slot's handle, then zeroes the slot. After that, a Get, Set or Copy on the slot
    /// throws, because a zero IntPtr cannot be turned back into a GCHandle, and a second free fails
    /// the same way. To use the slot again, call AllocGatherPanelHandle first.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough()]
    internal static unsafe void FreeGatherPanelHandle(NativeGatherPanelHandle* _Lhs)
    {
        nint _Native;
        System.Runtime.InteropServices.GCHandle _Managed;
        _Native = new System.IntPtr(*(int*)_Lhs);
        _Managed = ((System.Runtime.InteropServices.GCHandle)_Native);
        // Free has to run before the slot is cleared, since the slot is the only place the handle
        // value is kept. After this the panel is no longer kept alive by this handle.
        _Managed.Free();
        *(int*)_Lhs = 0;
    }
    /// <summary>
    /// Retargets the handle already in the slot in place, with the same steps as
    /// SetUtilityPanelTarget but for gather panels. A null _val leaves an allocated handle with no
    /// target.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough()]
    internal static unsafe NativeGatherPanelHandle* SetGatherPanelTarget(NativeGatherPanelHandle* _Lhs, MK2AITreeGatherPanel? _val)
    {
        nint _Native;
        System.Runtime.InteropServices.GCHandle _Managed;
        _Native = new System.IntPtr(*(int*)_Lhs);
        _Managed = ((System.Runtime.InteropServices.GCHandle)_Native);
        _Managed.Target = _val;
        return _Lhs;
    }
    /// <summary>
    /// Makes the left slot's handle reference the right slot's gather panel. Both handles stay
    /// allocated and independent. Only the reference is shared, so GetGatherPanel on either slot
    /// then returns the same instance.
    /// </summary>
    internal static unsafe NativeGatherPanelHandle* CopyGatherPanelTarget(NativeGatherPanelHandle* _Lhs, NativeGatherPanelHandle* _Right)
    {
        MK2AITreeGatherPanel? _right;
        nint _Native;
        System.Runtime.InteropServices.GCHandle _Managed;
        nint _Native1;
        System.Runtime.InteropServices.GCHandle _Managed1;
        _Native1 = new System.IntPtr(*(int*)_Right);
        _Managed1 = ((System.Runtime.InteropServices.GCHandle)_Native1);
        _right = ((MK2AITreeGatherPanel)_Managed1.Target);
        _Native = new System.IntPtr(*(int*)_Lhs);
        _Managed = ((System.Runtime.InteropServices.GCHandle)_Native);
        _Managed.Target = _right;
        return _Lhs;
    }
    /// <summary>
    /// Returns the gather panel referenced by the slot's handle, or null for an empty target.
    /// ReadGatherPanel below takes the same steps.
    /// </summary>
    internal static unsafe MK2AITreeGatherPanel? GetGatherPanel(NativeGatherPanelHandle* _Operand)
    {
        nint _Native;
        System.Runtime.InteropServices.GCHandle _Managed;
        _Native = new System.IntPtr(*(int*)_Operand);
        _Managed = ((System.Runtime.InteropServices.GCHandle)_Native);
        return (MK2AITreeGatherPanel)_Managed.Target;
    }
    internal static unsafe MK2AITreeGatherPanel? ReadGatherPanel(NativeGatherPanelHandle* _Operand)
    {
        nint _Native;
        System.Runtime.InteropServices.GCHandle _Managed;
        _Native = new System.IntPtr(*(int*)_Operand);
        _Managed = ((System.Runtime.InteropServices.GCHandle)_Native);
        return (MK2AITreeGatherPanel)_Managed.Target;
    }
    /// <summary>
    /// Allocates an empty-target handle for a panel slot. Call it before SetPanelTarget or
    /// CopyPanelTarget, which both need a live handle in the slot.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough()]
    internal static unsafe NativePanelHandle* AllocPanelHandle(NativePanelHandle* _Lhs)
    {
        nint _Native;
        _Native = ((nint)System.Runtime.InteropServices.GCHandle.Alloc(null!));
        *(int*)_Lhs = (int)_Native;
        return _Lhs;
    }
    /// <summary>
    /// Allocates a handle that references _val from the start and writes its value over whatever
    /// the slot held before.
    /// </summary>
    internal static unsafe NativePanelHandle* AllocPanelHandle(NativePanelHandle* _Lhs, MK2Panel? _val)
    {
        nint _Native;
        _Native = ((nint)System.Runtime.InteropServices.GCHandle.Alloc(_val));
        *(int*)_Lhs = (int)_Native;
        return _Lhs;
    }
    /// <summary>
    /// Frees the panel slot's handle and zeroes the slot. A zeroed slot must be allocated again
    /// before any get, set or copy.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough()]
    internal static unsafe void FreePanelHandle(NativePanelHandle* _Lhs)
    {
        nint _Native;
        System.Runtime.InteropServices.GCHandle _Managed;
        _Native = new System.IntPtr(*(int*)_Lhs);
        _Managed = ((System.Runtime.InteropServices.GCHandle)_Native);
        _Managed.Free();
        *(int*)_Lhs = 0;
    }
    /// <summary>
    /// Changes the referenced panel in place; the slot's handle value stays the same.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough()]
    internal static unsafe NativePanelHandle* SetPanelTarget(NativePanelHandle* _Lhs, MK2Panel? _val)
    {
        nint _Native;
        System.Runtime.InteropServices.GCHandle _Managed;
        _Native = new System.IntPtr(*(int*)_Lhs);
        _Managed = ((System.Runtime.InteropServices.GCHandle)_Native);
        _Managed.Target = _val;
        return _Lhs;
    }
    /// <summary>
    /// Copies the reference, not the panel: after the call, GetPanel on either slot returns the
    /// same MK2Panel instance. The right target is cast before the left handle changes.
    /// </summary>
    internal static unsafe NativePanelHandle* CopyPanelTarget(NativePanelHandle* _Lhs, NativePanelHandle* _Right)
    {
        MK2Panel? _right;
        nint _Native;
        System.Runtime.InteropServices.GCHandle _Managed;
        nint _Native1;
        System.Runtime.InteropServices.GCHandle _Managed1;
        _Native1 = new System.IntPtr(*(int*)_Right);
        _Managed1 = ((System.Runtime.InteropServices.GCHandle)_Native1);
        _right = ((MK2Panel)_Managed1.Target);
        _Native = new System.IntPtr(*(int*)_Lhs);
        _Managed = ((System.Runtime.InteropServices.GCHandle)_Native);
        _Managed.Target = _right;
        return _Lhs;
    }
    /// <summary>
    /// Reads the panel back through the handle, returning null when nothing is referenced.
    /// ReadPanel below is identical.
    /// </summary>
    internal static unsafe MK2Panel? GetPanel(NativePanelHandle* _Operand)
    {
        nint _Native;
        System.Runtime.InteropServices.GCHandle _Managed;
        _Native = new System.IntPtr(*(int*)_Operand);
        _Managed = ((System.Runtime.InteropServices.GCHandle)_Native);
        return (MK2Panel)_Managed.Target;
    }
    internal static unsafe MK2Panel? ReadPanel(NativePanelHandle* _Operand)
    {
        nint _Native;
        System.Runtime.InteropServices.GCHandle _Managed;
        _Native = new System.IntPtr(*(int*)_Operand);
        _Managed = ((System.Runtime.InteropServices.GCHandle)_Native);
        return (MK2Panel)_Managed.Target;
    }
    /// <summary>
    /// Passing null for _ptr gives a handle with no target, which HasLightingToolsTarget reports as
    /// false. The slot's earlier contents are overwritten, not freed, so use this only on an empty
    /// slot.
    /// </summary>
    internal static unsafe MarshalSupport.NativeLightingToolsHandle* AllocLightingToolsHandle(MarshalSupport.NativeLightingToolsHandle* _Lhs, MLightingToolsWindow? _ptr)
    {
        nint _Native;
        _Native = ((nint)System.Runtime.InteropServices.GCHandle.Alloc(_ptr));
        *(int*)_Lhs = (int)_Native;
        return _Lhs;
    }
    /// <summary>
    /// Routes the assignment through ReplaceLightingToolsTarget, so the current window is disposed
    /// before a different one is stored. Example: a slot holding window A that is assigned window B
    /// disposes A, then references B. Assigning A to a slot that already holds A changes nothing.
    /// </summary>
    internal static unsafe MarshalSupport.NativeLightingToolsHandle* AssignLightingToolsHandle(MarshalSupport.NativeLightingToolsHandle* _Lhs, MLightingToolsWindow? _right)
    {
        ReplaceLightingToolsTarget(_Lhs, _right);
        return _Lhs;
    }
    /// <summary>
    /// Returns the lighting tools window the slot references, or null. ReadLightingToolsWindow
    /// below takes the same steps.
    /// </summary>
    internal static unsafe MLightingToolsWindow? GetLightingToolsWindow(MarshalSupport.NativeLightingToolsHandle* _Operand)
    {
        nint _Native;
        System.Runtime.InteropServices.GCHandle _Managed;
        _Native = new System.IntPtr(*(int*)_Operand);
        _Managed = ((System.Runtime.InteropServices.GCHandle)_Native);
        return (MLightingToolsWindow)_Managed.Target;
    }
    internal static unsafe MLightingToolsWindow? ReadLightingToolsWindow(MarshalSupport.NativeLightingToolsHandle* _Operand)
    {
        nint _Native;
        System.Runtime.InteropServices.GCHandle _Managed;
        _Native = new System.IntPtr(*(int*)_Operand);
        _Managed = ((System.Runtime.InteropServices.GCHandle)_Native);
        return (MLightingToolsWindow)_Managed.Target;
    }
    /// <summary>
    /// Replaces the slot's window and disposes the one it replaces. It first compares the current
    /// target with _new_ptr. If they are the same object, or both null, it returns without acting,
    /// so a window is not disposed while it stays in the slot. Otherwise a non-null current target
    /// is disposed, then _new_ptr is stored in the same handle. Passing null disposes the current
    /// window and leaves an allocated, empty handle.
    /// </summary>
    internal static unsafe void ReplaceLightingToolsTarget(MarshalSupport.NativeLightingToolsHandle* _Lhs, MLightingToolsWindow? _new_ptr)
    {
        System.Runtime.InteropServices.GCHandle _Managed;
        nint _Native;
        System.IDisposable? _auto_ptr;
        nint _Native1;
        System.Runtime.InteropServices.GCHandle _Managed1;
        nint _Native2;
        System.Runtime.InteropServices.GCHandle _Managed2;
        _Native2 = new System.IntPtr(*(int*)_Lhs);
        _Managed1 = ((System.Runtime.InteropServices.GCHandle)_Native2);
        // Both sides are typed as object here, so this compares references. Two distinct window
        // instances count as different even if they compare equal in some other sense.
        if (_Managed1.Target != _new_ptr)
        {
            // Skipped when the slot's target is null, which on this path means only _new_ptr is
            // non-null. There is nothing to dispose, and the new window is simply stored.
            if (HasLightingToolsTarget(_Lhs))
            {
                _Native1 = new System.IntPtr(*(int*)_Lhs);
                _Managed = ((System.Runtime.InteropServices.GCHandle)_Native1);
                // This is a cast, not an 'as' test. The null check below only covers a null
                // result, and a target that does not implement IDisposable makes the cast throw
                // before the new window is stored.
                _auto_ptr = ((System.IDisposable?)_Managed.Target);
                if (_auto_ptr != null)
                {
                    _auto_ptr.Dispose();
                }
            }
            // The slot is read once more and the same handle is retargeted. No new handle is
            // allocated, so the slot's value is unchanged.
            _Native = new System.IntPtr(*(int*)_Lhs);
            _Managed2 = ((System.Runtime.InteropServices.GCHandle)_Native);
            _Managed2.Target = _new_ptr;
        }
    }
    /// <summary>
    /// Allocates a handle referencing _ptr and writes it into the landscape slot, overwriting the
    /// slot's earlier value without freeing it.
    /// </summary>
    internal static unsafe MarshalSupport.ManagedLandscapeHandle* AllocLandscapeEditHandle(MarshalSupport.ManagedLandscapeHandle* _Lhs, MLandscapeEditWindow? _ptr)
    {
        nint _Native;
        _Native = ((nint)System.Runtime.InteropServices.GCHandle.Alloc(_ptr));
        *(int*)_Lhs = (int)_Native;
        return _Lhs;
    }
    /// <summary>
    /// Goes through ReplaceLandscapeEditTarget, so the landscape window held before is disposed
    /// when a different one is assigned, and nothing happens when the same one is assigned again.
    /// </summary>
    internal static unsafe MarshalSupport.ManagedLandscapeHandle* AssignLandscapeEditHandle(MarshalSupport.ManagedLandscapeHandle* _Lhs, MLandscapeEditWindow? _right)
    {
        ReplaceLandscapeEditTarget(_Lhs, _right);
        return _Lhs;
    }
    /// <summary>
    /// Returns the landscape edit window the slot references, or null. ReadLandscapeEditWindow
    /// takes the same steps.
    /// </summary>
    internal static unsafe MLandscapeEditWindow? GetLandscapeEditWindow(MarshalSupport.ManagedLandscapeHandle* _Operand)
    {
        nint _Native;
        System.Runtime.InteropServices.GCHandle _Managed;
        _Native = new System.IntPtr(*(int*)_Operand);
        _Managed = ((System.Runtime.InteropServices.GCHandle)_Native);
        return (MLandscapeEditWindow)_Managed.Target;
    }
    internal static unsafe MLandscapeEditWindow? ReadLandscapeEditWindow(MarshalSupport.ManagedLandscapeHandle* _Operand)
    {
        nint _Native;
        System.Runtime.InteropServices.GCHandle _Managed;
        _Native = new System.IntPtr(*(int*)_Operand);
        _Managed = ((System.Runtime.InteropServices.GCHandle)_Native);
        return (MLandscapeEditWindow)_Managed.Target;
    }
    /// <summary>
    /// Same replace-and-dispose steps as ReplaceLightingToolsTarget, for landscape edit windows.
    /// Nothing happens when _new_ptr is the current target. Otherwise a non-null current target is
    /// disposed and the handle is then retargeted to _new_ptr.
    /// </summary>
    internal static unsafe void ReplaceLandscapeEditTarget(MarshalSupport.ManagedLandscapeHandle* _Lhs, MLandscapeEditWindow? _new_ptr)
    {
        System.Runtime.InteropServices.GCHandle _Managed;
        nint _Native;
        System.IDisposable? _auto_ptr;
        nint _Native1;
        System.Runtime.InteropServices.GCHandle _Managed1;
        nint _Native2;
        System.Runtime.InteropServices.GCHandle _Managed2;
        _Native2 = new System.IntPtr(*(int*)_Lhs);
        _Managed1 = ((System.Runtime.InteropServices.GCHandle)_Native2);
        if (_Managed1.Target != _new_ptr)
        {
            // Disposal comes before the store, so between the two steps the slot still references
            // the disposed window. If Dispose throws, the slot keeps that window.
            if (HasLandscapeEditTarget(_Lhs))
            {
                _Native1 = new System.IntPtr(*(int*)_Lhs);
                _Managed = ((System.Runtime.InteropServices.GCHandle)_Native1);
                _auto_ptr = ((System.IDisposable?)_Managed.Target);
                if (_auto_ptr != null)
                {
                    _auto_ptr.Dispose();
                }
            }
            _Native = new System.IntPtr(*(int*)_Lhs);
            _Managed2 = ((System.Runtime.InteropServices.GCHandle)_Native);
            _Managed2.Target = _new_ptr;
        }
    }
    /// <summary>
    /// Allocates an empty-target handle for a welcome screen slot, so SetWelcomeScreenTarget and
    /// CopyWelcomeScreenTarget have a live handle to retarget.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough()]
    internal static unsafe NativeWelcomeScreenHandle* AllocWelcomeScreenHandle(NativeWelcomeScreenHandle* _Lhs)
    {
        nint _Native;
        _Native = ((nint)System.Runtime.InteropServices.GCHandle.Alloc(null!));
        *(int*)_Lhs = (int)_Native;
        return _Lhs;
    }
    /// <summary>
    /// Allocates a handle that references _val. The slot's earlier value is overwritten, not freed.
    /// </summary>
    internal static unsafe NativeWelcomeScreenHandle* AllocWelcomeScreenHandle(NativeWelcomeScreenHandle* _Lhs, MWelcomeScreenPanel? _val)
    {
        nint _Native;
        _Native = ((nint)System.Runtime.InteropServices.GCHandle.Alloc(_val));
        *(int*)_Lhs = (int)_Native;
        return _Lhs;
    }
    /// <summary>
    /// Frees the handle and zeroes the slot. A zeroed slot throws on any get, set, copy or second
    /// free until it is allocated again.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough()]
    internal static unsafe void FreeWelcomeScreenHandle(NativeWelcomeScreenHandle* _Lhs)
    {
        nint _Native;
        System.Runtime.InteropServices.GCHandle _Managed;
        _Native = new System.IntPtr(*(int*)_Lhs);
        _Managed = ((System.Runtime.InteropServices.GCHandle)_Native);
        _Managed.Free();
        *(int*)_Lhs = 0;
    }
    /// <summary>
    /// Retargets the existing welcome screen handle in place. Null empties the target without
    /// freeing the handle.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough()]
    internal static unsafe NativeWelcomeScreenHandle* SetWelcomeScreenTarget(NativeWelcomeScreenHandle* _Lhs, MWelcomeScreenPanel? _val)
    {
        nint _Native;
        System.Runtime.InteropServices.GCHandle _Managed;
        _Native = new System.IntPtr(*(int*)_Lhs);
        _Managed = ((System.Runtime.InteropServices.GCHandle)_Native);
        _Managed.Target = _val;
        return _Lhs;
    }
    /// <summary>
    /// The right slot's welcome screen panel becomes the left slot's target as well. The two
    /// handles remain separate, and the right slot is not modified.
    /// </summary>
    internal static unsafe NativeWelcomeScreenHandle* CopyWelcomeScreenTarget(NativeWelcomeScreenHandle* _Lhs, NativeWelcomeScreenHandle* _Right)
    {
        MWelcomeScreenPanel? _right;
        nint _Native;
        System.Runtime.InteropServices.GCHandle _Managed;
        nint _Native1;
        System.Runtime.InteropServices.GCHandle _Managed1;
        _Native1 = new System.IntPtr(*(int*)_Right);
        _Managed1 = ((System.Runtime.InteropServices.GCHandle)_Native1);
        _right = ((MWelcomeScreenPanel)_Managed1.Target);
        _Native = new System.IntPtr(*(int*)_Lhs);
        _Managed = ((System.Runtime.InteropServices.GCHandle)_Native);
        _Managed.Target = _right;
        return _Lhs;
    }
    /// <summary>
    /// Returns the welcome screen panel the slot references, or null when the handle has no target.
    /// </summary>
    internal static unsafe MWelcomeScreenPanel? GetWelcomeScreenPanel(NativeWelcomeScreenHandle* _Operand)
    {
        nint _Native;
        System.Runtime.InteropServices.GCHandle _Managed;
        _Native = new System.IntPtr(*(int*)_Operand);
        _Managed = ((System.Runtime.InteropServices.GCHandle)_Native);
        return (MWelcomeScreenPanel)_Managed.Target;
    }
    /// <summary>
    /// Tears down the resource by passing the same address, viewed as cpi.cpj, to DestroyCpj. No
    /// memory is freed here.
    /// </summary>
    internal static unsafe void Destruct(NativeResourceSa* _Lhs)
    {
        DestroyCpj(((cpi.cpj*)_Lhs));
    }
    /// <summary>
    /// Tears down a ResourceTypeList in place with DestroyResourceTypeList. When bit 0 of __flags is set, the storage
    /// is freed as well. With the bit clear, only the contents are released and the memory stays
    /// with whoever holds it. Other flag bits are ignored.
    /// </summary>
    internal static unsafe void* DestructAndFree(ResourceTypeList* _Pval, uint __flags)
    {
        // The address is kept so it can be deleted and returned after the teardown. The caller
        // gets the same address back whether or not it was freed, so it must not be dereferenced
        // when bit 0 was set.
        ResourceTypeList* _Pval_ = _Pval;
        DestroyResourceTypeList(_Pval);
        // Example: __flags 3 deletes the storage after the teardown; __flags 2 runs only the
        // teardown.
        if (((__flags & 1) != 0))
            delete(((void*)_Pval_));
        return ((void*)_Pval_);
    }
    /// <summary>
    /// Same steps as the ResourceTypeList overload, with DestroyClassSet releasing the contents.
    /// The teardown runs first, so delete only ever receives an object whose contents are already
    /// released.
    /// </summary>
    internal static unsafe void* DestructAndFree(ClassSet* _Pval, uint __flags)
    {
        ClassSet* _Pval_ = _Pval;
        DestroyClassSet(_Pval);
        if (((__flags & 1) != 0))
            delete(((void*)_Pval_));
        return ((void*)_Pval_);
    }
    internal static unsafe void* DestructAndFree(BrowsableTypeToClassMap* _Pval, uint __flags)
    {
        BrowsableTypeToClassMap* _Pval_ = _Pval;
        // BrowsableTypeToClassMap is torn down as NativeMapData. So are NativeResourceCpa, NativeResourceChp
        // and Destruct(BrowsableTypeToClassMap*), so each of these types must begin with the NativeMapData
        // layout.
        DestroyNativeMapData(((NativeMapData*)_Pval));
        // Example: __flags 1 deletes the map's storage after DestroyNativeMapData; __flags 0
        // leaves the storage with its holder.
        if (((__flags & 1) != 0))
            delete(((void*)_Pval_));
        return ((void*)_Pval_);
    }
    /// <summary>
    /// Destroys the contents through the set-data teardown and deletes the storage only when bit 0
    /// of __flags is set. The same address is returned either way.
    /// </summary>
    internal static unsafe void* DestructAndFree(ClassToBrowsableTypeMap* _Pval, uint __flags)
    {
        ClassToBrowsableTypeMap* _Pval_ = _Pval;
        // ClassToBrowsableTypeMap is torn down as NativeSetData. So are NativeResourceCoz and
        // NativeResourceChm, so each must begin with the NativeSetData layout.
        DestroyNativeSetData(((NativeSetData*)_Pval));
        if (((__flags & 1) != 0))
            delete(((void*)_Pval_));
        return ((void*)_Pval_);
    }
    /// <summary>
    /// ObjectList teardown goes through DestroyObjectList, and the storage is deleted only under
    /// bit 0 of __flags.
    /// </summary>
    internal static unsafe void* DestructAndFree(ObjectList* _Pval, uint __flags)
    {
        ObjectList* _Pval_ = _Pval;
        DestroyObjectList(_Pval);
        if (((__flags & 1) != 0))
            delete(((void*)_Pval_));
        return ((void*)_Pval_);
    }
    /// <summary>
    /// The AssetNameList contents are released by DestroyAssetNameList; the storage is deleted only
    /// when bit 0 of __flags is set.
    /// </summary>
    internal static unsafe void* DestructAndFree(AssetNameList* _Pval, uint __flags)
    {
        AssetNameList* _Pval_ = _Pval;
        DestroyAssetNameList(_Pval);
        if (((__flags & 1) != 0))
            delete(((void*)_Pval_));
        return ((void*)_Pval_);
    }
    /// <summary>
    /// DestroyPackageList runs first, then delete when bit 0 of __flags is set. The original
    /// address is returned in both cases.
    /// </summary>
    internal static unsafe void* DestructAndFree(PackageList* _Pval, uint __flags)
    {
        PackageList* _Pval_ = _Pval;
        DestroyPackageList(_Pval);
        if (((__flags & 1) != 0))
            delete(((void*)_Pval_));
        return ((void*)_Pval_);
    }
    /// <summary>
    /// Tears down only the contents, treating the object as NativeSetData. The memory stays with
    /// whoever holds it.
    /// </summary>
    internal static unsafe void Destruct(NativeResourceCoz* _Pval)
    {
        DestroyNativeSetData(((NativeSetData*)_Pval));
    }
    /// <summary>
    /// Tears down only the contents, treating the object as NativeMapData, without freeing the
    /// storage.
    /// </summary>
    internal static unsafe void Destruct(NativeResourceCpa* _Pval)
    {
        DestroyNativeMapData(((NativeMapData*)_Pval));
    }
    /// <summary>
    /// Runs DeleteNativeHandleStruct on the object, then deletes its storage only when bit 0 of
    /// __flags is set.
    /// </summary>
    internal static unsafe void* DestructAndFree(NativeHandleStruct* _Pval, uint __flags)
    {
        NativeHandleStruct* _Pval_ = _Pval;
        DeleteNativeHandleStruct(_Pval);
        if (((__flags & 1) != 0))
            delete(((void*)_Pval_));
        return ((void*)_Pval_);
    }
    /// <summary>
    /// Same as the NativeHandleStruct overload, with DeleteNativeTargetStruct doing the teardown.
    /// </summary>
    internal static unsafe void* DestructAndFree(NativeTargetStruct* _Pval, uint __flags)
    {
        NativeTargetStruct* _Pval_ = _Pval;
        DeleteNativeTargetStruct(_Pval);
        if (((__flags & 1) != 0))
            delete(((void*)_Pval_));
        return ((void*)_Pval_);
    }
    /// <summary>
    /// DestroyDefaultParameterValue releases the contents; delete follows only when bit 0 of
    /// __flags is set.
    /// </summary>
    internal static unsafe void* DestructAndFree(FDefaultParameterValue* _Pval, uint __flags)
    {
        FDefaultParameterValue* _Pval_ = _Pval;
        DestroyDefaultParameterValue(_Pval);
        if (((__flags & 1) != 0))
            delete(((void*)_Pval_));
        return ((void*)_Pval_);
    }
    /// <summary>
    /// Contents only, treated as NativeMapData. The storage is not freed, unlike DestructAndFree
    /// with bit 0 set.
    /// </summary>
    internal static unsafe void Destruct(BrowsableTypeToClassMap* _Pval)
    {
        DestroyNativeMapData(((NativeMapData*)_Pval));
    }
    /// <summary>
    /// Contents only, treated as NativeSetData; no memory is freed.
    /// </summary>
    internal static unsafe void Destruct(ClassToBrowsableTypeMap* _Pval)
    {
        DestroyNativeSetData(((NativeSetData*)_Pval));
    }
    /// <summary>
    /// Contents only, treated as NativeSetData, following the layout rule noted at the
    /// ClassToBrowsableTypeMap overload.
    /// </summary>
    internal static unsafe void Destruct(NativeResourceChm* _Pval)
    {
        DestroyNativeSetData(((NativeSetData*)_Pval));
    }
    /// <summary>
    /// Contents only, treated as NativeMapData.
    /// </summary>
    internal static unsafe void Destruct(NativeResourceChp* _Pval)
    {
        DestroyNativeMapData(((NativeMapData*)_Pval));
    }
    /// <summary>
    /// Copies _Right's contents into _Lhs through CopyTokenChainData. It returns _Lhs so assignments can chain.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName()]
    internal static unsafe FTokenChain* AssignTokenChain(FTokenChain* _Lhs, FTokenChain* _Right)
    {
        // Both pointers are passed as TokenChainData, so FTokenChain must begin with that layout
        // for the copy to touch the right fields.
        CopyTokenChainData(((TokenChainData*)_Lhs), ((TokenChainData*)_Right));
        return _Lhs;
    }
    /// <summary>
    /// The store itself is done by ResetStringIntDictionary. The left slot is returned so assignments can chain.
    /// </summary>
    internal static unsafe MarshalSupport.NativeDictionaryHandle* AssignDictionaryHandle(MarshalSupport.NativeDictionaryHandle* _Lhs, System.Collections.Generic.Dictionary<string, int>? _right)
    {
        ResetStringIntDictionary(_Lhs, _right);
        return _Lhs;
    }
    /// <summary>
    /// Reports whether the dictionary handle references a dictionary. An empty dictionary still
    /// counts, since only the reference is tested. The U1 attribute marshals the result as a single
    /// byte.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool HasDictionaryTarget(MarshalSupport.NativeDictionaryHandle* _Operand)
    {
        nint _Native;
        System.Runtime.InteropServices.GCHandle _Managed;
        _Native = new System.IntPtr(*(int*)_Operand);
        _Managed = ((System.Runtime.InteropServices.GCHandle)_Native);
        return _Managed.Target != null;
    }
    /// <summary>
    /// Allocates a handle referencing _val and writes it into the slot. The slot's earlier value is
    /// overwritten without being freed.
    /// </summary>
    internal static unsafe NativeDictionarySlot* AllocDictionaryHandle(NativeDictionarySlot* _Lhs, System.Collections.Generic.Dictionary<string, int>? _val)
    {
        nint _Native;
        _Native = ((nint)System.Runtime.InteropServices.GCHandle.Alloc(_val));
        *(int*)_Lhs = (int)_Native;
        return _Lhs;
    }
    /// <summary>
    /// Frees the dictionary handle and zeroes the slot. A zeroed slot must not reach GetDictionary,
    /// since a zero IntPtr cannot be converted to a GCHandle.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough()]
    internal static unsafe void FreeDictionaryHandle(NativeDictionarySlot* _Lhs)
    {
        nint _Native;
        System.Runtime.InteropServices.GCHandle _Managed;
        _Native = new System.IntPtr(*(int*)_Lhs);
        _Managed = ((System.Runtime.InteropServices.GCHandle)_Native);
        _Managed.Free();
        *(int*)_Lhs = 0;
    }
    /// <summary>
    /// Returns the referenced dictionary itself, not a copy, so changes made through it are seen by
    /// every holder of that dictionary. Returns null for an empty target.
    /// </summary>
    internal static unsafe System.Collections.Generic.Dictionary<string, int>? GetDictionary(NativeDictionarySlot* _Operand)
    {
        nint _Native;
        System.Runtime.InteropServices.GCHandle _Managed;
        _Native = new System.IntPtr(*(int*)_Operand);
        _Managed = ((System.Runtime.InteropServices.GCHandle)_Native);
        return (System.Collections.Generic.Dictionary<string, int>)_Managed.Target;
    }
    /// <summary>
    /// The store is done by ResetGameAssetJournalClient, and the slot is returned for chaining.
    /// </summary>
    internal static unsafe MarshalSupport.GameAssetJournalClientHandle* AssignJournalClientHandle(MarshalSupport.GameAssetJournalClientHandle* _Lhs, MGameAssetJournalClient? _right)
    {
        ResetGameAssetJournalClient(_Lhs, _right);
        return _Lhs;
    }
    /// <summary>
    /// True when the journal client handle references an object. The result is marshaled as a
    /// one-byte bool.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool HasJournalClientTarget(MarshalSupport.GameAssetJournalClientHandle* _Operand)
    {
        nint _Native;
        System.Runtime.InteropServices.GCHandle _Managed;
        _Native = new System.IntPtr(*(int*)_Operand);
        _Managed = ((System.Runtime.InteropServices.GCHandle)_Native);
        return _Managed.Target != null;
    }
    /// <summary>
    /// Allocates a handle referencing the journal client and writes it into the slot, overwriting
    /// any earlier value without freeing it.
    /// </summary>
    internal static unsafe NativeJournalClientSlot* AllocJournalClientHandle(NativeJournalClientSlot* _Lhs, MGameAssetJournalClient? _val)
    {
        nint _Native;
        _Native = ((nint)System.Runtime.InteropServices.GCHandle.Alloc(_val));
        *(int*)_Lhs = (int)_Native;
        return _Lhs;
    }
    /// <summary>
    /// Frees the journal client handle, then zeroes the slot so it reads as empty. Allocate again
    /// before any further get.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough()]
    internal static unsafe void FreeJournalClientHandle(NativeJournalClientSlot* _Lhs)
    {
        nint _Native;
        System.Runtime.InteropServices.GCHandle _Managed;
        _Native = new System.IntPtr(*(int*)_Lhs);
        _Managed = ((System.Runtime.InteropServices.GCHandle)_Native);
        _Managed.Free();
        *(int*)_Lhs = 0;
    }
    /// <summary>
    /// Returns the journal client referenced by the slot, or null. A target of another type makes
    /// the cast throw.
    /// </summary>
    internal static unsafe MGameAssetJournalClient? GetJournalClient(NativeJournalClientSlot* _Operand)
    {
        nint _Native;
        System.Runtime.InteropServices.GCHandle _Managed;
        _Native = new System.IntPtr(*(int*)_Operand);
        _Managed = ((System.Runtime.InteropServices.GCHandle)_Native);
        return (MGameAssetJournalClient)_Managed.Target;
    }
    /// <summary>
    /// The store is done by ResetGameAssetJournalFile, and the slot is returned for chaining.
    /// </summary>
    internal static unsafe MarshalSupport.GameAssetJournalFileHandle* AssignJournalFileHandle(MarshalSupport.GameAssetJournalFileHandle* _Lhs, MGameAssetJournalFile? _right)
    {
        ResetGameAssetJournalFile(_Lhs, _right);
        return _Lhs;
    }
    /// <summary>
    /// True when the journal file handle references an object; marshaled as a single byte.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool HasJournalFileTarget(MarshalSupport.GameAssetJournalFileHandle* _Operand)
    {
        nint _Native;
        System.Runtime.InteropServices.GCHandle _Managed;
        _Native = new System.IntPtr(*(int*)_Operand);
        _Managed = ((System.Runtime.InteropServices.GCHandle)_Native);
        return _Managed.Target != null;
    }
    /// <summary>
    /// Allocates a handle referencing the journal file and stores its value in the slot; the old
    /// value is not freed.
    /// </summary>
    internal static unsafe NativeJournalFileSlot* AllocJournalFileHandle(NativeJournalFileSlot* _Lhs, MGameAssetJournalFile? _val)
    {
        nint _Native;
        _Native = ((nint)System.Runtime.InteropServices.GCHandle.Alloc(_val));
        *(int*)_Lhs = (int)_Native;
        return _Lhs;
    }
    /// <summary>
    /// Frees the journal file handle and zeroes the slot. A later get on the zeroed slot throws.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough()]
    internal static unsafe void FreeJournalFileHandle(NativeJournalFileSlot* _Lhs)
    {
        nint _Native;
        System.Runtime.InteropServices.GCHandle _Managed;
        _Native = new System.IntPtr(*(int*)_Lhs);
        _Managed = ((System.Runtime.InteropServices.GCHandle)_Native);
        _Managed.Free();
        *(int*)_Lhs = 0;
    }
    /// <summary>
    /// Returns the journal file referenced by the slot, or null when its target is empty.
    /// </summary>
    internal static unsafe MGameAssetJournalFile? GetJournalFile(NativeJournalFileSlot* _Operand)
    {
        nint _Native;
        System.Runtime.InteropServices.GCHandle _Managed;
        _Native = new System.IntPtr(*(int*)_Operand);
        _Managed = ((System.Runtime.InteropServices.GCHandle)_Native);
        return (MGameAssetJournalFile)_Managed.Target;
    }
    /// <summary>
    /// Delegates the store to SetWpfFrameReference and returns the slot so assignments can chain.
    /// </summary>
    internal static unsafe MarshalSupport.NativeWpfFrameHandle* AssignWpfFrameHandle(MarshalSupport.NativeWpfFrameHandle* _Lhs, MWPFFrame? _right)
    {
        SetWpfFrameReference(_Lhs, _right);
        return _Lhs;
    }
    /// <summary>
    /// True when the WPF frame handle references an object. Only null is tested, and the result
    /// goes out as a one-byte bool.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool HasWpfFrameTarget(MarshalSupport.NativeWpfFrameHandle* _Operand)
    {
        nint _Native;
        System.Runtime.InteropServices.GCHandle _Managed;
        _Native = new System.IntPtr(*(int*)_Operand);
        _Managed = ((System.Runtime.InteropServices.GCHandle)_Native);
        return _Managed.Target != null;
    }
    /// <summary>
    /// Delegates the store to SetMeshPaintWindow and returns the slot for chaining.
    /// </summary>
    internal static unsafe MarshalSupport.MeshPaintWindowHandle* AssignMeshPaintHandle(MarshalSupport.MeshPaintWindowHandle* _Lhs, MMeshPaintWindow? _right)
    {
        SetMeshPaintWindow(_Lhs, _right);
        return _Lhs;
    }
    /// <summary>
    /// True when the mesh paint handle references a window; marshaled as a single byte.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool HasMeshPaintTarget(MarshalSupport.MeshPaintWindowHandle* _Operand)
    {
        nint _Native;
        System.Runtime.InteropServices.GCHandle _Managed;
        _Native = new System.IntPtr(*(int*)_Operand);
        _Managed = ((System.Runtime.InteropServices.GCHandle)_Native);
        return _Managed.Target != null;
    }
    /// <summary>
    /// Allocates a handle referencing the mesh paint window and writes it into the slot,
    /// overwriting any earlier value without freeing it.
    /// </summary>
    internal static unsafe NativeMeshPaintSlot* AllocMeshPaintHandle(NativeMeshPaintSlot* _Lhs, MMeshPaintWindow? _val)
    {
        nint _Native;
        _Native = ((nint)System.Runtime.InteropServices.GCHandle.Alloc(_val));
        *(int*)_Lhs = (int)_Native;
        return _Lhs;
    }
    /// <summary>
    /// Frees the mesh paint handle and zeroes the slot. Allocate again before any set or get.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough()]
    internal static unsafe void FreeMeshPaintHandle(NativeMeshPaintSlot* _Lhs)
    {
        nint _Native;
        System.Runtime.InteropServices.GCHandle _Managed;
        _Native = new System.IntPtr(*(int*)_Lhs);
        _Managed = ((System.Runtime.InteropServices.GCHandle)_Native);
        _Managed.Free();
        *(int*)_Lhs = 0;
    }
    /// <summary>
    /// Plain retarget: the window it replaces is left as is, with no disposal. A null _val empties
    /// the target but keeps the handle.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough()]
    internal static unsafe NativeMeshPaintSlot* SetMeshPaintTarget(NativeMeshPaintSlot* _Lhs, MMeshPaintWindow? _val)
    {
        nint _Native;
        System.Runtime.InteropServices.GCHandle _Managed;
        _Native = new System.IntPtr(*(int*)_Lhs);
        _Managed = ((System.Runtime.InteropServices.GCHandle)_Native);
        _Managed.Target = _val;
        return _Lhs;
    }
    /// <summary>
    /// Returns the mesh paint window the slot references, or null.
    /// </summary>
    internal static unsafe MMeshPaintWindow? GetMeshPaintWindow(NativeMeshPaintSlot* _Operand)
    {
        nint _Native;
        System.Runtime.InteropServices.GCHandle _Managed;
        _Native = new System.IntPtr(*(int*)_Operand);
        _Managed = ((System.Runtime.InteropServices.GCHandle)_Native);
        return (MMeshPaintWindow)_Managed.Target;
    }
    /// <summary>
    /// Delegates the store to SetLightmapResRatioWindow and returns the slot for chaining.
    /// </summary>
    internal static unsafe MarshalSupport.ManagedLightmapHandle* AssignLightmapHandle(MarshalSupport.ManagedLightmapHandle* _Lhs, MLightmapResRatioWindow? _right)
    {
        SetLightmapResRatioWindow(_Lhs, _right);
        return _Lhs;
    }
    /// <summary>
    /// True when the lightmap handle references a window; marshaled as one byte.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool HasLightmapTarget(MarshalSupport.ManagedLightmapHandle* _Operand)
    {
        nint _Native;
        System.Runtime.InteropServices.GCHandle _Managed;
        _Native = new System.IntPtr(*(int*)_Operand);
        _Managed = ((System.Runtime.InteropServices.GCHandle)_Native);
        return _Managed.Target != null;
    }
    /// <summary>
    /// Allocates a handle referencing the lightmap window and writes it into the slot, overwriting
    /// the earlier value without freeing it.
    /// </summary>
    internal static unsafe NativeLightmapSlot* AllocLightmapHandle(NativeLightmapSlot* _Lhs, MLightmapResRatioWindow? _val)
    {
        nint _Native;
        _Native = ((nint)System.Runtime.InteropServices.GCHandle.Alloc(_val));
        *(int*)_Lhs = (int)_Native;
        return _Lhs;
    }
    /// <summary>
    /// Frees the lightmap handle and zeroes the slot, which then throws on any get or set until
    /// allocated again.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough()]
    internal static unsafe void FreeLightmapHandle(NativeLightmapSlot* _Lhs)
    {
        nint _Native;
        System.Runtime.InteropServices.GCHandle _Managed;
        _Native = new System.IntPtr(*(int*)_Lhs);
        _Managed = ((System.Runtime.InteropServices.GCHandle)_Native);
        _Managed.Free();
        *(int*)_Lhs = 0;
    }
    /// <summary>
    /// Retargets the lightmap handle in place; the replaced window is not disposed here.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough()]
    internal static unsafe NativeLightmapSlot* SetLightmapTarget(NativeLightmapSlot* _Lhs, MLightmapResRatioWindow? _val)
    {
        nint _Native;
        System.Runtime.InteropServices.GCHandle _Managed;
        _Native = new System.IntPtr(*(int*)_Lhs);
        _Managed = ((System.Runtime.InteropServices.GCHandle)_Native);
        _Managed.Target = _val;
        return _Lhs;
    }
    /// <summary>
    /// Returns the lightmap window the slot references, or null.
    /// </summary>
    internal static unsafe MLightmapResRatioWindow? GetLightmapWindow(NativeLightmapSlot* _Operand)
    {
        nint _Native;
        System.Runtime.InteropServices.GCHandle _Managed;
        _Native = new System.IntPtr(*(int*)_Operand);
        _Managed = ((System.Runtime.InteropServices.GCHandle)_Native);
        return (MLightmapResRatioWindow)_Managed.Target;
    }
    /// <summary>
    /// Takes the same steps as AssignLightingToolsHandle: ReplaceLightingToolsTarget disposes a
    /// different current window before storing _right.
    /// </summary>
    internal static unsafe MarshalSupport.NativeLightingToolsHandle* ReassignLightingToolsHandle(MarshalSupport.NativeLightingToolsHandle* _Lhs, MLightingToolsWindow? _right)
    {
        ReplaceLightingToolsTarget(_Lhs, _right);
        return _Lhs;
    }
    /// <summary>
    /// ReplaceLightingToolsTarget uses this to decide whether there is a window to dispose. Only a
    /// non-null target counts.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool HasLightingToolsTarget(MarshalSupport.NativeLightingToolsHandle* _Operand)
    {
        nint _Native;
        System.Runtime.InteropServices.GCHandle _Managed;
        _Native = new System.IntPtr(*(int*)_Operand);
        _Managed = ((System.Runtime.InteropServices.GCHandle)_Native);
        return _Managed.Target != null;
    }
    /// <summary>
    /// This overload takes the NativeLightingToolsSlot type rather than the MarshalSupport handle.
    /// It allocates a handle referencing _val and overwrites the slot without freeing its old
    /// value.
    /// </summary>
    internal static unsafe NativeLightingToolsSlot* AllocLightingToolsHandle(NativeLightingToolsSlot* _Lhs, MLightingToolsWindow? _val)
    {
        nint _Native;
        _Native = ((nint)System.Runtime.InteropServices.GCHandle.Alloc(_val));
        *(int*)_Lhs = (int)_Native;
        return _Lhs;
    }
    /// <summary>
    /// Frees the lighting tools handle and zeroes the slot; allocate again before reusing it.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough()]
    internal static unsafe void FreeLightingToolsHandle(NativeLightingToolsSlot* _Lhs)
    {
        nint _Native;
        System.Runtime.InteropServices.GCHandle _Managed;
        _Native = new System.IntPtr(*(int*)_Lhs);
        _Managed = ((System.Runtime.InteropServices.GCHandle)_Native);
        _Managed.Free();
        *(int*)_Lhs = 0;
    }
    /// <summary>
    /// Plain retarget: unlike ReplaceLightingToolsTarget, it does not dispose the window it
    /// replaces.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough()]
    internal static unsafe NativeLightingToolsSlot* SetLightingToolsTarget(NativeLightingToolsSlot* _Lhs, MLightingToolsWindow? _val)
    {
        nint _Native;
        System.Runtime.InteropServices.GCHandle _Managed;
        _Native = new System.IntPtr(*(int*)_Lhs);
        _Managed = ((System.Runtime.InteropServices.GCHandle)_Native);
        _Managed.Target = _val;
        return _Lhs;
    }
    /// <summary>
    /// Returns the lighting tools window referenced through this slot type, or null.
    /// </summary>
    internal static unsafe MLightingToolsWindow? GetLightingToolsWindow(NativeLightingToolsSlot* _Operand)
    {
        nint _Native;
        System.Runtime.InteropServices.GCHandle _Managed;
        _Native = new System.IntPtr(*(int*)_Operand);
        _Managed = ((System.Runtime.InteropServices.GCHandle)_Native);
        return (MLightingToolsWindow)_Managed.Target;
    }
    /// <summary>
    /// Same as AssignLandscapeEditHandle. ReplaceLandscapeEditTarget disposes a different current
    /// window, then stores _right.
    /// </summary>
    internal static unsafe MarshalSupport.ManagedLandscapeHandle* ReassignLandscapeEditHandle(MarshalSupport.ManagedLandscapeHandle* _Lhs, MLandscapeEditWindow? _right)
    {
        ReplaceLandscapeEditTarget(_Lhs, _right);
        return _Lhs;
    }
    /// <summary>
    /// ReplaceLandscapeEditTarget calls this to decide whether a current window exists to dispose.
    /// </summary>
    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    internal static unsafe bool HasLandscapeEditTarget(MarshalSupport.ManagedLandscapeHandle* _Operand)
    {
        nint _Native;
        System.Runtime.InteropServices.GCHandle _Managed;
        _Native = new System.IntPtr(*(int*)_Operand);
        _Managed = ((System.Runtime.InteropServices.GCHandle)_Native);
        return _Managed.Target != null;
    }
    /// <summary>
    /// Allocates a handle referencing _val for the NativeLandscapeEditSlot type, overwriting the
    /// slot without freeing its old value.
    /// </summary>
    internal static unsafe NativeLandscapeEditSlot* AllocLandscapeEditHandle(NativeLandscapeEditSlot* _Lhs, MLandscapeEditWindow? _val)
    {
        nint _Native;
        _Native = ((nint)System.Runtime.InteropServices.GCHandle.Alloc(_val));
        *(int*)_Lhs = (int)_Native;
        return _Lhs;
    }
    /// <summary>
    /// Frees the landscape edit handle and zeroes the slot; a later get or set on it throws until
    /// it is allocated again.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough()]
    internal static unsafe void FreeLandscapeEditHandle(NativeLandscapeEditSlot* _Lhs)
    {
        nint _Native;
        System.Runtime.InteropServices.GCHandle _Managed;
        _Native = new System.IntPtr(*(int*)_Lhs);
        _Managed = ((System.Runtime.InteropServices.GCHandle)_Native);
        _Managed.Free();
        *(int*)_Lhs = 0;
    }
    /// <summary>
    /// Retargets in place without disposing the replaced window, unlike the Replace path used by
    /// the Assign helpers.
    /// </summary>
    [System.Diagnostics.DebuggerStepThrough()]
    internal static unsafe NativeLandscapeEditSlot* SetLandscapeEditTarget(NativeLandscapeEditSlot* _Lhs, MLandscapeEditWindow? _val)
    {
        nint _Native;
        System.Runtime.InteropServices.GCHandle _Managed;
        _Native = new System.IntPtr(*(int*)_Lhs);
        _Managed = ((System.Runtime.InteropServices.GCHandle)_Native);
        _Managed.Target = _val;
        return _Lhs;
    }
    /// <summary>
    /// Returns the landscape edit window referenced through this slot type, or null.
    /// </summary>
    internal static unsafe MLandscapeEditWindow? GetLandscapeEditWindow(NativeLandscapeEditSlot* _Operand)
    {
        nint _Native;
        System.Runtime.InteropServices.GCHandle _Managed;
        _Native = new System.IntPtr(*(int*)_Operand);
        _Managed = ((System.Runtime.InteropServices.GCHandle)_Native);
        return (MLandscapeEditWindow)_Managed.Target;
    }
    /// <summary>
    /// DestroyFString releases the string's contents first; the storage is deleted only when bit 0
    /// of __flags is set.
    /// </summary>
    internal static unsafe void* DestructAndFree(FString* _Pval, uint __flags)
    {
        FString* _Pval_ = _Pval;
        DestroyFString(_Pval);
        if (((__flags & 1) != 0))
            delete(((void*)_Pval_));
        return ((void*)_Pval_);
    }
    /// <summary>
    /// Releases the allocator data by viewing the object as FHeapAllocator.ForAnyElementType. The
    /// object's own memory is not freed.
    /// </summary>
    internal static unsafe void Destruct(FHeapAllocator.jw* _Pval)
    {
        FreeAllocatorData(((FHeapAllocator.ForAnyElementType*)_Pval));
    }
    /// <summary>
    /// Same allocator-data release as the overload above, through the same ForAnyElementType view.
    /// </summary>
    internal static unsafe void Destruct(FHeapAllocator.jx* _Pval)
    {
        FreeAllocatorData(((FHeapAllocator.ForAnyElementType*)_Pval));
    }
    internal static unsafe void Destruct(oc.FPair* _Pval)
    {
        // Only the FString that begins 8 bytes into the pair is torn down. The first 8 bytes get
        // no teardown here.
        DestroyFString(((FString*)((nint)_Pval + 8)));
    }
    internal static unsafe void* DestructAndFree(FDebugNavCost* _Pval, uint __flags)
    {
        FDebugNavCost* _Pval_ = _Pval;
        // The teardown treats the start of FDebugNavCost as an FStringNoInit, so the object must
        // begin with that layout. Delete follows only under bit 0 of __flags.
        DestroyFStringNoInit(((FStringNoInit*)_Pval));
        if (((__flags & 1) != 0))
            delete(((void*)_Pval_));
        return ((void*)_Pval_);
    }
    internal static unsafe void* DestructAndFree(FPathStep.FPathEnd* _Pval, uint __flags)
    {
        FPathStep.FPathEnd* _Pval_ = _Pval;
        // The member destroyed as NativeResourceBjc starts 8 bytes into FPathEnd. Nothing before
        // that offset is torn down, and the whole storage is deleted only when bit 0 is set.
        DestroyNativeResourceBjc(((NativeResourceBjc*)((nint)_Pval + 8)));
        if (((__flags & 1) != 0))
            delete(((void*)_Pval_));
        return ((void*)_Pval_);
    }
    internal static unsafe void* DestructAndFree(NativeResourceCvp* _Pval, uint __flags)
    {
        NativeResourceCvp* _Pval_ = _Pval;
        // DestroyNativeResourceCvp releases the contents; the storage is deleted only when bit 0
        // of __flags is set.
        DestroyNativeResourceCvp(_Pval);
        if (((__flags & 1) != 0))
            delete(((void*)_Pval_));
        return ((void*)_Pval_);
    }
    internal static unsafe void* DestructAndFree(FObjectSupportedCommandType* _Pval, uint __flags)
    {
        FObjectSupportedCommandType* _Pval_ = _Pval;
        // The FString torn down here begins 8 bytes into the object. The earlier bytes get no
        // teardown before the optional delete.
        DestroyFString(((FString*)((nint)_Pval + 8)));
        if (((__flags & 1) != 0))
            delete(((void*)_Pval_));
        return ((void*)_Pval_);
    }
    internal static unsafe void* DestructAndFree(FSelectedAssetInfo* _Pval, uint __flags)
    {
        FSelectedAssetInfo* _Pval_ = _Pval;
        // Here the FString begins 4 bytes into the object rather than 8. Only it is destroyed
        // before the optional delete.
        DestroyFString(((FString*)((nint)_Pval + 4)));
        if (((__flags & 1) != 0))
            delete(((void*)_Pval_));
        return ((void*)_Pval_);
    }
    internal static unsafe void Destruct2(DataSegment.FPair* _Pval)
    {
        // Destroys only the NativeResourceCkn that begins 4 bytes into the pair; the pair's memory
        // is not freed.
        DestroyNativeResourceCkn(((NativeResourceCkn*)((nint)_Pval + 4)));
    }
    internal static unsafe void Destruct3(FieldDataC.FPair* _Pval)
    {
        // Destroys only the NativeResourceCks 4 bytes into the pair, leaving the first 4 bytes and
        // the storage alone.
        DestroyNativeResourceCks(((NativeResourceCks*)((nint)_Pval + 4)));
    }
    internal static unsafe void Destruct4(FieldDataF.FPair* _Pval)
    {
        // Destroys only the NativeResourceCkw 4 bytes into the pair; nothing is freed.
        DestroyNativeResourceCkw(((NativeResourceCkw*)((nint)_Pval + 4)));
    }
    internal static unsafe void* DestructAndFree(FMultipleInheritanceBaseClass* _Pval, uint __flags)
    {
        FMultipleInheritanceBaseClass* _Pval_ = _Pval;
        // Here the FString sits at offset 0, so the object's start is torn down as a string before
        // the optional delete under bit 0.
        DestroyFString(((FString*)_Pval));
        if (((__flags & 1) != 0))
            delete(((void*)_Pval_));
        return ((void*)_Pval_);
    }
    internal static unsafe void Destruct5(MetadataStoreC.FPair* _Pval)
    {
        // Destroys only the NativeResourceClb that begins 4 bytes into the pair; the storage
        // stays.
        DestroyNativeResourceClb(((NativeResourceClb*)((nint)_Pval + 4)));
    }
    internal static unsafe void* DestructAndFree(NativeResourceDfr* _Pval, uint __flags)
    {
        NativeResourceDfr* _Pval_ = _Pval;
        // DestroyNativeResourceDfr releases the contents; delete follows only when bit 0 of
        // __flags is set, and the original address is returned either way.
        DestroyNativeResourceDfr(_Pval);
        if (((__flags & 1) != 0))
            delete(((void*)_Pval_));
        return ((void*)_Pval_);
    }
    internal static unsafe void* DestructAndFree(FLandscapeLayerThumbnailInfo* _Pval, uint __flags)
    {
        FLandscapeLayerThumbnailInfo* _Pval_ = _Pval;
        // DestroyLandscapeLayerThumbnailInfo releases the contents first; the storage is deleted
        // only under bit 0 of __flags.
        DestroyLandscapeLayerThumbnailInfo(_Pval);
        if (((__flags & 1) != 0))
            delete(((void*)_Pval_));
        return ((void*)_Pval_);
    }
}
