using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using UnrealEdCSharp;
internal partial class DisposableHfHandle : ClassSetHandle, IDisposable
{
    /// <summary>
    /// Frees the held native object and clears the field, so calling Dispose a second time finds
    /// null and does nothing.
    /// </summary>
    private unsafe void DestroyNative()
    {
        NativeHandleF* value = NativePointer;
        if (value != null)
        {
            Module1.kto(value);
            Module1.delete((void*)value);
        }

        NativePointer = null;
    }

    public override unsafe void Reset(NativeHandleF* InNativePointer)
    {
        // Skipping equal pointers matters: resetting to the pointer already held would otherwise
        // free that object and then store the freed address.
        if ((nint)InNativePointer != (nint)NativePointer)
        {
            // The old object is freed before the new pointer is stored, so the wrapper never holds
            // two objects at once. A null old pointer just adopts the new one.
            NativeHandleF* ptr = NativePointer;
            if (ptr != null)
            {
                Module1.kto(ptr);
                Module1.delete((void*)ptr);
            }

            NativePointer = InNativePointer;
        }
    }

    /// <summary>
    /// Only the disposing path frees the native object here. The other path leaves NativePointer
    /// alone and calls lrj instead.
    /// </summary>
    protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
        if (disposing)
        {
            DestroyNative();
        }
        else
        {
            lrj();
        }
    }

    public void Dispose()
    {
        Dispose(disposing: true);
        // Called after the native object is freed, so finalization is skipped only once cleanup
        // has run.
        GC.SuppressFinalize(this);
    }
}
internal class HgHandleBase
{
    protected unsafe NativeHandleG* NativePointer;

    /// <summary>
    /// Starts empty, so Dispose or Reset on a fresh wrapper frees nothing.
    /// </summary>
    public unsafe HgHandleBase()
    {
        NativePointer = null;
    }

    public unsafe NativeHandleG* Get()
    {
        NativeHandleG* nativePointer = NativePointer;
        return nativePointer;
    }

    /// <summary>
    /// Plain assignment with no cleanup. Only the disposable subclass frees the previous object on
    /// reset.
    /// </summary>
    public virtual unsafe void Reset(NativeHandleG* InNativePointer)
    {
        NativePointer = InNativePointer;
    }
}
internal partial class DisposableHgHandle : HgHandleBase, IDisposable
{
    private unsafe void DestroyNative()
    {
        NativeHandleG* value = NativePointer;
        if (value != null)
        {
            Module1.lds((NativeDeeData*)value);
            Module1.delete((void*)value);
        }

        NativePointer = null;
    }

    public override unsafe void Reset(NativeHandleG* InNativePointer)
    {
        // Same self-reset guard as the other handles: an equal pointer must not be destroyed and
        // then kept.
        if ((nint)InNativePointer != (nint)NativePointer)
        {
            NativeHandleG* ptr = NativePointer;
            if (ptr != null)
            {
                Module1.lds((NativeDeeData*)ptr);
                Module1.delete((void*)ptr);
            }

            NativePointer = InNativePointer;
        }
    }

    protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
        if (disposing)
        {
            DestroyNative();
        }
        else
        {
            lrl();
        }
    }

    public void Dispose()
    {
        Dispose(disposing: true);
        GC.SuppressFinalize(this);
    }
}
internal class HhHandleBase
{
    protected unsafe NativeHandleH* NativePointer;

    public unsafe HhHandleBase()
    {
        NativePointer = null;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public unsafe bool IsValid()
    {
        int num;
        if (NativePointer != null)
        {
            num = 1;
        }
        else
        {
            num = 0;
        }

        bool result = num != 0;
        return result;
    }

    public unsafe NativeHandleH* Get()
    {
        NativeHandleH* nativePointer = NativePointer;
        return nativePointer;
    }

    public virtual unsafe void Reset(NativeHandleH* InNativePointer)
    {
        NativePointer = InNativePointer;
    }
}
internal partial class DisposableHhHandle : HhHandleBase, IDisposable
{
    private unsafe void DestroyNative()
    {
        NativeHandleH* value = NativePointer;
        if (value != null)
        {
            Module1.ldr((NativeDdwData*)value);
            Module1.delete((void*)value);
        }

        NativePointer = null;
    }

