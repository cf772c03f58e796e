/*
 * Wraps a raw ClassSet pointer without owning it. Get returns the pointer, and op_Implicit and
 * IsValid both report whether it is non-null.
 */
using System.Runtime.CompilerServices;
using System.Security;
using System.Runtime.ConstrainedExecution;

internal class ClassSetHandle
{
	protected unsafe ClassSet* NativePointer;

	public unsafe ClassSetHandle()
	{
		NativePointer = null;
	}
	public unsafe bool op_Implicit()
	{
		return NativePointer != null;
	}
	// explicit conversion
	public unsafe ClassSet* Get()
	{
		return NativePointer;
	}
	// verifying for the presence of the data
	public unsafe bool IsValid()
	{
		return NativePointer != null;
	}
	/// <summary>
	/// Overwrites the pointer without freeing the old one. It is virtual so a subclass can add
	/// ownership.
	/// </summary>
	public virtual unsafe void Reset(ClassSet* InNativePointer)
	{
		NativePointer = InNativePointer;
	}
}
