// Stand-in for the editor's native host: its lists (the TArray-shaped containers the module holds
// through the NativeHandle* wrappers: class sets, object lists, package lists, ...). Each is a plain
// array of pointers: element data at 0, count at 8, capacity at 12. Memory comes from
// Marshal.AllocHGlobal.
using System;
using System.Runtime.InteropServices;

/// <summary>The host's list layout: element data, count and capacity. 16 bytes.</summary>
[StructLayout(LayoutKind.Explicit, Size = 16)]
public unsafe struct NativePointerList
{
	[FieldOffset(0)] public void** Data;
	[FieldOffset(8)] public int Num;
	[FieldOffset(12)] public int Max;
}

/// <summary>A list of native objects (released by ReleaseFirstNativeHandle).</summary>
[StructLayout(LayoutKind.Explicit, Size = 16)]
public unsafe struct NativeHandleA
{
	[FieldOffset(0)] public void** Data;
	[FieldOffset(8)] public int Num;
	[FieldOffset(12)] public int Max;
}

/// <summary>A list of native objects (released by ReleaseSecondNativeHandle).</summary>
[StructLayout(LayoutKind.Explicit, Size = 16)]
public unsafe struct NativeHandleB
{
	[FieldOffset(0)] public void** Data;
	[FieldOffset(8)] public int Num;
	[FieldOffset(12)] public int Max;
}

/// <summary>A list of native objects (released by ReleaseThirdNativeHandle).</summary>
[StructLayout(LayoutKind.Explicit, Size = 16)]
public unsafe struct NativeHandleC
{
	[FieldOffset(0)] public void** Data;
	[FieldOffset(8)] public int Num;
	[FieldOffset(12)] public int Max;
}

/// <summary>What the lists A, B and C are released as (ReleaseNativeObject): the same list layout.</summary>
[StructLayout(LayoutKind.Explicit, Size = 16)]
public unsafe struct NativeObjectBase
{
	[FieldOffset(0)] public void** Data;
	[FieldOffset(8)] public int Num;
	[FieldOffset(12)] public int Max;
}

/// <summary>A set of classes (UClass*), held by ClassSetHandle.</summary>
[StructLayout(LayoutKind.Explicit, Size = 16)]
public unsafe struct ClassSet
{
	[FieldOffset(0)] public void** Data;
	[FieldOffset(8)] public int Num;
	[FieldOffset(12)] public int Max;
}

/// <summary>A native map, torn down as NativeMapData (same layout).</summary>
[StructLayout(LayoutKind.Explicit, Size = 16)]
public unsafe struct BrowsableTypeToClassMap
{
	[FieldOffset(0)] public void** Data;
	[FieldOffset(8)] public int Num;
	[FieldOffset(12)] public int Max;
}

/// <summary>A list of object types, torn down as NativeSetData (same layout).</summary>
[StructLayout(LayoutKind.Explicit, Size = 16)]
public unsafe struct ClassToBrowsableTypeMap
{
	[FieldOffset(0)] public void** Data;
	[FieldOffset(8)] public int Num;
	[FieldOffset(12)] public int Max;
}

/// <summary>A list of objects (UObject*).</summary>
[StructLayout(LayoutKind.Explicit, Size = 16)]
public unsafe struct ObjectList
{
	[FieldOffset(0)] public void** Data;
	[FieldOffset(8)] public int Num;
	[FieldOffset(12)] public int Max;
}

/// <summary>A list of asset names, held by AssetNameListHandle.</summary>
[StructLayout(LayoutKind.Explicit, Size = 16)]
public unsafe struct AssetNameList
{
	[FieldOffset(0)] public void** Data;
	[FieldOffset(8)] public int Num;
	[FieldOffset(12)] public int Max;
}

/// <summary>A list of loaded asset names, held by LoadedAssetNameListHandle.</summary>
[StructLayout(LayoutKind.Explicit, Size = 16)]
public unsafe struct LoadedAssetNameList
{
	[FieldOffset(0)] public void** Data;
	[FieldOffset(8)] public int Num;
	[FieldOffset(12)] public int Max;
}

/// <summary>A list of names; AssetNameListHandle's lists are read as one.</summary>
[StructLayout(LayoutKind.Explicit, Size = 16)]
public unsafe struct NameEntry
{
	[FieldOffset(0)] public void** Data;
	[FieldOffset(8)] public int Num;
	[FieldOffset(12)] public int Max;
}

/// <summary>A list of packages (UPackage*).</summary>
[StructLayout(LayoutKind.Explicit, Size = 16)]
public unsafe struct PackageList
{
	[FieldOffset(0)] public void** Data;
	[FieldOffset(8)] public int Num;
	[FieldOffset(12)] public int Max;
}

internal unsafe partial class Module1
{
	internal static int NumObjects(ObjectList* List)
	{
		return List->Num;
	}

	/// <summary>Empties the list, keeping room for Slack elements.</summary>
	internal static void EmptyObjects(ObjectList* List, int Slack)
	{
		EmptyList(List, Slack);
	}

	/// <summary>Removes the last object and returns it.</summary>
	internal static UObject* PopObject(ObjectList* List)
	{
		List->Num--;
		return (UObject*)List->Data[List->Num];
	}

	internal static int NumNames(NameEntry* List)
	{
		return List->Num;
	}

	internal static int NumPackages(PackageList* List)
	{
		return List->Num;
	}

	internal static UPackage** GetPackageAt(PackageList* List, int Index)
	{
		return (UPackage**)List->Data + Index;
	}

	internal static UPackage** GetPackageElement(PackageList* List, int Index)
	{
		return (UPackage**)List->Data + Index;
	}

	internal static void EmptyPackages(PackageList* List, int Slack)
	{
		EmptyList(List, Slack);
	}

	internal static int NumClasses(ClassSet* List)
	{
		return List->Num;
	}

	internal static UClass** GetClassAt(ClassSet* List, int Index)
	{
		return (UClass**)List->Data + Index;
	}

	internal static int NumBrowsableTypes(ResourceTypeList* List)
	{
		return List->Num;
	}

	/// <summary>The browsable type objects, one per entry.</summary>
	internal static UObject** GetBrowsableTypeAt(ResourceTypeList* List, int Index)
	{
		return (UObject**)List->Data + Index;
	}

	internal static FString* GetStringAt(FStringArray* List, int Index)
	{
		return GetFStringArrayElement(List, Index);
	}

	/// <summary>Removes every element; the storage is freed unless Slack elements are to be kept.</summary>
	private static void EmptyList(void* List, int Slack)
	{
		NativePointerList* Target = (NativePointerList*)List;
		Target->Num = 0;
		if (Slack == 0 && Target->Data != null)
		{
			Marshal.FreeHGlobal((IntPtr)Target->Data);
			Target->Data = null;
			Target->Max = 0;
		}
	}
}
