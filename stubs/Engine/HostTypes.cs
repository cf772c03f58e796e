// Stand-in for the editor's native host: its object types (UObject, UPackage, UClass), GUIDs, the
// editor's callback events, and the destructors of the host's structs that the module calls.
// Just the layout and behaviour the module's code reads.
using System;
using System.Runtime.InteropServices;

/// <summary>The editor's callback events that the module's windows listen to.</summary>
public enum ECallbackEventType
{
	SelectionChanged,
	PreGarbageCollection,
	PostGarbageCollection,
	DisableEditorWindows,
	EnableEditorWindows,
	RefreshEditor,
	ObjectPropertyChanged,
	Event_PreModal,
	Event_PostModal,
	Event_MapChange,
	Event_WorldChange,
	Event_LevelAdded,
}

/// <summary>The base of the host's objects: object flags at 32, the object's name at 68.</summary>
[StructLayout(LayoutKind.Explicit, Size = 224)]
public unsafe struct UObject
{
	[FieldOffset(32)] public ulong ObjectFlags;
	[FieldOffset(68)] public FString Name;
}

/// <summary>A class object; same layout as UObject (its name at 68).</summary>
[StructLayout(LayoutKind.Explicit, Size = 224)]
public unsafe struct UClass
{
	[FieldOffset(32)] public ulong ObjectFlags;
	[FieldOffset(68)] public FString Name;
}

/// <summary>A package: a UObject whose package flags sit at offset 220.</summary>
[StructLayout(LayoutKind.Explicit, Size = 224)]
public unsafe struct UPackage
{
	[FieldOffset(32)] public ulong ObjectFlags;
	[FieldOffset(68)] public FString Name;
	[FieldOffset(220)] public int PackageFlags;
}

/// <summary>A native GUID: a 32-bit value, two 16-bit values, eight bytes.</summary>
[StructLayout(LayoutKind.Sequential, Size = 16)]
public struct _GUID
{
	public uint Data1;
	public ushort Data2;
	public ushort Data3;
	public ulong Data4;
}

/// <summary>A color stored B, G, R, A.</summary>
[StructLayout(LayoutKind.Sequential, Size = 4)]
public struct FColor
{
	public byte B;
	public byte G;
	public byte R;
	public byte A;
}

/// <summary>The engine's four-lane vector register.</summary>
public struct VectorRegister
{
	public float X;
	public float Y;
	public float Z;
	public float W;
}

// The host's containers below share the list layout: element data at 0, count at 8, capacity at 12.

/// <summary>The browsable resource types (released by DestroyResourceTypeList).</summary>
[StructLayout(LayoutKind.Explicit, Size = 16)]
public unsafe struct ResourceTypeList
{
	[FieldOffset(0)] public void* Data;
	[FieldOffset(8)] public int Num;
	[FieldOffset(12)] public int Max;
}

/// <summary>A native map's storage (released by DestroyNativeMapData).</summary>
[StructLayout(LayoutKind.Explicit, Size = 16)]
public unsafe struct NativeMapData
{
	[FieldOffset(0)] public void* Data;
	[FieldOffset(8)] public int Num;
	[FieldOffset(12)] public int Max;
}

/// <summary>A native set's storage (released by DestroyNativeSetData).</summary>
[StructLayout(LayoutKind.Explicit, Size = 16)]
public unsafe struct NativeSetData
{
	[FieldOffset(0)] public void* Data;
	[FieldOffset(8)] public int Num;
	[FieldOffset(12)] public int Max;
}

/// <summary>Storage laid out as NativeSetData.</summary>
[StructLayout(LayoutKind.Explicit, Size = 16)]
public unsafe struct NativeResourceCoz
{
	[FieldOffset(0)] public void* Data;
	[FieldOffset(8)] public int Num;
	[FieldOffset(12)] public int Max;
}

/// <summary>Storage laid out as NativeSetData.</summary>
[StructLayout(LayoutKind.Explicit, Size = 16)]
public unsafe struct NativeResourceChm
{
	[FieldOffset(0)] public void* Data;
	[FieldOffset(8)] public int Num;
	[FieldOffset(12)] public int Max;
}

