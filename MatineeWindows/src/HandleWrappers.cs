/*
 * Pairs of wrapper classes own native editor objects through raw pointers: a base handle that only
 * stores, returns and replaces a pointer, and a Disposable subclass whose Reset and Dispose free
 * the object it held. Freeing is a type-specific destroy call on Module1 followed by
 * Module1.delete, except for the loaded asset name list, which is freed by one destroy call.
 * Callers move ownership with Reset, or with Release where it exists, which hands the pointer out
 * and leaves the handle empty so a later Dispose frees nothing. msclr.ScopedHandle applies the
 * same take-and-release pattern to a managed CachedQueryDataType, disposing it when it is replaced
 * or when the scope ends.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using UnrealEdCSharp;
internal partial class DisposableClassSetHandle : ClassSetHandle, IDisposable
{
    /// <summary>
    /// The destroy call runs before delete, and the pointer is cleared in every case, so a second
    /// call, or a call on an empty handle, only stores null again.
    /// </summary>
    private unsafe void DestroyNative()
    {
        ClassSet* value = NativePointer;
        if (value != null)
        {
            Module1.DestroyClassSet(value);
            Module1.delete((void*)value);
        }

        NativePointer = null;
    }

    /// <summary>
    /// The equality check stops Reset(Get()) from destroying the object it is about to keep.
    /// Passing null frees the current object and leaves the handle empty.
    /// </summary>
    public override unsafe void Reset(ClassSet* InNativePointer)
    {
        if ((nint)InNativePointer != (nint)NativePointer)
        {
            ClassSet* ptr = NativePointer;
            if (ptr != null)
            {
                Module1.DestroyClassSet(ptr);
                Module1.delete((void*)ptr);
            }

            NativePointer = InNativePointer;
        }
    }

    /// <summary>
    /// Dispose and the finalizer both free the native object.
    /// </summary>
    protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
        // The disposing flag is not read here, so the native object is freed whichever path
        // reaches this method.
        DestroyNative();
    }

    public void Dispose()
    {
        Dispose(disposing: true);
        // Finalization is suppressed only after DestroyNative has run, when the handle no longer
        // holds a pointer.
        GC.SuppressFinalize(this);
    }
}
/// <summary>
/// Non-owning base: Reset here just overwrites the pointer and frees nothing. Cleanup of a replaced
/// object happens only through the override in DisposableBrowsableTypeToClassMapHandle.
/// </summary>
internal class BrowsableTypeToClassMapHandle
{
    /// <summary>
    /// Null means the handle is empty. Subclasses read and write this field directly rather than
    /// going through Get and Reset.
    /// </summary>
    protected unsafe BrowsableTypeToClassMap* NativePointer;

    public unsafe BrowsableTypeToClassMapHandle()
    {
        NativePointer = null;
    }

    public unsafe BrowsableTypeToClassMap* Get()
    {
        return NativePointer;
    }

    public virtual unsafe void Reset(BrowsableTypeToClassMap* InNativePointer)
    {
        NativePointer = InNativePointer;
    }
}
internal partial class DisposableBrowsableTypeToClassMapHandle : BrowsableTypeToClassMapHandle, IDisposable
{
    private unsafe void DestroyNative()
    {
        BrowsableTypeToClassMap* value = NativePointer;
        if (value != null)
        {
            // The map pointer is cast to NativeMapData* for the destroy call. Its memory is then
            // released with delete.
            Module1.DestroyNativeMapData((NativeMapData*)value);
            Module1.delete((void*)value);
        }

        NativePointer = null;
    }

    public override unsafe void Reset(BrowsableTypeToClassMap* InNativePointer)
    {
        // Same pattern as the other owning handles: a pointer equal to the held one is left alone,
        // otherwise the old map is destroyed and deleted before the new one is stored.
        if ((nint)InNativePointer != (nint)NativePointer)
        {
            BrowsableTypeToClassMap* ptr = NativePointer;
            if (ptr != null)
            {
                Module1.DestroyNativeMapData((NativeMapData*)ptr);
                Module1.delete((void*)ptr);
            }

            NativePointer = InNativePointer;
        }
    }

    /// <summary>
    /// As in the other owning handles, disposing is ignored and the map is always freed.
    /// </summary>
    protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
        DestroyNative();
    }

    public void Dispose()
    {
        Dispose(disposing: true);
        GC.SuppressFinalize(this);
    }
}
/// <summary>
/// Adds IsValid, which reports only whether a pointer is held, not whether the object behind it is
/// still alive.
/// </summary>
internal class ClassToBrowsableTypeMapHandle
{
    protected unsafe ClassToBrowsableTypeMap* NativePointer;

    public unsafe ClassToBrowsableTypeMapHandle()
    {
        NativePointer = null;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public unsafe bool IsValid()
    {
        return NativePointer != null;
    }

    public unsafe ClassToBrowsableTypeMap* Get()
    {
        return NativePointer;
    }

    public virtual unsafe void Reset(ClassToBrowsableTypeMap* InNativePointer)
    {
        NativePointer = InNativePointer;
    }
}
internal partial class DisposableClassToBrowsableTypeMapHandle : ClassToBrowsableTypeMapHandle, IDisposable
{
    private unsafe void DestroyNative()
    {
        ClassToBrowsableTypeMap* value = NativePointer;
        if (value != null)
        {
            // This pointer is cast to NativeSetData* for its destroy call, while the other map
            // handle casts to NativeMapData*.
            Module1.DestroyNativeSetData((NativeSetData*)value);
            Module1.delete((void*)value);
        }

        NativePointer = null;
    }

    public override unsafe void Reset(ClassToBrowsableTypeMap* InNativePointer)
    {
        // An equal pointer is left untouched. Otherwise DestroyNativeSetData and delete run on the old object
        // before the new one is adopted.
        if ((nint)InNativePointer != (nint)NativePointer)
        {
            ClassToBrowsableTypeMap* ptr = NativePointer;
            if (ptr != null)
            {
                Module1.DestroyNativeSetData((NativeSetData*)ptr);
                Module1.delete((void*)ptr);
            }

            NativePointer = InNativePointer;
        }
    }

    protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
        DestroyNative();
    }

    public void Dispose()
    {
        Dispose(disposing: true);
        GC.SuppressFinalize(this);
    }
}
/// <summary>
/// Offers two checks for a held pointer, op_Implicit and IsValid, and both give the same result.
/// </summary>
internal class ObjectListHandle
{
    protected unsafe ObjectList* NativePointer;

    public unsafe ObjectListHandle()
    {
        NativePointer = null;
    }

    /// <summary>
    /// An instance method with no parameters, marked SpecialName. It returns true exactly when
    /// NativePointer is non-null.
    /// </summary>
    [SpecialName]
    [return: MarshalAs(UnmanagedType.U1)]
    public unsafe bool op_Implicit()
    {
        return NativePointer != null;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public unsafe bool IsValid()
    {
        return NativePointer != null;
    }

    public unsafe ObjectList* Get()
    {
        return NativePointer;
    }

    public virtual unsafe void Reset(ObjectList* InNativePointer)
    {
        NativePointer = InNativePointer;
    }

    /// <summary>
    /// Calls the virtual Reset(null), so on a DisposableObjectListHandle this frees the held object rather
    /// than just dropping it.
    /// </summary>
    public unsafe void Reset()
    {
        Reset(null);
    }
}
internal partial class DisposableObjectListHandle : ObjectListHandle, IDisposable
{
    /// <summary>
    /// Clears the pointer even when it was already null, so repeated Dispose calls free the list at
    /// most once.
    /// </summary>
    private unsafe void DestroyNative()
    {
        ObjectList* value = NativePointer;
        if (value != null)
        {
            Module1.DestroyObjectList(value);
            Module1.delete((void*)value);
        }

        NativePointer = null;
    }

    /// <summary>
    /// A list that is freed here must not be used afterwards through a pointer obtained earlier
    /// from Get.
    /// </summary>
    public override unsafe void Reset(ObjectList* InNativePointer)
    {
        if ((nint)InNativePointer != (nint)NativePointer)
        {
            ObjectList* ptr = NativePointer;
            if (ptr != null)
            {
                Module1.DestroyObjectList(ptr);
                Module1.delete((void*)ptr);
            }

            NativePointer = InNativePointer;
        }
    }

    protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
        DestroyNative();
    }

    public void Dispose()
    {
        Dispose(disposing: true);
        GC.SuppressFinalize(this);
    }
}
namespace msclr
{
    /// <summary>
    /// Holds at most one CachedQueryDataType and owns it. reset, op_Assign and Dispose dispose the
    /// held value when it implements IDisposable, while release gives it up without disposing it.
    /// </summary>
    internal class ScopedHandle : IDisposable
    {
        private MContentBrowserControl.CachedQueryDataType m_handle;

        /// <summary>
        /// Takes the value out of _right and leaves _right empty, so one value is never held by two
        /// ScopedHandles.
        /// </summary>
        public ScopedHandle(ScopedHandle _right)
        {
            m_handle = _right.release();
        }

        public ScopedHandle()
        {
            m_handle = null;
        }

        [SpecialName]
        public ScopedHandle op_Assign(ScopedHandle _right)
        {
            // _right is emptied before reset runs. If both handles held the same value, reset sees
            // equal references and disposes nothing. Self-assignment first empties this handle and
            // then takes the same value back, also without disposing it.
            reset(_right.release());
            return this;
        }

        public MContentBrowserControl.CachedQueryDataType GetHandle()
        {
            return m_handle;
        }

        [SpecialName]
        public MContentBrowserControl.CachedQueryDataType op_MemberSelection()
        {
            return m_handle;
        }

        public void reset()
        {
            reset(null);
        }

        public void reset(MContentBrowserControl.CachedQueryDataType _new_ptr)
        {
            // Reference comparison: passing the value already held is a no-op, so it is not
            // disposed while still in use.
            if (m_handle != _new_ptr)
            {
                if (m_handle != null)
                {
                    // A value that does not implement IDisposable is simply dropped without any
                    // cleanup call.
                    IDisposable disposable = m_handle as IDisposable;
                    if (disposable != null)
                    {
                        disposable.Dispose();
                    }
                }

                m_handle = _new_ptr;
            }
        }

        /// <summary>
        /// After this call the handle is empty, so its Dispose no longer touches the returned
        /// value.
        /// </summary>
        public MContentBrowserControl.CachedQueryDataType release()
        {
            MContentBrowserControl.CachedQueryDataType result = m_handle;
            m_handle = null;
            return result;
        }

        /// <summary>
        /// Disposes the held value but does not clear m_handle, so GetHandle still returns the
        /// disposed object afterwards.
        /// </summary>
        private void DisposeHandle()
        {
            if (m_handle != null)
            {
                IDisposable disposable = m_handle as IDisposable;
                if (disposable != null)
                {
                    disposable.Dispose();
                }
            }
        }

        [return: MarshalAs(UnmanagedType.U1)]
        private bool valid()
        {
            return m_handle != null;
        }

        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            // The held value is disposed only on the explicit Dispose path, where disposing is
            // true.
            if (disposing)
            {
                DisposeHandle();
            }
        }

        public void Dispose()
        {
            Dispose(disposing: true);
            GC.SuppressFinalize(this);
        }
    }
}
/// <summary>
/// Adds Release to the usual handle members, so a caller can take the list out of the handle.
/// </summary>
internal class AssetNameListHandle
{
    protected unsafe AssetNameList* NativePointer;

    public unsafe AssetNameListHandle()
    {
        NativePointer = null;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public unsafe bool IsValid()
    {
        return NativePointer != null;
    }

    public unsafe AssetNameList* Get()
    {
        return NativePointer;
    }

    /// <summary>
    /// After Release the handle holds null. In the Disposable subclass a later Reset or Dispose
    /// therefore frees nothing, and the returned list is no longer freed by this handle.
    /// </summary>
    public unsafe AssetNameList* Release()
    {
        AssetNameList* result = NativePointer;
        NativePointer = null;
        return result;
    }

    public virtual unsafe void Reset(AssetNameList* InNativePointer)
    {
        NativePointer = InNativePointer;
    }
}
internal partial class DisposableAssetNameListHandle : AssetNameListHandle, IDisposable
{
    private unsafe void DestroyNative()
    {
        AssetNameList* value = NativePointer;
        if (value != null)
        {
            Module1.DestroyAssetNameList(value);
            Module1.delete((void*)value);
        }

        NativePointer = null;
    }

    public override unsafe void Reset(AssetNameList* InNativePointer)
    {
        // The self-reset guard applies here too: DestroyAssetNameList and delete run only on an old object that
        // differs from the new one.
        if ((nint)InNativePointer != (nint)NativePointer)
        {
            AssetNameList* ptr = NativePointer;
            if (ptr != null)
            {
                Module1.DestroyAssetNameList(ptr);
                Module1.delete((void*)ptr);
            }

            NativePointer = InNativePointer;
        }
    }

    protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
        DestroyNative();
    }

    public void Dispose()
    {
        Dispose(disposing: true);
        GC.SuppressFinalize(this);
    }
}
/// <summary>
/// Has no Get, so the pointer can only be read out through Release, which also empties the handle.
/// </summary>
internal class LoadedAssetNameListHandle
{
    protected unsafe LoadedAssetNameList* NativePointer;

    public unsafe LoadedAssetNameListHandle()
    {
        NativePointer = null;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public unsafe bool IsValid()
    {
        return NativePointer != null;
    }

    public unsafe LoadedAssetNameList* Release()
    {
        LoadedAssetNameList* result = NativePointer;
        NativePointer = null;
        return result;
    }

    public virtual unsafe void Reset(LoadedAssetNameList* InNativePointer)
    {
        NativePointer = InNativePointer;
    }
}
internal partial class DisposableLoadedAssetNameListHandle : LoadedAssetNameListHandle, IDisposable
{
    /// <summary>
    /// Unlike the other handles, cleanup here is one call, DestroyLoadedAssetNameList with the argument 1u, and has no
    /// separate delete.
    /// </summary>
    private unsafe void DestroyNative()
    {
        LoadedAssetNameList* value = NativePointer;
        if (value != null)
        {
            // The same argument, 1u, is passed here and in Reset. No separate delete follows.
            Module1.DestroyLoadedAssetNameList(value, 1u);
        }

        NativePointer = null;
    }

    public override unsafe void Reset(LoadedAssetNameList* InNativePointer)
    {
        // Equal pointers are skipped, so DestroyLoadedAssetNameList never runs on the object that is about to be kept.
        if ((nint)InNativePointer != (nint)NativePointer)
        {
            LoadedAssetNameList* ptr = NativePointer;
            if (ptr != null)
            {
                Module1.DestroyLoadedAssetNameList(ptr, 1u);
            }

            NativePointer = InNativePointer;
        }
    }

    protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
        DestroyNative();
    }

    public void Dispose()
    {
        Dispose(disposing: true);
        GC.SuppressFinalize(this);
    }
}
/// <summary>
/// Validity is checked only through op_Implicit. This handle has no IsValid or Release.
/// </summary>
internal class PackageListHandle
{
    protected unsafe PackageList* NativePointer;

    public unsafe PackageListHandle()
    {
        NativePointer = null;
    }

    [SpecialName]
    [return: MarshalAs(UnmanagedType.U1)]
    public unsafe bool op_Implicit()
    {
        return NativePointer != null;
    }

    public unsafe PackageList* Get()
    {
        return NativePointer;
    }

    public virtual unsafe void Reset(PackageList* InNativePointer)
    {
        NativePointer = InNativePointer;
    }
}
internal partial class DisposablePackageListHandle : PackageListHandle, IDisposable
{
    /// <summary>
    /// Clears the pointer after freeing, so a second Dispose finds null and does nothing.
    /// </summary>
    private unsafe void DestroyNative()
    {
        PackageList* value = NativePointer;
        if (value != null)
        {
            Module1.DestroyPackageList(value);
            Module1.delete((void*)value);
        }

        NativePointer = null;
    }

    /// <summary>
    /// The old object goes through DestroyPackageList then delete before the new pointer is stored. An identical
    /// pointer is left as is.
    /// </summary>
    public override unsafe void Reset(PackageList* InNativePointer)
    {
        if ((nint)InNativePointer != (nint)NativePointer)
        {
            PackageList* ptr = NativePointer;
            if (ptr != null)
            {
                Module1.DestroyPackageList(ptr);
                Module1.delete((void*)ptr);
            }

            NativePointer = InNativePointer;
        }
    }

    /// <summary>
    /// disposing is not checked, so every call to this method frees the package list if one is
    /// held.
    /// </summary>
    protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
        DestroyNative();
    }

    public void Dispose()
    {
        Dispose(disposing: true);
        GC.SuppressFinalize(this);
    }
}
