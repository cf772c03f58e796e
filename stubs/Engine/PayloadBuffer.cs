// Stand-in for the host's byte array (TArray<BYTE>) that it hands the module to fill or read:
// element data, count and capacity, and the functions the module calls on it. Memory comes from
// Marshal.AllocHGlobal; DestroyPayload frees it.
using System;
using System.Runtime.InteropServices;

/// <summary>The host's byte array: element data, count (ArrayNum) and capacity.</summary>
[StructLayout(LayoutKind.Explicit, Size = 16)]
public unsafe struct PayloadBuffer
{
	[FieldOffset(0)] public byte* Data;
	[FieldOffset(8)] public int ArrayNum;
	[FieldOffset(12)] public int ArrayMax;
}

internal partial class Module1
{
	/// <summary>Sets the count to NewNum bytes, growing the storage when needed; the bytes kept keep their values.</summary>
	internal static unsafe void ResizePayload(PayloadBuffer* InPayload, int NewNum)
	{
		if (NewNum > InPayload->ArrayMax)
		{
			InPayload->Data = (byte*)((InPayload->Data == null) ? Marshal.AllocHGlobal(NewNum) : Marshal.ReAllocHGlobal((IntPtr)InPayload->Data, (IntPtr)NewNum));
			InPayload->ArrayMax = NewNum;
		}
		InPayload->ArrayNum = NewNum;
	}

	/// <summary>Sets the first Count bytes to zero.</summary>
	internal static unsafe void ResetPayload(PayloadBuffer* InPayload, int Count)
	{
		for (int Index = 0; Index < Count && Index < InPayload->ArrayNum; Index++)
		{
			InPayload->Data[Index] = 0;
		}
	}

	internal static unsafe byte* GetPayloadData(PayloadBuffer* InPayload)
	{
		return InPayload->Data;
	}

	internal static unsafe byte* GetPayloadElement(PayloadBuffer* InPayload, int Index)
	{
		if (Index < 0 || Index >= InPayload->ArrayNum)
		{
			throw new IndexOutOfRangeException();
		}
		return InPayload->Data + Index;
	}

	/// <summary>Empties the array and frees its storage (the host's TArray destructor).</summary>
	internal static unsafe void DestroyPayload(PayloadBuffer* InPayload)
	{
		if (InPayload->Data != null)
		{
			Marshal.FreeHGlobal((IntPtr)InPayload->Data);
		}
		InPayload->Data = null;
		InPayload->ArrayNum = 0;
		InPayload->ArrayMax = 0;
	}
}