/// <summary>Storage laid out as NativeMapData.</summary>
[StructLayout(LayoutKind.Explicit, Size = 16)]
public unsafe struct NativeResourceCpa
{
	[FieldOffset(0)] public void* Data;
	[FieldOffset(8)] public int Num;
	[FieldOffset(12)] public int Max;
}

/// <summary>Storage laid out as NativeMapData.</summary>
[StructLayout(LayoutKind.Explicit, Size = 16)]
public unsafe struct NativeResourceChp
{
	[FieldOffset(0)] public void* Data;
	[FieldOffset(8)] public int Num;
	[FieldOffset(12)] public int Max;
}

/// <summary>A node-graph pin's native data (released by DeleteNativeHandleStruct).</summary>
[StructLayout(LayoutKind.Explicit, Size = 16)]
public unsafe struct NativeHandleStruct
{
	[FieldOffset(0)] public void* Data;
	[FieldOffset(8)] public int Num;
	[FieldOffset(12)] public int Max;
}

/// <summary>A node-graph pin target's native data (released by DeleteNativeTargetStruct).</summary>
[StructLayout(LayoutKind.Explicit, Size = 16)]
public unsafe struct NativeTargetStruct
{
	[FieldOffset(0)] public void* Data;
	[FieldOffset(8)] public int Num;
	[FieldOffset(12)] public int Max;
}

/// <summary>Storage released by DestroyCpj.</summary>
[StructLayout(LayoutKind.Explicit, Size = 16)]
public unsafe struct NativeResourceSa
{
	[FieldOffset(0)] public void* Data;
	[FieldOffset(8)] public int Num;
	[FieldOffset(12)] public int Max;
}

/// <summary>Storage released by DestroyNativeResourceBjc.</summary>
[StructLayout(LayoutKind.Explicit, Size = 16)]
public unsafe struct NativeResourceBjc
{
	[FieldOffset(0)] public void* Data;
	[FieldOffset(8)] public int Num;
	[FieldOffset(12)] public int Max;
}

/// <summary>Storage released by DestroyNativeResourceCvp.</summary>
[StructLayout(LayoutKind.Explicit, Size = 16)]
public unsafe struct NativeResourceCvp
{
	[FieldOffset(0)] public void* Data;
	[FieldOffset(8)] public int Num;
	[FieldOffset(12)] public int Max;
}

/// <summary>Storage released by DestroyNativeResourceDfr.</summary>
[StructLayout(LayoutKind.Explicit, Size = 16)]
public unsafe struct NativeResourceDfr
{
	[FieldOffset(0)] public void* Data;
	[FieldOffset(8)] public int Num;
	[FieldOffset(12)] public int Max;
}

/// <summary>Storage released by DestroyNativeResourceCkn.</summary>
[StructLayout(LayoutKind.Explicit, Size = 16)]
public unsafe struct NativeResourceCkn
{
	[FieldOffset(0)] public void* Data;
	[FieldOffset(8)] public int Num;
	[FieldOffset(12)] public int Max;
}

/// <summary>Storage released by DestroyNativeResourceCks.</summary>
[StructLayout(LayoutKind.Explicit, Size = 16)]
public unsafe struct NativeResourceCks
{
	[FieldOffset(0)] public void* Data;
	[FieldOffset(8)] public int Num;
	[FieldOffset(12)] public int Max;
}

/// <summary>Storage released by DestroyNativeResourceCkw.</summary>
[StructLayout(LayoutKind.Explicit, Size = 16)]
public unsafe struct NativeResourceCkw
{
	[FieldOffset(0)] public void* Data;
	[FieldOffset(8)] public int Num;
	[FieldOffset(12)] public int Max;
}

/// <summary>Storage released by DestroyNativeResourceClb.</summary>
[StructLayout(LayoutKind.Explicit, Size = 16)]
public unsafe struct NativeResourceClb
{
	[FieldOffset(0)] public void* Data;
	[FieldOffset(8)] public int Num;
	[FieldOffset(12)] public int Max;
}

/// <summary>A chain of script tokens.</summary>
[StructLayout(LayoutKind.Explicit, Size = 16)]
public unsafe struct TokenChainData
{
	[FieldOffset(0)] public void* Data;
	[FieldOffset(8)] public int Num;
	[FieldOffset(12)] public int Max;
}

