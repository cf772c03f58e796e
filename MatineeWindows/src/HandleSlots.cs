// The handle slots: 4 bytes inside a native object that hold a GCHandle to its managed counterpart,
// stored as a 32-bit int (GCHandle values fit in 32 bits under Mono). Module1.HandleSlots and
// Module1.Handles read and write them as *(int*)slot.
using System;
using System.Runtime.InteropServices;

/// <summary>
/// Each slot type below holds one int at offset 0 in 4 bytes, so *(int*)slot reads its handle. The
/// separate types only keep a handle meant for one kind of target from being passed for another.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct ManagedHandleSlot
{
	public int Handle;
}

[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct WpfFrameHandle
{
	public int Handle;
}

/// <summary>
/// FColorPickerWindow holds this at offset 76. CreateColorPickerHandleFor fills it with the panel's
/// handle, and DestructColorPicker frees it through FreeColorPickerHandle before the native half is
/// deleted.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct ColorPickerHandle
{
	public int Handle;
}

[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct ConsolidateObjectsPanelHandle
{
	public int Handle;
}

/// <summary>
/// FGameAssetDatabase.TagAssets at offset 204 is this slot. CreateGameAssetDatabase stores
/// GCHandle.ToIntPtr(...).ToInt32() of a new List of HashSets in it, and GetTagAssets turns the int
/// back into an IntPtr to reach that list.
/// </summary>
[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct HandleSlot
{
	public int Handle;
}

[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct DirectorPanelHandle
{
	public int Handle;
}

[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct RecordPanelHandle
{
	public int Handle;
}

[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct FileSystemNotificationHandle
{
	public int Handle;
}

[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct K2AITreeHandle
{
	public int Handle;
}

[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct K2AITreeUtilityHandle
{
	public int Handle;
}

[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct NativeGatherPanelHandle
{
	public int Handle;
}

[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct NativePanelHandle
{
	public int Handle;
}

[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct NativeWelcomeScreenHandle
{
	public int Handle;
}

[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct NativeDictionarySlot
{
	public int Handle;
}

[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct NativeJournalClientSlot
{
	public int Handle;
}

[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct NativeJournalFileSlot
{
	public int Handle;
}

[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct NativeMeshPaintSlot
{
	public int Handle;
}

[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct NativeLightmapSlot
{
	public int Handle;
}

[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct NativeLightingToolsSlot
{
	public int Handle;
}

[StructLayout(LayoutKind.Sequential, Size = 4)]
internal struct NativeLandscapeEditSlot
{
	public int Handle;
}

namespace MarshalSupport
{
	/// <summary>
	/// This is the database's TagDictionary slot at offset 196. It holds an ordinal,
	/// case-insensitive Dictionary from tag name to index in TagAssets.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Size = 4)]
	internal struct NativeDictionaryHandle
	{
		public int Handle;
	}

	[StructLayout(LayoutKind.Sequential, Size = 4)]
	internal struct GameAssetJournalClientHandle
	{
		public int Handle;
	}

	[StructLayout(LayoutKind.Sequential, Size = 4)]
	internal struct GameAssetJournalFileHandle
	{
		public int Handle;
	}

	[StructLayout(LayoutKind.Sequential, Size = 4)]
	internal struct NativeWpfFrameHandle
	{
		public int Handle;
	}

	[StructLayout(LayoutKind.Sequential, Size = 4)]
	internal struct MeshPaintWindowHandle
	{
		public int Handle;
	}

	[StructLayout(LayoutKind.Sequential, Size = 4)]
	internal struct ManagedLightmapHandle
	{
		public int Handle;
	}

	/// <summary>
	/// FLandscapeEditWindow keeps this at offset 4 as ManagedWindow.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Size = 4)]
	internal struct ManagedLandscapeHandle
	{
		public int Handle;
	}

	[StructLayout(LayoutKind.Sequential, Size = 4)]
	internal struct NativeLightingToolsHandle
	{
		public int Handle;
	}
}

internal partial class Module1
{
	/// <summary>
	/// Stores the new dictionary in the slot's handle. Only the target changes; the slot must already
	/// hold a handle.
	/// </summary>
	internal static unsafe void ResetStringIntDictionary(MarshalSupport.NativeDictionaryHandle* handle, System.Collections.Generic.Dictionary<string, int> _new_ptr)
	{
		// The explicit conversion reads the stored int as a GCHandle. A slot still holding 0 makes
		// it throw InvalidOperationException.
		GCHandle gcHandle = (GCHandle)new IntPtr(*(int*)handle);
		// Setting Target keeps the handle value, so the int in the native object stays valid and
		// needs no rewrite. The previous target is no longer kept alive by this handle.
		gcHandle.Target = _new_ptr;
	}

	/// <summary>
	/// These are the same steps for the database's JournalClient slot at offset 200. The client the
	/// slot held before is only let go to the collector, not disconnected here.
	/// </summary>
	internal static unsafe void ResetGameAssetJournalClient(MarshalSupport.GameAssetJournalClientHandle* handle, MGameAssetJournalClient _new_ptr)
	{
		GCHandle gcHandle = (GCHandle)new IntPtr(*(int*)handle);
		gcHandle.Target = _new_ptr;
	}

	/// <summary>
	/// These are the same steps for the JournalFile slot at offset 208. The file the slot held
	/// before is not closed here.
	/// </summary>
	internal static unsafe void ResetGameAssetJournalFile(MarshalSupport.GameAssetJournalFileHandle* handle, MGameAssetJournalFile _new_ptr)
	{
		GCHandle gcHandle = (GCHandle)new IntPtr(*(int*)handle);
		gcHandle.Target = _new_ptr;
	}
}
