// Stand-in for the editor host's side of the content browser: the editor globals it reads (GApp's
// last directories, GUnrealEd and its browser panes, GIsPlayInEditorWorld), the host's lists and
// their operations (objects, packages, classes, browsable types, object commands, names), the
// loaded objects and packages with their flags and source control states, the global selection set,
// thumbnails, factories, the editor's configuration lists, and the browser window types it hands the
// module. Not the engine: objects are known by their full name "Class Package.Group.Name" (a package's
// is "Package Name"), the configuration lists are empty until a host fills them, and requests the
// stand-in can't carry out (dialogs, map checks, object commands) are logged.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

/// <summary>The editor application: the folders last used by its file dialogs.</summary>
[StructLayout(LayoutKind.Explicit, Size = 48)]
public struct WxEditorApp
{
	[FieldOffset(0)] public FString LastExportDirectory;
	[FieldOffset(12)] public FString LastImportDirectory;
	[FieldOffset(24)] public FString LastOpenDirectory;
	[FieldOffset(36)] public FString LastSaveDirectory;
}

/// <summary>The browser panes of the editor's main frame.</summary>
public struct WxBrowserManager
{
	public int Unused;
}

/// <summary>The editor engine; it holds the browser manager.</summary>
public struct UEditorEngine
{
	public WxBrowserManager BrowserManager;
}

/// <summary>A browser pane: its id among the manager's panes.</summary>
public struct WxBrowser
{
	public int PaneId;
}

/// <summary>The browser pane that hosts a content browser; a WxBrowser.</summary>
public struct WxContentBrowserHost
{
	public WxBrowser Browser;
}

/// <summary>A browsable type, an object: the name the browser lists it by, its classes and the border color of its assets.</summary>
[StructLayout(LayoutKind.Explicit, Size = 260)]
public struct UBrowsableType
{
	[FieldOffset(0)] public UObject Object;
	[FieldOffset(224)] public FString Description;
	[FieldOffset(236)] public ClassSet SupportedClasses;
	[FieldOffset(252)] public FColor BorderColor;
}

/// <summary>A factory's default object: its description, shown in the "new object" menu.</summary>
public struct UFactory
{
	public FString Description;
}

/// <summary>A thumbnail: its size and its pixels (4 bytes each, Bgr32), kept uncompressed.</summary>
public struct FObjectThumbnail
{
	public int ImageWidth;
	public int ImageHeight;
	public PayloadBuffer ImageData;
}

/// <summary>The commands an object supports (a list of FObjectSupportedCommandType, held in place).</summary>
[StructLayout(LayoutKind.Explicit, Size = 16)]
public unsafe struct SupportedCommandList
{
	[FieldOffset(0)] public FObjectSupportedCommandType* Data;
	[FieldOffset(8)] public int Num;
	[FieldOffset(12)] public int Max;
}

/// <summary>The packages found for a list of types, each once (UPackage*).</summary>
[StructLayout(LayoutKind.Explicit, Size = 16)]
public unsafe struct FilteredPackageMap
{
	[FieldOffset(0)] public void** Data;
	[FieldOffset(8)] public int Num;
	[FieldOffset(12)] public int Max;
}

/// <summary>The group packages (packages inside packages) found for a list of types (UPackage*).</summary>
[StructLayout(LayoutKind.Explicit, Size = 16)]
public unsafe struct GroupPackageList
{
	[FieldOffset(0)] public void** Data;
	[FieldOffset(8)] public int Num;
	[FieldOffset(12)] public int Max;
}

/// <summary>The source control provider's answer for one file: its state.</summary>
public struct SourceControlResultsMap
{
	public ESourceControlState State;
}

/// <summary>A file's state in source control.</summary>
public enum ESourceControlState
{
	SCC_DontCare,
	SCC_CheckedIn,
	SCC_CheckedOut,
	SCC_NotCurrent,
	SCC_NotInDepot,
	SCC_CheckedOutByOtherUser,
	SCC_Added,
}