/// <summary>A chain of script tokens, laid out as TokenChainData.</summary>
[StructLayout(LayoutKind.Explicit, Size = 16)]
public unsafe struct FTokenChain
{
	[FieldOffset(0)] public void* Data;
	[FieldOffset(8)] public int Num;
	[FieldOffset(12)] public int Max;
}

/// <summary>A block of compiler data.</summary>
[StructLayout(LayoutKind.Explicit, Size = 16)]
public unsafe struct DataChunk
{
	[FieldOffset(0)] public void* Data;
	[FieldOffset(8)] public int Num;
	[FieldOffset(12)] public int Max;
}

/// <summary>The compiler's property store, laid out as DataChunk.</summary>
[StructLayout(LayoutKind.Explicit, Size = 16)]
public unsafe struct PropertyStorage
{
	[FieldOffset(0)] public void* Data;
	[FieldOffset(8)] public int Num;
	[FieldOffset(12)] public int Max;
}

/// <summary>Property data, laid out as PropertyStorage.</summary>
[StructLayout(LayoutKind.Explicit, Size = 16)]
public unsafe struct FPropertyData
{
	[FieldOffset(0)] public void* Data;
	[FieldOffset(8)] public int Num;
	[FieldOffset(12)] public int Max;
}

/// <summary>Compiler data laid out as DataChunk.</summary>
[StructLayout(LayoutKind.Explicit, Size = 16)]
public unsafe struct DataBlock
{
	[FieldOffset(0)] public void* Data;
	[FieldOffset(8)] public int Num;
	[FieldOffset(12)] public int Max;
}

/// <summary>The compiler's field store.</summary>
[StructLayout(LayoutKind.Explicit, Size = 16)]
public unsafe struct FieldStorage
{
	[FieldOffset(0)] public void* Data;
	[FieldOffset(8)] public int Num;
	[FieldOffset(12)] public int Max;
}

/// <summary>The compiler's second field store.</summary>
[StructLayout(LayoutKind.Explicit, Size = 16)]
public unsafe struct FieldStorageAlt
{
	[FieldOffset(0)] public void* Data;
	[FieldOffset(8)] public int Num;
	[FieldOffset(12)] public int Max;
}

/// <summary>Field data laid out as FieldStorage.</summary>
[StructLayout(LayoutKind.Explicit, Size = 16)]
public unsafe struct FieldDataA
{
	[FieldOffset(0)] public void* Data;
	[FieldOffset(8)] public int Num;
	[FieldOffset(12)] public int Max;
}

/// <summary>Field data laid out as FieldStorage.</summary>
[StructLayout(LayoutKind.Explicit, Size = 16)]
public unsafe struct FieldDataB
{
	[FieldOffset(0)] public void* Data;
	[FieldOffset(8)] public int Num;
	[FieldOffset(12)] public int Max;
}

/// <summary>Field data laid out as FieldStorageAlt.</summary>
[StructLayout(LayoutKind.Explicit, Size = 16)]
public unsafe struct FieldDataD
{
	[FieldOffset(0)] public void* Data;
	[FieldOffset(8)] public int Num;
	[FieldOffset(12)] public int Max;
}

/// <summary>Field data laid out as FieldStorageAlt.</summary>
[StructLayout(LayoutKind.Explicit, Size = 16)]
public unsafe struct FieldDataE
{
	[FieldOffset(0)] public void* Data;
	[FieldOffset(8)] public int Num;
	[FieldOffset(12)] public int Max;
}

/// <summary>The compiler's metadata storage.</summary>
[StructLayout(LayoutKind.Explicit, Size = 16)]
public unsafe struct MetadataBlock
{
	[FieldOffset(0)] public void* Data;
	[FieldOffset(8)] public int Num;
	[FieldOffset(12)] public int Max;
}

/// <summary>Metadata laid out as MetadataBlock.</summary>
[StructLayout(LayoutKind.Explicit, Size = 16)]
public unsafe struct MetadataStore
{
	[FieldOffset(0)] public void* Data;
	[FieldOffset(8)] public int Num;
	[FieldOffset(12)] public int Max;
}

