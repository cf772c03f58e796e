using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.InteropServices;

/// <summary>
/// The consolidate window's native half: the GCHandles of its frame (offset 8) and of its panel
/// (offset 12). The editor's callback interface sits at offset 4, so the window's event handler
/// gets a pointer 4 bytes in.
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 16)]
internal struct FConsolidateWindow
{
	[FieldOffset(8)] public WpfFrameHandle Frame;
	[FieldOffset(12)] public ConsolidateObjectsPanelHandle Panel;
}

/// <summary>
/// The consolidate objects panel: the objects proposed for consolidation, all of one class, listed
/// by name.
/// </summary>
unsafe class MConsolidateObjectsPanel : MWPFPanel
{
	/// <summary>The objects (UObject pointers), in the order they were added.</summary>
	List<IntPtr> ConsolidationObjects = new List<IntPtr>();

	public ObservableCollection<String> ObjectNames { get; } = new ObservableCollection<String>();

	public MConsolidateObjectsPanel()
		: base("ConsolidateObjectsPanel.xaml")
	{
	}

	/// <summary>
	/// Adds each object not yet in the panel that has the panel's class (the first object added
	/// sets it). Returns 1 when any object was added.
	/// </summary>
	public uint AddConsolidationObjects(ObjectList* InObjects, ResourceTypeList* InResourceTypes)
	{
		uint Result = 0;
		for (int Index = 0; Index < InObjects->Num; Index++)
		{
			UObject* Object = (UObject*)InObjects->Data[Index];
			if (IsCompatible(Object) && !ConsolidationObjects.Contains((IntPtr)Object))
			{
				ConsolidationObjects.Add((IntPtr)Object);
				ObjectNames.Add(Module1.ConvertFStringToString(&Object->Name));
				Result = 1;
			}
		}
		return Result;
	}

	/// <summary>
	/// Puts the proposed objects that have the panel's class in OutCompatibleObjects. Returns 1
	/// when all of them have it.
	/// </summary>
	public uint DetermineAssetCompatibility(ObjectList* InProposedObjects, ObjectList* OutCompatibleObjects)
	{
		uint Result = 1;
		for (int Index = 0; Index < InProposedObjects->Num; Index++)
		{
			UObject* Object = (UObject*)InProposedObjects->Data[Index];
			if (IsCompatible(Object))
			{
				Module1.AddObject(OutCompatibleObjects, Object);
			}
			else
			{
				Result = 0;
			}
		}
		return Result;
	}

	public void ClearConsolidationObjects()
	{
		ConsolidationObjects.Clear();
		ObjectNames.Clear();
	}

	/// <summary>An empty panel takes any object.</summary>
	bool IsCompatible(UObject* Object)
	{
		return ConsolidationObjects.Count == 0 || Module1.GetObjectClass(Object) == Module1.GetObjectClass((UObject*)ConsolidationObjects[0]);
	}
}

internal partial class Module1
{
	static unsafe FConsolidateWindow* ConsolidateWindowInstance;

	/// <summary>
	/// The consolidate window, made on first use: its frame and panel are created and their handles
	/// kept at offsets 8 and 12. AddConsolidationObjectsAndShow shows it.
	/// </summary>
	internal static unsafe FConsolidateWindow* GetConsolidateWindow()
	{
		if (ConsolidateWindowInstance == null)
		{
			ConsolidateWindowInstance = (FConsolidateWindow*)malloc((System.UIntPtr)sizeof(FConsolidateWindow));
			CreateWpfFrameHandleFor(&ConsolidateWindowInstance->Frame, new MWPFFrame(null, "Consolidate Objects"));
			CreateConsolidateObjectsPanelHandleFor(&ConsolidateWindowInstance->Panel, new MConsolidateObjectsPanel());
		}
		return ConsolidateWindowInstance;
	}
}
