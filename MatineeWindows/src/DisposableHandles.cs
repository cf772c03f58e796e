// The garbage-collection side of the owning handle wrappers: each makes sure the native memory it
// holds is destroyed when the wrapper is collected without an explicit Dispose.
using System;

internal partial class DisposableClassSetHandle
{
	/// <summary>
	/// The collector runs this only for a wrapper that no one disposed. Passing false to Dispose is
	/// what tells this path apart from an explicit Dispose call.
	/// </summary>
	~DisposableClassSetHandle()
	{
		Dispose(false);
	}

	/// <summary>
	/// The operator is explicit, so a wrapper must be cast to be tested. The answer comes from
	/// op_Implicit, and casting a null wrapper throws NullReferenceException instead of giving
	/// false.
	/// </summary>
	public static explicit operator bool(DisposableClassSetHandle Handle)
	{
		return Handle.op_Implicit();
	}
}

internal partial class DisposableBrowsableTypeToClassMapHandle
{
	~DisposableBrowsableTypeToClassMapHandle()
	{
		Dispose(false);
	}
}

internal partial class DisposableClassToBrowsableTypeMapHandle
{
	~DisposableClassToBrowsableTypeMapHandle()
	{
		Dispose(false);
	}
}

internal partial class DisposableObjectListHandle
{
	~DisposableObjectListHandle()
	{
		Dispose(false);
	}

	public static explicit operator bool(DisposableObjectListHandle Handle)
	{
		return Handle.op_Implicit();
	}
}

internal partial class DisposableAssetNameListHandle
{
	~DisposableAssetNameListHandle()
	{
		Dispose(false);
	}
}

internal partial class DisposableLoadedAssetNameListHandle
{
	~DisposableLoadedAssetNameListHandle()
	{
		Dispose(false);
	}
}

internal partial class DisposablePackageListHandle
{
	~DisposablePackageListHandle()
	{
		Dispose(false);
	}

	public static explicit operator bool(DisposablePackageListHandle Handle)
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

	/// <summary>
	/// Native memory is released by the same routine as managed resources, so both disposal paths
	/// end in DisposeManaged.
	/// </summary>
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

	/// <summary>
	/// Releases the native pointer this wrapper targets. NativeTargetDisposable takes the same step
	/// in its own ResetAsGCDisposal.
	/// </summary>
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
	/// <summary>Frees native memory.</summary>
	internal static void DeleteNativePointer(void* InNativePointer)
	{
		delete(InNativePointer);
	}
}
