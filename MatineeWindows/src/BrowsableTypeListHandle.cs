/*
 * Holds a raw ResourceTypeList pointer without owning it. Reset only overwrites the pointer, and
 * BrowsableTypeList overrides Reset to free the old one.
 */
using System.Runtime.CompilerServices;
using System.Security;
using System.Runtime.ConstrainedExecution;

internal class BrowsableTypeListHandle
{
	protected unsafe ResourceTypeList* NativePointer;

	public unsafe BrowsableTypeListHandle()
	{
		NativePointer = null;
	}

	public unsafe bool IsValid()
	{
		return NativePointer != null;
	}

	public unsafe ResourceTypeList* Get()
	{
		return NativePointer;
	}

	public virtual unsafe void Reset(ResourceTypeList* InNativePointer)
	{
		NativePointer = InNativePointer;
	}
}
