// Stand-in for the editor's native host: what the consolidate window asks of it, an object's class
// and adding an object to an object list (list storage from Marshal.AllocHGlobal, as DestroyHostList
// frees it).
using System;
using System.Runtime.InteropServices;

internal partial class Module1
{
	/// <summary>An object's class: the pointer at offset 48, between its flags (32) and its name (68).</summary>
	internal static unsafe UClass* GetObjectClass(UObject* Object)
	{
		return *(UClass**)((byte*)Object + 48);
	}

	/// <summary>Adds an object at the end of the list, growing its storage when it is full.</summary>
	internal static unsafe void AppendObject(ObjectList* List, UObject* Object)
	{
		if (List->Num == List->Max)
		{
			List->Max = List->Max * 2 + 4;
			IntPtr Size = (IntPtr)(List->Max * sizeof(void*));
			List->Data = (void**)(List->Data == null ? Marshal.AllocHGlobal(Size) : Marshal.ReAllocHGlobal((IntPtr)List->Data, Size));
		}
		List->Data[List->Num] = Object;
		List->Num++;
	}
}