    public override unsafe void Reset(NativeHandleH* InNativePointer)
    {
        // An equal pointer is left untouched. Otherwise ldr and delete run on the old object
        // before the new one is adopted.
        if ((nint)InNativePointer != (nint)NativePointer)
        {
            NativeHandleH* ptr = NativePointer;
            if (ptr != null)
            {
                Module1.ldr((NativeDdwData*)ptr);
                Module1.delete((void*)ptr);
            }

            NativePointer = InNativePointer;
        }
    }

    protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
        if (disposing)
        {
            DestroyNative();
        }
        else
        {
            lrn();
        }
    }

    public void Dispose()
    {
        Dispose(disposing: true);
        GC.SuppressFinalize(this);
    }
}
internal class HiHandleBase
{
    protected unsafe NativeHandleI* NativePointer;

    public unsafe HiHandleBase()
    {
        NativePointer = null;
    }

    /// <summary>
    /// Same null test as IsValid, exposed as the implicit bool conversion.
    /// </summary>
    [SpecialName]
    [return: MarshalAs(UnmanagedType.U1)]
    public unsafe bool op_Implicit()
    {
        int num;
        if (NativePointer != null)
        {
            num = 1;
        }
        else
        {
            num = 0;
        }

        bool result = num != 0;
        return result;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public unsafe bool IsValid()
    {
        int num;
        if (NativePointer != null)
        {
            num = 1;
        }
        else
        {
            num = 0;
        }

        bool result = num != 0;
        return result;
    }

    public unsafe NativeHandleI* Get()
    {
        NativeHandleI* nativePointer = NativePointer;
        return nativePointer;
    }

    public virtual unsafe void Reset(NativeHandleI* InNativePointer)
    {
        NativePointer = InNativePointer;
    }

    /// <summary>
    /// Calls the virtual Reset(null), so on a DisposableHiHandle this frees the held object rather
    /// than just dropping it.
    /// </summary>
    public unsafe void Reset()
    {
        Reset(null);
    }
}
internal partial class DisposableHiHandle : HiHandleBase, IDisposable
{
    private unsafe void DestroyNative()
    {
        NativeHandleI* value = NativePointer;
        if (value != null)
        {
            Module1.krg(value);
            Module1.delete((void*)value);
        }

        NativePointer = null;
    }

    public override unsafe void Reset(NativeHandleI* InNativePointer)
    {
        // The guard keeps Reset(Get()) from freeing the live object.
        if ((nint)InNativePointer != (nint)NativePointer)
        {
            NativeHandleI* ptr = NativePointer;
            if (ptr != null)
            {
                Module1.krg(ptr);
                Module1.delete((void*)ptr);
            }

            NativePointer = InNativePointer;
        }
    }

    protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
        if (disposing)
        {
            DestroyNative();
        }
        else
        {
            lrp();
        }
    }

    public void Dispose()
    {
        Dispose(disposing: true);
        GC.SuppressFinalize(this);
    }
}
namespace msclr
{
    internal class ScopedHandle : IDisposable
    {
        private MContentBrowserControl.CachedQueryDataType m_handle;

        /// <summary>
        /// Moves ownership: the source is emptied and this wrapper becomes the only owner of the
        /// query data.
        /// </summary>
        public ScopedHandle(ScopedHandle _right)
        {
            m_handle = _right.release();
        }

        public ScopedHandle()
        {
            m_handle = null;
        }

        /// <summary>
        /// _right is released before reset runs. For self-assignment, release first sets m_handle
        /// to null, so reset sees null, disposes nothing and stores the same object back. The
        /// handle is kept.
        /// </summary>
        [SpecialName]
        public ScopedHandle op_Assign(ScopedHandle _right)
        {
            reset(_right.release());
            ScopedHandle result = this;
            return result;
        }