/// <summary>Metadata laid out as MetadataBlock.</summary>
[StructLayout(LayoutKind.Explicit, Size = 16)]
public unsafe struct MetadataStoreB
{
	[FieldOffset(0)] public void* Data;
	[FieldOffset(8)] public int Num;
	[FieldOffset(12)] public int Max;
}

/// <summary>The compiler's metadata, laid out as MetadataStore.</summary>
[StructLayout(LayoutKind.Explicit, Size = 16)]
public unsafe struct FCompilerMetadataManager
{
	[FieldOffset(0)] public void* Data;
	[FieldOffset(8)] public int Num;
	[FieldOffset(12)] public int Max;
}

/// <summary>A default parameter value (released by DestroyDefaultParameterValue).</summary>
[StructLayout(LayoutKind.Explicit, Size = 16)]
public unsafe struct FDefaultParameterValue
{
	[FieldOffset(0)] public void* Data;
	[FieldOffset(8)] public int Num;
	[FieldOffset(12)] public int Max;
}

/// <summary>Compiler data laid out as DataChunk; its map pairs hold a NativeResourceCkn at 4.</summary>
[StructLayout(LayoutKind.Explicit, Size = 16)]
public unsafe struct DataSegment
{
	[FieldOffset(0)] public void* Data;
	[FieldOffset(8)] public int Num;
	[FieldOffset(12)] public int Max;

	[StructLayout(LayoutKind.Explicit, Size = 20)]
	public struct FPair
	{
		[FieldOffset(0)] public int Key;
	}
}

/// <summary>Field data laid out as FieldStorage; its map pairs hold a NativeResourceCks at 4.</summary>
[StructLayout(LayoutKind.Explicit, Size = 16)]
public unsafe struct FieldDataC
{
	[FieldOffset(0)] public void* Data;
	[FieldOffset(8)] public int Num;
	[FieldOffset(12)] public int Max;

	[StructLayout(LayoutKind.Explicit, Size = 20)]
	public struct FPair
	{
		[FieldOffset(0)] public int Key;
	}
}

/// <summary>Field data laid out as FieldStorageAlt; its map pairs hold a NativeResourceCkw at 4.</summary>
[StructLayout(LayoutKind.Explicit, Size = 16)]
public unsafe struct FieldDataF
{
	[FieldOffset(0)] public void* Data;
	[FieldOffset(8)] public int Num;
	[FieldOffset(12)] public int Max;

	[StructLayout(LayoutKind.Explicit, Size = 20)]
	public struct FPair
	{
		[FieldOffset(0)] public int Key;
	}
}

/// <summary>Metadata laid out as MetadataBlock; its map pairs hold a NativeResourceClb at 4.</summary>
[StructLayout(LayoutKind.Explicit, Size = 16)]
public unsafe struct MetadataStoreC
{
	[FieldOffset(0)] public void* Data;
	[FieldOffset(8)] public int Num;
	[FieldOffset(12)] public int Max;

	[StructLayout(LayoutKind.Explicit, Size = 20)]
	public struct FPair
	{
		[FieldOffset(0)] public int Key;
	}
}

/// <summary>A script token: plain data, 4240 bytes.</summary>
[StructLayout(LayoutKind.Explicit, Size = 4240)]
public struct FToken
{
	[FieldOffset(0)] public int TokenType;
}

/// <summary>A function's token (at 0) and six ints (4240 to 4260).</summary>
[StructLayout(LayoutKind.Explicit, Size = 4264)]
public struct FFuncInfo
{
	[FieldOffset(0)] public FToken Token;
}

/// <summary>A compiled function: its FFuncInfo, a token at 4264, property stores at 8508 and 8568.</summary>
[StructLayout(LayoutKind.Explicit, Size = 8584)]
public struct FFunctionData
{
	[FieldOffset(0)] public FFuncInfo FuncInfo;
}

/// <summary>A command an object type supports: its ID (-1 for a separator), parent's position, name (an FString at 8), enabled flag.</summary>
[StructLayout(LayoutKind.Explicit, Size = 24)]
public unsafe struct FObjectSupportedCommandType
{
	[FieldOffset(0)] public int ID;
	[FieldOffset(4)] public int ParentId;
	[FieldOffset(8)] public FString DisplayName;
	[FieldOffset(20)] public uint bIsEnabled;
}

