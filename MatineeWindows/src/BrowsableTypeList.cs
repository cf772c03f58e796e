using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
using System.Runtime.ConstrainedExecution;

internal partial class BrowsableTypeList : BrowsableTypeListHandle, IDisposable
{
#region Protection
	private unsafe void DisposeManaged()
	{
		// DestroyResourceTypeList runs before delete. Clearing the pointer afterwards makes a second dispose do
		// nothing.
		ResourceTypeList* Instance = NativePointer;
		if( Instance != null )
		{
			Module1.DestroyResourceTypeList( Instance );
			Module1.delete( (void*)Instance );
		}
		NativePointer = null;
	}
#endregion Protection

	public override unsafe void Reset(ResourceTypeList* InNativePointer)
	{
		// if new ptr is not the same as the owned ptr, destroy the owned ptr and take ownership of the new ptr instead
		if( InNativePointer != NativePointer )
		{
			// Passing null frees the owned list and leaves the handle empty.
			ResourceTypeList* NativeToDelete = NativePointer;
			if( NativeToDelete != null )
			{
				Module1.DestroyResourceTypeList( NativeToDelete );
				Module1.delete( (void*)NativeToDelete );
			}
			NativePointer = InNativePointer;
		}
	}

#region IDisposable Members

	protected virtual void Dispose([MarshalAs( UnmanagedType.U1 )] bool bDisposing)
	{
		if( bDisposing == true )
		{
			// here we dispose of all managed members
			DisposeManaged();
		}
		else
		{
			// here we dispose of all unmanaged members
			DisposeUnmanaged();
		}
	}

	public void Dispose()
	{
		// Releases the owned list, then skips finalization because nothing is left to free.
		Dispose( true );
		System.GC.SuppressFinalize( this );
	}

#endregion IDisposable Members
}