internal partial class Module1
{
	/// <summary>Package flags of the stand-in's packages (beside the cooked flag, 8).</summary>
	internal const int PKG_Dirty = 0x1000;
	internal const int PKG_FullyLoaded = 0x2000;
	internal const int PKG_ContainsMap = 0x4000;

	private static unsafe T* AllocHostStruct<T>() where T : unmanaged
	{
		T* Result = (T*)Marshal.AllocHGlobal(sizeof(T));
		*Result = default(T);
		return Result;
	}

	internal static unsafe WxEditorApp* GApp = AllocHostStruct<WxEditorApp>();
	internal static unsafe UEditorEngine* GUnrealEd = AllocHostStruct<UEditorEngine>();
	/// <summary>Nonzero while a play-in-editor world runs.</summary>
	internal static int GIsPlayInEditorWorld;

	// ---- Lists: element data at 0, count at 8, capacity at 12 ----

	/// <summary>A new empty host list (freed by its destructor and delete).</summary>
	internal static unsafe void* NewHostList()
	{
		return AllocHostStruct<NativePointerList>();
	}

	private static unsafe void** HostListElementAt(void* List, int Index)
	{
		NativePointerList* Elements = (NativePointerList*)List;
		if (Index < 0 || Index >= Elements->Num)
		{
			throw new IndexOutOfRangeException();
		}
		return Elements->Data + Index;
	}

	private static unsafe void AddHostListElement(void* List, void* Element)
	{
		NativePointerList* Elements = (NativePointerList*)List;
		if (Elements->Num == Elements->Max)
		{
			Elements->Max = Elements->Max * 2 + 4;
			Elements->Data = (void**)((Elements->Data == null) ? Marshal.AllocHGlobal(Elements->Max * sizeof(void*)) : Marshal.ReAllocHGlobal((IntPtr)Elements->Data, (IntPtr)(Elements->Max * sizeof(void*))));
		}
		Elements->Data[Elements->Num++] = Element;
	}

	internal static unsafe UObject** GetObjectAt(ObjectList* Objects, int Index) { return (UObject**)HostListElementAt(Objects, Index); }
	internal static unsafe void AddObject(ObjectList* Objects, UObject* Object) { AddHostListElement(Objects, Object); }
	internal static unsafe void AddPackage(PackageList* Packages, UPackage* Package) { AddHostListElement(Packages, Package); }
	internal static unsafe void AddObjectType(ClassToBrowsableTypeMap* Types, UClass* Class) { AddHostListElement(Types, Class); }

	internal static unsafe int NumCommands(SupportedCommandList* Commands) { return Commands->Num; }

	internal static unsafe FObjectSupportedCommandType* GetCommandAt(SupportedCommandList* Commands, int Index)
	{
		if (Index < 0 || Index >= Commands->Num)
		{
			throw new IndexOutOfRangeException();
		}
		return Commands->Data + Index;
	}

	internal static unsafe FObjectSupportedCommandType* GetCommandAtConst(SupportedCommandList* Commands, int Index) { return GetCommandAt(Commands, Index); }

	internal static unsafe int NumBytes(PayloadBuffer* Bytes) { return Bytes->ArrayNum; }
	internal static unsafe byte* GetByteAt(PayloadBuffer* Bytes, int Index) { return GetPayloadElement(Bytes, Index); }

	// ---- Names ----