/// <summary>A selected asset: its name (an FString) at 4.</summary>
[StructLayout(LayoutKind.Explicit, Size = 16)]
public struct FSelectedAssetInfo
{
	[FieldOffset(0)] public int Flags;
}

/// <summary>A path cost entry: an FStringNoInit at 0.</summary>
[StructLayout(LayoutKind.Explicit, Size = 16)]
public unsafe struct FDebugNavCost
{
	[FieldOffset(0)] public FStringNoInit Desc;
}

/// <summary>A path step; its end holds a NativeResourceBjc at 8.</summary>
public struct FPathStep
{
	[StructLayout(LayoutKind.Explicit, Size = 24)]
	public unsafe struct FPathEnd
	{
		[FieldOffset(8)] public NativeResourceBjc Steps;
	}
}

/// <summary>A base class whose first member is an FString.</summary>
[StructLayout(LayoutKind.Explicit, Size = 12)]
public unsafe struct FMultipleInheritanceBaseClass
{
	[FieldOffset(0)] public FString Name;
}

/// <summary>The editor's heap allocator; each of its element storages is a pointer to the elements.</summary>
public struct FHeapAllocator
{
	[StructLayout(LayoutKind.Explicit, Size = 8)]
	public unsafe struct ForAnyElementType
	{
		[FieldOffset(0)] public void* Data;
	}

	[StructLayout(LayoutKind.Explicit, Size = 8)]
	public unsafe struct jw
	{
		[FieldOffset(0)] public void* Data;
	}

	[StructLayout(LayoutKind.Explicit, Size = 8)]
	public unsafe struct jx
	{
		[FieldOffset(0)] public void* Data;
	}
}

/// <summary>A name map; its pairs hold an FString at 8.</summary>
public struct oc
{
	[StructLayout(LayoutKind.Explicit, Size = 20)]
	public unsafe struct FPair
	{
		[FieldOffset(8)] public FString Value;
	}
}

/// <summary>A container whose storage (cpj) is released by DestroyCpj.</summary>
public struct cpi
{
	[StructLayout(LayoutKind.Explicit, Size = 16)]
	public unsafe struct cpj
	{
		[FieldOffset(0)] public void* Data;
		[FieldOffset(8)] public int Num;
		[FieldOffset(12)] public int Max;
	}
}

/// <summary>The editor's build tools.</summary>
public struct FEditorBuildUtils
{
	/// <summary>Automated build settings: a string at 28.</summary>
	[StructLayout(LayoutKind.Explicit, Size = 40)]
	public unsafe struct FEditorAutomatedBuildSettings
	{
		[FieldOffset(28)] public FString ChangeDescription;
	}
}

/// <summary>Win32's exception information: the exception record pointer first.</summary>
[StructLayout(LayoutKind.Sequential)]
public unsafe struct _EXCEPTION_POINTERS
{
	public void* ExceptionRecord;
	public void* ContextRecord;
}

/// <summary>A landscape layer's thumbnail entry: the layer name first.</summary>
[StructLayout(LayoutKind.Explicit, Size = 24)]
public unsafe struct FLandscapeLayerThumbnailInfo
{
	[FieldOffset(0)] public FString LayerName;
	[FieldOffset(16)] public void* Thumbnail;
}

/// <summary>One of the color picker's color lists: element data and count (12 bytes).</summary>
[StructLayout(LayoutKind.Explicit, Size = 12)]
public unsafe struct PickColorSectionA
{
	[FieldOffset(0)] public void** Data;
	[FieldOffset(8)] public int Num;
}

[StructLayout(LayoutKind.Explicit, Size = 12)]
public unsafe struct PickColorSectionB
{
	[FieldOffset(0)] public void** Data;
	[FieldOffset(8)] public int Num;
}

[StructLayout(LayoutKind.Explicit, Size = 12)]
public unsafe struct PickColorSectionC
{
	[FieldOffset(0)] public void** Data;
	[FieldOffset(8)] public int Num;
}

[StructLayout(LayoutKind.Explicit, Size = 12)]
public unsafe struct PickColorSectionD
{
	[FieldOffset(0)] public void** Data;
	[FieldOffset(8)] public int Num;
}

