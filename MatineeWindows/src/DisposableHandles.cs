// The garbage-collection side of the owning handle wrappers: each makes sure the native memory it
// holds is destroyed when the wrapper is collected without an explicit Dispose.
using System;

internal partial class DisposableHfHandle
{
	~DisposableHfHandle()
	{
		Dispose(false);
	}

	private void lrj()
	{
		DestroyNative();
	}

	public static explicit operator bool(DisposableHfHandle Handle)
	{
		return Handle.op_Implicit();
	}
}

internal partial class DisposableHgHandle
{
	~DisposableHgHandle()
	{
		Dispose(false);
	}

	private void lrl()
	{
		DestroyNative();
	}
}

internal partial class DisposableHhHandle
{
	~DisposableHhHandle()
	{
		Dispose(false);
	}

	private void lrn()
	{
		DestroyNative();
	}
}

internal partial class DisposableHiHandle
{
	~DisposableHiHandle()
	{
		Dispose(false);
	}

	private void lrp()
	{
		DestroyNative();
	}

	public static explicit operator bool(DisposableHiHandle Handle)
	{
		return Handle.op_Implicit();
	}
}

internal partial class DisposableHjHandle
{
	~DisposableHjHandle()
	{
		Dispose(false);
	}

	private void lrs()
	{
		DestroyNative();
	}
}

internal partial class DisposableHkHandle
{
	~DisposableHkHandle()
	{
		Dispose(false);
	}

	private void lru()
	{
		DestroyNative();
	}
}

internal partial class DisposableHmHandle
{
	~DisposableHmHandle()
	{
		Dispose(false);
	}

	private void lrw()
	{
		DestroyNative();
	}

	public static explicit operator bool(DisposableHmHandle Handle)
	{
		return Handle.op_Implicit();
	}
}

internal partial class BrowsableTypeList
{
	~BrowsableTypeList()
	{
		Dispose(false);
	}

	private void DisposeUnmanaged()
	{
		DisposeManaged();
	}
}

unsafe internal partial class NativeHandleDisposable
{
	~NativeHandleDisposable()
	{
		Dispose(false);
	}

	void ResetAsGCDisposal()
	{
		ReleaseNativePointer();
	}
}

unsafe internal partial class NativeTargetDisposable
{
	~NativeTargetDisposable()
	{
		Dispose(false);
	}

	void ResetAsGCDisposal()
	{
		ReleaseNativePointer();
	}
}

internal unsafe partial class Module1
{
	/// <summary>Destroys what a pin's native data owns (not its memory).</summary>
	internal static void DeleteNativeHandleStruct(NativeHandleStruct* InNativePointer)
	{
		ldu(InNativePointer);
	}

	internal static void DeleteNativeTargetStruct(NativeTargetStruct* InNativePointer)
	{
		ldt(InNativePointer);
	}

	/// <summary>Frees native memory.</summary>
	internal static void DeleteNativePointer(void* InNativePointer)
	{
		delete(InNativePointer);
	}
}
