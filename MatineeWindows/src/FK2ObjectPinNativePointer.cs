using System;

/// <summary>
/// Holds a raw pointer without owning it, so Reset overwrites it without freeing the old one.
/// </summary>
unsafe internal class NativeHandleHolder
{
    protected NativeHandleStruct* NativePointer;

    public NativeHandleHolder()
    {
        NativePointer = null;
    }

    public NativeHandleStruct* Get()
    {
        return NativePointer;
    }

    public virtual void Reset(NativeHandleStruct* InNativePointer)
    {
        NativePointer = InNativePointer;
    }
};

/// <summary>
/// Stores a reference native pointer and ensure the native
/// memory is properly destroyed when the wrapper hits GC
/// </summary>
unsafe internal partial class NativeHandleDisposable : NativeHandleHolder, IDisposable
{
    //
    // IDisposable
    //

    /// <summary>
    /// Safely release the native pointer
    /// </summary>
    void ReleaseNativePointer()
    {
        // A null pointer skips both deletes. Otherwise the struct delete runs before the pointer
        // delete.
        NativeHandleStruct* InNativePointer = Get();
        if (InNativePointer != null)
        {
            global::Module1.DeleteNativeHandleStruct(InNativePointer);
            global::Module1.DeleteNativePointer((void*)InNativePointer);
        }
        // Clearing after release keeps a repeated Dispose or Reset from deleting the same memory
        // twice.
        NativePointer = null;
    }
    
    /// <summary>
    /// Safely release the native pointer
    /// </summary>
    public override void Reset( NativeHandleStruct* InNativePointer )
    {
        // Passing the pointer already held does nothing. Any other pointer frees the current one
        // first, and the wrapper then owns the new one.
        if( (nint) InNativePointer != (nint) NativePointer )
        {
            ReleaseNativePointer();
            NativePointer = InNativePointer;
        }
    }

    /// <summary>
    /// Disposes the native object by deleting it if owned.
    /// </summary>
    /// <param name="disposing">If true is an explicit dispose call, 
    /// false if it is triggered by a garbage collection.</param>
    protected virtual void Dispose(bool disposing)
    {
        // Only an explicit Dispose frees native memory here; the garbage-collection path calls
        // ResetAsGCDisposal instead.
        if (disposing)
        {
            // If this an explicit dispose then release the native pointer.
            ReleaseNativePointer();
        }
        else
        {
            // Clean up unmanaged resource here
            ResetAsGCDisposal();
        }
    }

    /// <summary>
    /// Frees the native object.
    /// </summary>
    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }

}

/// <summary>
/// Same non-owning holder as NativeHandleHolder, for NativeTargetStruct pointers.
/// </summary>
unsafe internal class NativeTargetHolder
{
    protected NativeTargetStruct* NativePointer;

    public NativeTargetHolder()
    {
        NativePointer = null;
    }

    public NativeTargetStruct* Get()
    {
        return NativePointer;
    }

    public virtual void Reset(NativeTargetStruct* InNativePointer)
    {
        NativePointer = InNativePointer;
    }
};

/// <summary>
/// Stores a reference native pointer and ensure the native
/// memory is properly destroyed when the wrapper hits GC
/// </summary>
unsafe internal partial class NativeTargetDisposable : NativeTargetHolder, IDisposable
{
    //
    // IDisposable
    //

    /// <summary>
    /// Safely release the native pointer
    /// </summary>
    void ReleaseNativePointer()
    {
        // Same release order as the handle version: struct delete, then pointer delete, both
        // skipped for null.
        NativeTargetStruct* InNativePointer = Get();
        if (InNativePointer != null)
        {
            global::Module1.DeleteNativeTargetStruct(InNativePointer);
            global::Module1.DeleteNativePointer((void*)InNativePointer);
        }
        NativePointer = null;
    }
    
    /// <summary>
    /// Safely release the native pointer
    /// </summary>
    public override void Reset( NativeTargetStruct* InNativePointer )
    {
        // Passing the same pointer is a no-op; any other pointer frees the current one before
        // taking ownership.
        if( (nint) InNativePointer != (nint) NativePointer )
        {
            ReleaseNativePointer();
            NativePointer = InNativePointer;
        }
    }

    /// <summary>
    /// Disposes the native object by deleting it if owned.
    /// </summary>
    /// <param name="disposing">If true is an explicit dispose call, 
    /// false if it is triggered by a garbage collection.</param>
    protected virtual void Dispose(bool disposing)
    {
        if (disposing)
        {
            // If this an explicit dispose then release the native pointer.
            ReleaseNativePointer();
        }
        else
        {
            // Clean up unmanaged resource here
            ResetAsGCDisposal();
        }
    }

    /// <summary>
    /// Frees the native object.
    /// </summary>
    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }

}