/// <summary>
/// What the color picker edits: two leading ints, four color lists (at 8, 20, 32, 44), the objects to
/// refresh (an ObjectList at 56) and two ints at 68 and 72.
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 76)]
public unsafe struct FPickColorStruct
{
	[FieldOffset(0)] public int Flags;
	[FieldOffset(4)] public int bModal;
	[FieldOffset(8)] public PickColorSectionA DWORDColorArray;
	[FieldOffset(20)] public PickColorSectionB FLOATColorArray;
	[FieldOffset(32)] public PickColorSectionC PartialFLOATColorArray;
	[FieldOffset(44)] public PickColorSectionD FColorArray;
	[FieldOffset(56)] public ObjectList RefreshWindows;
	[FieldOffset(72)] public int bSendEventsOnlyOnMouseUp;
}

/// <summary>The base of the color picker's native panels (released by ReleaseNativeColorPanel).</summary>
[StructLayout(LayoutKind.Explicit, Size = 16)]
public unsafe struct NativeColorPanelBase
{
	[FieldOffset(0)] public void* Data;
	[FieldOffset(8)] public int Num;
	[FieldOffset(12)] public int Max;
}

[StructLayout(LayoutKind.Explicit, Size = 16)]
public unsafe struct ColorPanelHandleA
{
	[FieldOffset(0)] public void* Data;
}

[StructLayout(LayoutKind.Explicit, Size = 16)]
public unsafe struct ColorPanelHandleB
{
	[FieldOffset(0)] public void* Data;
}

[StructLayout(LayoutKind.Explicit, Size = 16)]
public unsafe struct ColorPanelHandleC
{
	[FieldOffset(0)] public void* Data;
}

[StructLayout(LayoutKind.Explicit, Size = 16)]
public unsafe struct ColorPanelHandleD
{
	[FieldOffset(0)] public void* Data;
}

/// <summary>The base of the host's slate handles (released by ReleaseNativeSlate).</summary>
[StructLayout(LayoutKind.Explicit, Size = 16)]
public unsafe struct NativeSlateBase
{
	[FieldOffset(0)] public void* Data;
	[FieldOffset(8)] public int Num;
	[FieldOffset(12)] public int Max;
}

[StructLayout(LayoutKind.Explicit, Size = 16)]
public unsafe struct SlateHandleA
{
	[FieldOffset(0)] public void* Data;
}

[StructLayout(LayoutKind.Explicit, Size = 16)]
public unsafe struct SlateHandleB
{
	[FieldOffset(0)] public void* Data;
}

[StructLayout(LayoutKind.Explicit, Size = 16)]
public unsafe struct SlateHandleC
{
	[FieldOffset(0)] public void* Data;
}

internal unsafe partial class Module1
{
	/// <summary>The engine's constant vector registers, filled by the module's static initializers.</summary>
	internal static VectorRegister ZeroRegister;
	internal static VectorRegister OneRegister;
	internal static VectorRegister UnitWRegister;
	internal static VectorRegister TinyEpsilonRegister;
	internal static VectorRegister HundredthRegister;
	internal static VectorRegister SignFlipWRegister;
	internal static VectorRegister HalfRegister;
	internal static VectorRegister NegativeXyzOneWRegister;
	internal static VectorRegister AlternatingSignsRegister;
	internal static VectorRegister PairedSignsRegister;
	internal static VectorRegister MixedSignsRegister;
	internal static VectorRegister EpsilonOneE05Register;
	internal static VectorRegister OnesRegister;
	internal static VectorRegister SavedRegister;
	internal static readonly VectorRegister SavedRegisterDefault = MakeVectorRegister(0f, 0f, 0f, 0f);

	internal static VectorRegister MakeVectorRegister(float X, float Y, float Z, float W)
	{
		VectorRegister Result;
		Result.X = X;
		Result.Y = Y;
		Result.Z = Z;
		Result.W = W;
		return Result;
	}

	/// <summary>The transient package: objects in it are never saved.</summary>
	private static UPackage* TransientPackage;

	internal static UPackage* GetTransientPackage()
	{
		if (TransientPackage == null)
		{
			TransientPackage = (UPackage*)Marshal.AllocHGlobal(sizeof(UPackage));
			*TransientPackage = default(UPackage);
		}
		return TransientPackage;
	}