        public MContentBrowserControl.CachedQueryDataType GetHandle()
        {
            MContentBrowserControl.CachedQueryDataType result = m_handle;
            return result;
        }

        [SpecialName]
        public MContentBrowserControl.CachedQueryDataType op_MemberSelection()
        {
            MContentBrowserControl.CachedQueryDataType result = m_handle;
            return result;
        }

        public void reset()
        {
            reset(null);
        }

        /// <summary>
        /// Disposing happens only when the new value is a different object, so reset(GetHandle())
        /// keeps the current data alive.
        /// </summary>
        public void reset(MContentBrowserControl.CachedQueryDataType _new_ptr)
        {
            if ((object)m_handle != (object)_new_ptr)
            {
                int num;
                if (m_handle != null)
                {
                    num = 1;
                }
                else
                {
                    num = 0;
                }

                if ((byte)num != 0)
                {
                    // The handle is disposed only if it implements IDisposable. Any other handle
                    // is just dropped from the wrapper.
                    IDisposable disposable = (object)m_handle as IDisposable;
                    if (disposable != null)
                    {
                        disposable.Dispose();
                    }
                }

                m_handle = _new_ptr;
            }
        }

        /// <summary>
        /// After this call the caller owns the returned data. The wrapper holds null and will not
        /// dispose it, either on reset or on Dispose.
        /// </summary>
        public MContentBrowserControl.CachedQueryDataType release()
        {
            MContentBrowserControl.CachedQueryDataType result = null;
            result = m_handle;
            m_handle = null;
            MContentBrowserControl.CachedQueryDataType result2 = result;
            return result2;
        }

        private void DisposeHandle()
        {
            int num;
            if (m_handle != null)
            {
                num = 1;
            }
            else
            {
                num = 0;
            }

            if ((byte)num != 0)
            {
                IDisposable disposable = (object)m_handle as IDisposable;
                if (disposable != null)
                {
                    disposable.Dispose();
                }
            }
        }

        [return: MarshalAs(UnmanagedType.U1)]
        private bool valid()
        {
            int num;
            if (m_handle != null)
            {
                num = 1;
            }
            else
            {
                num = 0;
            }

            bool result = num != 0;
            return result;
        }

        /// <summary>
        /// Disposal happens only on the disposing path. The other path leaves the managed handle
        /// for the garbage collector.
        /// </summary>
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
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
internal class HjHandleBase
{
    protected unsafe NativeHandleJ* NativePointer;

    public unsafe HjHandleBase()
    {
        NativePointer = null;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public unsafe bool IsValid()
    {
        int num;
        if (NativePointer != null)
        {
            num = 1;
        }
        else
        {
            num = 0;
        }

        bool result = num != 0;
        return result;
    }

    public unsafe NativeHandleJ* Get()
    {
        NativeHandleJ* nativePointer = NativePointer;
        return nativePointer;
    }

    /// <summary>
    /// Hands the pointer to the caller without freeing it. The caller must free it, because the
    /// wrapper now holds null.
    /// </summary>
    public unsafe NativeHandleJ* Release()
    {
        NativeHandleJ* result = NativePointer;
        NativePointer = null;
        return result;
    }

    public virtual unsafe void Reset(NativeHandleJ* InNativePointer)
    {
        NativePointer = InNativePointer;
    }
}
internal partial class DisposableHjHandle : HjHandleBase, IDisposable
{
    private unsafe void DestroyNative()
    {
        NativeHandleJ* value = NativePointer;
        if (value != null)
        {
            Module1.knv(value);
            Module1.delete((void*)value);
        }

        NativePointer = null;
    }

    public override unsafe void Reset(NativeHandleJ* InNativePointer)
    {
        // The self-reset guard applies here too: knv and delete run only on an old object that
        // differs from the new one.
        if ((nint)InNativePointer != (nint)NativePointer)
        {
            NativeHandleJ* ptr = NativePointer;
            if (ptr != null)
            {
                Module1.knv(ptr);
                Module1.delete((void*)ptr);
            }

            NativePointer = InNativePointer;
        }
    }

    protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
        if (disposing)
        {
            DestroyNative();
        }
        else
        {
            lrs();
        }
    }

    public void Dispose()
    {
        Dispose(disposing: true);
        GC.SuppressFinalize(this);
    }
}
internal class HkHandleBase
{
    protected unsafe NativeHandleK* NativePointer;

    public unsafe HkHandleBase()
    {
        NativePointer = null;
    }

    [return: MarshalAs(UnmanagedType.U1)]
    public unsafe bool IsValid()
    {
        int num;
        if (NativePointer != null)
        {
            num = 1;
        }
        else
        {
            num = 0;
        }

        bool result = num != 0;
        return result;
    }

    /// <summary>
    /// Ownership passes to the caller. A later Dispose sees null and does not touch the returned
    /// object.
    /// </summary>
    public unsafe NativeHandleK* Release()
    {
        NativeHandleK* result = NativePointer;
        NativePointer = null;
        return result;
    }

    public virtual unsafe void Reset(NativeHandleK* InNativePointer)
    {
        NativePointer = InNativePointer;
    }
}
internal partial class DisposableHkHandle : HkHandleBase, IDisposable
{
    /// <summary>
    /// Unlike the other handles, cleanup here is one call, kom with the argument 1u, and has no
    /// separate delete.
    /// </summary>
    private unsafe void DestroyNative()
    {
        NativeHandleK* value = NativePointer;
        if (value != null)
        {
            Module1.kom(value, 1u);
        }

        NativePointer = null;
    }

    public override unsafe void Reset(NativeHandleK* InNativePointer)
    {
        // Equal pointers are skipped, so kom never runs on the object that is about to be kept.
        if ((nint)InNativePointer != (nint)NativePointer)
        {
            NativeHandleK* ptr = NativePointer;
            if (ptr != null)
            {
                Module1.kom(ptr, 1u);
            }

            NativePointer = InNativePointer;
        }
    }

    protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
        if (disposing)
        {
            DestroyNative();
        }
        else
        {
            lru();
        }
    }

    public void Dispose()
    {
        Dispose(disposing: true);
        GC.SuppressFinalize(this);
    }
}
internal class HmHandleBase
{
    protected unsafe NativeHandleM* NativePointer;

    public unsafe HmHandleBase()
    {
        NativePointer = null;
    }

    [SpecialName]
    [return: MarshalAs(UnmanagedType.U1)]
    public unsafe bool op_Implicit()
    {
        int num;
        if (NativePointer != null)
        {
            num = 1;
        }
        else
        {
            num = 0;
        }

        bool result = num != 0;
        return result;
    }

    public unsafe NativeHandleM* Get()
    {
        NativeHandleM* nativePointer = NativePointer;
        return nativePointer;
    }

    public virtual unsafe void Reset(NativeHandleM* InNativePointer)
    {
        NativePointer = InNativePointer;
    }
}
internal partial class DisposableHmHandle : HmHandleBase, IDisposable
{
    private unsafe void DestroyNative()
    {
        NativeHandleM* value = NativePointer;
        if (value != null)
        {
            Module1.ksf(value);
            Module1.delete((void*)value);
        }

        NativePointer = null;
    }

    /// <summary>
    /// The old object goes through ksf then delete before the new pointer is stored. An identical
    /// pointer is left as is.
    /// </summary>
    public override unsafe void Reset(NativeHandleM* InNativePointer)
    {
        if ((nint)InNativePointer != (nint)NativePointer)
        {
            NativeHandleM* ptr = NativePointer;
            if (ptr != null)
            {
                Module1.ksf(ptr);
                Module1.delete((void*)ptr);
            }

            NativePointer = InNativePointer;
        }
    }

    protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
    {
        if (disposing)
        {
            DestroyNative();
        }
        else
        {
            lrw();
        }
    }

    public void Dispose()
    {
        Dispose(disposing: true);
        GC.SuppressFinalize(this);
    }
}