	/// <summary>The host's name table; an FName is an index in it. Names compare without case.</summary>
	private static readonly List<string> GNames = new List<string>();
	private static readonly Dictionary<string, int> GNameIndices = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);

	private static int FindName(string InName)
	{
		int Index;
		if (!GNameIndices.TryGetValue(InName, out Index))
		{
			Index = GNames.Count;
			GNames.Add(InName);
			GNameIndices.Add(InName, Index);
		}
		return Index;
	}

	internal static unsafe string GetNameAt(NameEntry* Names, int Index) { return GNames[(int)(nint)(*HostListElementAt(Names, Index))]; }

	internal static unsafe bool HasName(NameEntry* Names, string InName)
	{
		void* Name = (void*)(nint)FindName(InName);
		for (int Index = 0; Index < Names->Num; Index++)
		{
			if (Names->Data[Index] == Name)
			{
				return true;
			}
		}
		return false;
	}

	internal static unsafe void AddName(NameEntry* Names, string InName) { AddHostListElement(Names, (void*)(nint)FindName(InName)); }

	// ---- Objects and packages ----

	/// <summary>The loaded objects and packages, by their full names.</summary>
	internal static readonly Dictionary<IntPtr, string> GObjectFullNames = new Dictionary<IntPtr, string>();
	/// <summary>The editor's selection set.</summary>
	internal static readonly List<IntPtr> GSelectedObjects = new List<IntPtr>();
	/// <summary>The source control state of each package that has one.</summary>
	internal static readonly Dictionary<string, ESourceControlState> GPackageSCCStates = new Dictionary<string, ESourceControlState>(StringComparer.OrdinalIgnoreCase);

	internal static unsafe string GetFullName(UObject* Object)
	{
		return GObjectFullNames[(IntPtr)Object];
	}

	private static string GetPathName(string FullName)
	{
		return FullName.Substring(FullName.IndexOf(' ') + 1);
	}

	internal static unsafe string GetPackageName(UPackage* Package)
	{
		return GetPathName(GetFullName((UObject*)Package));
	}

	/// <summary>The loaded object with the full name, or null.</summary>
	internal static unsafe UObject* FindObject(string InFullName)
	{
		foreach (KeyValuePair<IntPtr, string> Entry in GObjectFullNames)
		{
			if (string.Equals(Entry.Value, InFullName, StringComparison.OrdinalIgnoreCase))
			{
				return (UObject*)Entry.Key;
			}
		}
		return null;
	}

	internal static unsafe UPackage* FindPackage(string InPackageName)
	{
		return (UPackage*)FindObject("Package " + InPackageName);
	}

	/// <summary>The outermost package of the object (an outermost package is its own).</summary>
	internal static unsafe UPackage* GetOutermost(UObject* Object)
	{
		string PathName = GetPathName(GetFullName(Object));
		int Dot = PathName.IndexOf('.');
		return (Dot < 0) ? (UPackage*)Object : FindPackage(PathName.Substring(0, Dot));
	}

	/// <summary>Finds the object, or loads it and its outermost package.</summary>
	internal static unsafe UObject* LoadObject(string InFullName)
	{
		UObject* Object = FindObject(InFullName);
		if (Object == null)
		{
			string PathName = GetPathName(InFullName);
			if (PathName.IndexOf('.') > 0)
			{
				LoadObject("Package " + PathName.Substring(0, PathName.IndexOf('.')));
			}
			Object = AllocHostStruct<UObject>();
			SetFString(&Object->Name, PathName.Substring(PathName.LastIndexOf('.') + 1));
			GObjectFullNames.Add((IntPtr)Object, InFullName);
		}
		return Object;
	}

	/// <summary>True if the object is the package or inside it.</summary>
	private static bool IsInPackage(string FullName, string PackageName)
	{
		string PathName = GetPathName(FullName);
		return string.Equals(PathName, PackageName, StringComparison.OrdinalIgnoreCase) || PathName.StartsWith(PackageName + ".", StringComparison.OrdinalIgnoreCase);
	}

	/// <summary>Adds the loaded objects inside the package (not packages) to the list.</summary>
	internal static unsafe void GetObjectsInPackage(UPackage* Package, ObjectList* OutObjects)
	{
		string PackageName = GetPackageName(Package);
		foreach (KeyValuePair<IntPtr, string> Entry in GObjectFullNames)
		{
			if (!Entry.Value.StartsWith("Package ") && IsInPackage(Entry.Value, PackageName))
			{
				AddObject(OutObjects, (UObject*)Entry.Key);
			}
		}
	}

	internal static unsafe uint IsFullyLoaded(UPackage* Package) { return ((Package->PackageFlags & PKG_FullyLoaded) != 0) ? 1u : 0u; }
	internal static unsafe uint IsPackageDirty(UPackage* Package) { return ((Package->PackageFlags & PKG_Dirty) != 0) ? 1u : 0u; }

	internal static unsafe void LoadPackages(FStringArray* PackageNames)
	{
		for (int Index = 0; Index < PackageNames->Num; Index++)
		{
			((UPackage*)LoadObject("Package " + ConvertFStringToString(GetStringAt(PackageNames, Index))))->PackageFlags |= PKG_FullyLoaded;
		}
	}

	/// <summary>Forgets the packages and the objects in them (their memory stays: the host's garbage collection frees it).</summary>
	internal static unsafe void UnloadPackages(PackageList* Packages)
	{
		for (int Index = 0; Index < Packages->Num; Index++)
		{
			string PackageName = GetPackageName(*GetPackageAt(Packages, Index));
			foreach (KeyValuePair<IntPtr, string> Entry in new List<KeyValuePair<IntPtr, string>>(GObjectFullNames))
			{
				if (IsInPackage(Entry.Value, PackageName))
				{
					GObjectFullNames.Remove(Entry.Key);
					GSelectedObjects.Remove(Entry.Key);
				}
			}
		}
	}

	internal static unsafe void SavePackages(PackageList* Packages)
	{
		for (int Index = 0; Index < Packages->Num; Index++)
		{
			(*GetPackageAt(Packages, Index))->PackageFlags &= ~PKG_Dirty;
		}
	}

	internal static unsafe void CheckOutPackages(PackageList* Packages)
	{
		for (int Index = 0; Index < Packages->Num; Index++)
		{
			GPackageSCCStates[GetPackageName(*GetPackageAt(Packages, Index))] = ESourceControlState.SCC_CheckedOut;
		}
	}

	internal static unsafe ESourceControlState GetPackageSCCState(UPackage* Package)
	{
		ESourceControlState State;
		return GPackageSCCStates.TryGetValue(GetPackageName(Package), out State) ? State : ESourceControlState.SCC_DontCare;
	}

	internal static unsafe ESourceControlState GetSCCStateForFile(SourceControlResultsMap* InResultsMap)
	{
		return InResultsMap->State;
	}

	/// <summary>
	/// The loaded packages that hold objects of the given classes: outermost ones into OutPackageList, group
	/// packages into OutGroupPackages, and each of them once into OutFilteredPackageMap.
	/// </summary>
	internal static unsafe void appGetPackageListFromTypes(ClassToBrowsableTypeMap* ObjectTypes, FilteredPackageMap* OutFilteredPackageMap, GroupPackageList* OutGroupPackages, PackageList* OutPackageList)
	{
		List<string> ClassNames = new List<string>();
		for (int Index = 0; Index < ObjectTypes->Num; Index++)
		{
			ClassNames.Add(ConvertFStringToString(&((UClass*)ObjectTypes->Data[Index])->Name));
		}
		foreach (KeyValuePair<IntPtr, string> Entry in GObjectFullNames)
		{
			if (Entry.Value.StartsWith("Package ") && FindObjectOfClassesIn(Entry.Value.Substring(8), ClassNames))
			{
				AddHostListElement(Entry.Value.Contains(".") ? (void*)OutGroupPackages : OutPackageList, (void*)Entry.Key);
				AddHostListElement(OutFilteredPackageMap, (void*)Entry.Key);
			}
		}
	}

	private static bool FindObjectOfClassesIn(string PackageName, List<string> ClassNames)
	{
		foreach (string FullName in GObjectFullNames.Values)
		{
			if (ClassNames.Contains(FullName.Substring(0, FullName.IndexOf(' '))) && IsInPackage(FullName, PackageName))
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>True if the asset's outermost package is a loaded map package.</summary>
	internal static unsafe bool appIsMapPackageAsset(string AssetPathName)
	{
		UPackage* Package = FindPackage(AssetPathName.Split('.')[0]);
		return Package != null && (Package->PackageFlags & PKG_ContainsMap) != 0;
	}

	/// <summary>Assets can be placed in a level unless they are in a map package.</summary>
	internal static bool appIsAssetValidForPlacing(string AssetPathName)
	{
		return IsValidAssetPath(AssetPathName) && !appIsMapPackageAsset(AssetPathName);
	}

	/// <summary>Makes the objects the editor's selection set.</summary>
	internal static unsafe void SelectObjects(ObjectList* Objects)
	{
		GSelectedObjects.Clear();
		for (int Index = 0; Index < Objects->Num; Index++)
		{
			GSelectedObjects.Add((IntPtr)Objects->Data[Index]);
		}
	}

	private static unsafe void LogHostRequest(string Text)
	{
		fixed (char* Chars = Text)
		{
			Logf(GWarn, Chars);
		}
	}

	internal static unsafe void CheckPackagesForErrors(PackageList* Packages)
	{
		LogHostRequest("Check for errors: " + Packages->Num + " packages");
	}

	/// <summary>Runs an object command of the browsable types (a context menu entry) on the objects.</summary>
	internal static unsafe void ExecuteObjectCommand(int CommandId, ObjectList* Objects)
	{
		LogHostRequest("Object command " + CommandId + ": " + Objects->Num + " objects");
	}

	/// <summary>Opens the editor's dialog that makes a new object with the factory.</summary>
	internal static unsafe void ShowNewObjectDialog(UFactory* Factory)
	{
		LogHostRequest("New object: " + ConvertFStringToString(&Factory->Description));
	}

	// ---- The editor's configuration ----

	/// <summary>The browsable types (UBrowsableType*).</summary>
	internal static readonly List<IntPtr> GBrowsableTypes = new List<IntPtr>();
	/// <summary>The factory classes that make new objects (UClass*).</summary>
	internal static readonly List<IntPtr> GFactoryClasses = new List<IntPtr>();
	/// <summary>The classes whose assets share one thumbnail (UClass*).</summary>
	internal static readonly List<IntPtr> GSharedThumbnailClasses = new List<IntPtr>();
	/// <summary>The game's asset types whose assets are quarantined.</summary>
	internal static readonly List<string> GQuarantineAssetTypeNames = new List<string>();
	/// <summary>The full names of the objects opened last, newest first.</summary>
	internal static readonly List<string> GRecentObjectNames = new List<string>();

	private static unsafe void AddHostListElements(void* List, List<IntPtr> Elements)
	{
		foreach (IntPtr Element in Elements)
		{
			AddHostListElement(List, (void*)Element);
		}
	}

	internal static unsafe void appGetBrowsableTypes(ResourceTypeList* OutTypes) { AddHostListElements(OutTypes, GBrowsableTypes); }
	internal static unsafe void appGetFactoryClasses(ClassSet* OutClasses) { AddHostListElements(OutClasses, GFactoryClasses); }
	internal static unsafe void appGetSharedThumbnailClasses(ClassSet* OutClasses) { AddHostListElements(OutClasses, GSharedThumbnailClasses); }
	internal static unsafe void appGetQuarantineAssetTypeNames(FStringArray* OutNames) { CopyListToFStringArray(GQuarantineAssetTypeNames, OutNames); }
	internal static unsafe void appGetRecentObjectNames(FStringArray* OutNames) { CopyListToFStringArray(GRecentObjectNames, OutNames); }

	internal static unsafe FString* GetOptionName(UObject* Type) { return &((UBrowsableType*)Type)->Description; }
	internal static unsafe ClassSet* GetBrowsableTypeClasses(UObject* Type) { return &((UBrowsableType*)Type)->SupportedClasses; }
	internal static unsafe FColor* GetBorderColor(UObject* Type) { return &((UBrowsableType*)Type)->BorderColor; }

	/// <summary>The factories' default objects, by factory class.</summary>
	private static readonly Dictionary<IntPtr, IntPtr> GFactoryDefaults = new Dictionary<IntPtr, IntPtr>();

	/// <summary>The default object of the factory class; its description is the class's name.</summary>
	internal static unsafe UFactory* ConstructFactory(UClass* FactoryClass, uint Flags)
	{
		IntPtr Factory;
		if (!GFactoryDefaults.TryGetValue((IntPtr)FactoryClass, out Factory))
		{
			Factory = (IntPtr)AllocHostStruct<UFactory>();
			AssignFString(&((UFactory*)Factory)->Description, &FactoryClass->Name);
			GFactoryDefaults.Add((IntPtr)FactoryClass, Factory);
		}
		return (UFactory*)Factory;
	}

	// ---- Thumbnails ----

	internal static unsafe PayloadBuffer* GetUncompressedImageData(FObjectThumbnail* Thumbnail) { return &Thumbnail->ImageData; }
	internal static unsafe int GetImageWidth(FObjectThumbnail* Thumbnail) { return Thumbnail->ImageWidth; }
	internal static unsafe int GetImageHeight(FObjectThumbnail* Thumbnail) { return Thumbnail->ImageHeight; }

	// ---- Browser panes ----

	/// <summary>The browser panes, by id: whether each is shown, and whether it floats.</summary>
	internal static readonly Dictionary<int, bool> GBrowserPanesShown = new Dictionary<int, bool>();
	internal static readonly HashSet<int> GFloatingBrowserPanes = new HashSet<int>();

	internal static unsafe WxBrowserManager* GetBrowserManager(UEditorEngine* Editor) { return &Editor->BrowserManager; }
	internal static unsafe int GetBrowserPaneId(WxBrowser* Browser) { return Browser->PaneId; }
	internal static unsafe void ShowBrowserPane(WxBrowserManager* Manager, int PaneId, uint bShow) { GBrowserPanesShown[PaneId] = bShow != 0; }

	/// <summary>Opens a new pane of the same kind beside the given one; returns its id.</summary>
	internal static unsafe int CloneBrowserPane(WxBrowserManager* Manager, int PaneId)
	{
		int NewPaneId = 1;
		foreach (int Id in GBrowserPanesShown.Keys)
		{
			NewPaneId = Math.Max(NewPaneId, Id + 1);
		}
		GBrowserPanesShown[NewPaneId] = true;
		return NewPaneId;
	}

	/// <summary>Floats a docked pane, or docks a floating one.</summary>
	internal static unsafe void ToggleBrowserPaneFloating(WxBrowserManager* Manager, int PaneId)
	{
		if (!GFloatingBrowserPanes.Remove(PaneId))
		{
			GFloatingBrowserPanes.Add(PaneId);
		}
	}

	/// <summary>The content browser that holds the selection authority: the one focused last.</summary>
	private static unsafe FContentBrowser* GSelectionAuthorityBrowser;

	/// <summary>The host hands the selection authority to the focused browser, taking it from the one before.</summary>
	internal static unsafe void OnContentBrowserFocused(FContentBrowser* browser)
	{
		if (browser != GSelectionAuthorityBrowser)
		{
			if (GSelectionAuthorityBrowser != null)
			{
				OnSelectionAuthorityLost(GSelectionAuthorityBrowser);
			}
			GSelectionAuthorityBrowser = browser;
			OnSelectionAuthorityGained(browser);
		}
	}
}