	internal static uint HasAnyObjectFlags(UObject* Object, ulong Flags)
	{
		return (Object->ObjectFlags & Flags) != 0 ? 1u : 0u;
	}

	/// <summary>The class object behind a class reference; the host's classes are their own class objects.</summary>
	internal static UClass* ResolveClassObject(UClass* Class, uint Flags)
	{
		return Class;
	}

	/// <summary>The lists the host has destroyed, oldest first.</summary>
	internal static readonly System.Collections.Generic.List<IntPtr> DestroyedHostLists = new System.Collections.Generic.List<IntPtr>();

	/// <summary>Frees a host list's element storage (at 0) and empties it; the list itself stays.</summary>
	internal static void DestroyHostList(void* List)
	{
		lock (DestroyedHostLists)
		{
			DestroyedHostLists.Add((IntPtr)List);
		}
		void** Data = (void**)List;
		if (*Data != null)
		{
			Marshal.FreeHGlobal((IntPtr)(*Data));
		}
		*Data = null;
		*(int*)((byte*)List + 8) = 0;
		*(int*)((byte*)List + 12) = 0;
	}

	/// <summary>Makes Target a copy of Source (lists of pointers: data at 0, count at 8, capacity at 12).</summary>
	internal static void CopyHostList(void* Target, void* Source)
	{
		if (Target == Source)
		{
			return;
		}
		DestroyHostList(Target);
		int Num = *(int*)((byte*)Source + 8);
		int Max = *(int*)((byte*)Source + 12);
		if (Max > 0)
		{
			void** Data = (void**)Marshal.AllocHGlobal(Max * sizeof(void*));
			for (int Index = 0; Index < Num; Index++)
			{
				Data[Index] = (*(void***)Source)[Index];
			}
			*(void***)Target = Data;
		}
		*(int*)((byte*)Target + 8) = Num;
		*(int*)((byte*)Target + 12) = Max;
	}

	/// <summary>Copies one of the color picker's 12-byte color lists (data at 0, count at 8).</summary>
	private static void CopyPickColorSection(void* Target, void* Source)
	{
		DestroyPickColorSection(Target);
		int Num = *(int*)((byte*)Source + 8);
		void** Data = null;
		if (Num > 0)
		{
			Data = (void**)Marshal.AllocHGlobal(Num * sizeof(void*));
			for (int Index = 0; Index < Num; Index++)
			{
				Data[Index] = (*(void***)Source)[Index];
			}
		}
		*(void***)Target = Data;
		*(int*)((byte*)Target + 8) = Num;
	}

	/// <summary>Releases what a pick request owns (its four color lists and its object list), never the request itself.</summary>
	internal static void DestroyPickColorStruct(FPickColorStruct* PickColorData)
	{
		DestroyPickColorSection(&PickColorData->DWORDColorArray);
		DestroyPickColorSection(&PickColorData->FLOATColorArray);
		DestroyPickColorSection(&PickColorData->PartialFLOATColorArray);
		DestroyPickColorSection(&PickColorData->FColorArray);
		DestroyHostList(&PickColorData->RefreshWindows);
	}

	/// <summary>Frees one of the color picker's 12-byte color lists' storage and empties it.</summary>
	private static void DestroyPickColorSection(void* Section)
	{
		if (*(void**)Section != null)
		{
			Marshal.FreeHGlobal((IntPtr)(*(void**)Section));
		}
		*(void**)Section = null;
		*(int*)((byte*)Section + 8) = 0;
	}

	internal static void CopyPickColorSectionA(PickColorSectionA* Target, PickColorSectionA* Source) { CopyPickColorSection(Target, Source); }
	internal static void CopyPickColorSectionB(PickColorSectionB* Target, PickColorSectionB* Source) { CopyPickColorSection(Target, Source); }
	internal static void CopyPickColorSectionC(PickColorSectionC* Target, PickColorSectionC* Source) { CopyPickColorSection(Target, Source); }
	internal static void CopyPickColorSectionD(PickColorSectionD* Target, PickColorSectionD* Source) { CopyPickColorSection(Target, Source); }
	internal static void CopyObjectList(ObjectList* Target, ObjectList* Source) { CopyHostList(Target, Source); }

	// The destructors of the host's structs: each releases what the struct owns, never the struct itself.
	internal static void DestroyResourceTypeList(ResourceTypeList* List) { DestroyHostList(List); }
	internal static void DestroyClassSet(ClassSet* List) { DestroyHostList(List); }
	internal static void DestroyNativeMapData(NativeMapData* List) { DestroyHostList(List); }
	internal static void DestroyNativeSetData(NativeSetData* List) { DestroyHostList(List); }
	internal static void DestroyObjectList(ObjectList* List) { DestroyHostList(List); }
	internal static void DestroyAssetNameList(AssetNameList* List) { DestroyHostList(List); }
	internal static void DestroyPackageList(PackageList* List) { DestroyHostList(List); }
	internal static void DeleteNativeHandleStruct(NativeHandleStruct* List) { DestroyHostList(List); }
	internal static void DeleteNativeTargetStruct(NativeTargetStruct* List) { DestroyHostList(List); }
	internal static void DestroyDefaultParameterValue(FDefaultParameterValue* List) { DestroyHostList(List); }
	internal static void DestroyCpj(cpi.cpj* List) { DestroyHostList(List); }
	internal static void DestroyNativeResourceBjc(NativeResourceBjc* List) { DestroyHostList(List); }
	internal static void DestroyNativeResourceCvp(NativeResourceCvp* List) { DestroyHostList(List); }
	internal static void DestroyNativeResourceDfr(NativeResourceDfr* List) { DestroyHostList(List); }
	internal static void DestroyNativeResourceCkn(NativeResourceCkn* List) { DestroyHostList(List); }
	internal static void DestroyNativeResourceCks(NativeResourceCks* List) { DestroyHostList(List); }
	internal static void DestroyNativeResourceCkw(NativeResourceCkw* List) { DestroyHostList(List); }
	internal static void DestroyNativeResourceClb(NativeResourceClb* List) { DestroyHostList(List); }
	internal static void DestroyFStringNoInit(FStringNoInit* String) { DestroyFString((FString*)String); }
	internal static void DestroyLandscapeLayerThumbnailInfo(FLandscapeLayerThumbnailInfo* Info) { DestroyFString(&Info->LayerName); }
	internal static void ReleaseNativeObject(NativeObjectBase* List) { DestroyHostList(List); }
	internal static void ReleaseNativeColorPanel(NativeColorPanelBase* List) { DestroyHostList(List); }
	internal static void ReleaseNativeSlate(NativeSlateBase* List) { DestroyHostList(List); }
	internal static void DestroyTokenChainData(TokenChainData* List) { DestroyHostList(List); }
	internal static void DestroyDataChunk(DataChunk* List) { DestroyHostList(List); }
	internal static void DestroyFieldStorage(FieldStorage* List) { DestroyHostList(List); }
	internal static void DestroyFieldStorageAlt(FieldStorageAlt* List) { DestroyHostList(List); }
	internal static void DestroyMetadataBlock(MetadataBlock* List) { DestroyHostList(List); }

	internal static void FreeAllocatorData(FHeapAllocator.ForAnyElementType* Allocator)
	{
		if (Allocator->Data != null)
		{
			Marshal.FreeHGlobal((IntPtr)Allocator->Data);
		}
		Allocator->Data = null;
	}

	/// <summary>Destroys the list, and frees its memory too when bit 0 of Flags is set.</summary>
	internal static void* DestroyLoadedAssetNameList(LoadedAssetNameList* List, uint Flags)
	{
		DestroyHostList(List);
		if ((Flags & 1) != 0)
		{
			delete(List);
		}
		return List;
	}

	internal static void CopyTokenChainData(TokenChainData* Target, TokenChainData* Source) { CopyHostList(Target, Source); }
	internal static void CopyPropertyStorage(PropertyStorage* Target, PropertyStorage* Source) { CopyHostList(Target, Source); }
	internal static void ConstructPropertyStorage(PropertyStorage* Storage) { *Storage = default(PropertyStorage); }
	internal static void ConstructMetadataStore(MetadataStore* Store) { *Store = default(MetadataStore); }
	internal static void CopyToken(FToken* Target, FToken* Source) { *Target = *Source; }
	internal static void CopyFunctionToken(FToken* Target, FToken* Source) { *Target = *Source; }
}
