using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using ContentBrowser;

internal partial class MContentBrowserControl
{
                                            /// The archetype assets among those of the running query
    protected UnrealEd.NameSet                      CachedQueryArchetypeAssets;

    /// <summary>
    /// Creates the managed half of the native content browser. The handle wrappers start empty, except the
    /// lists of referenced objects and of what the browser queues; the first tick builds the packages tree.
    /// </summary>
    public unsafe MContentBrowserControl(FContentBrowser* InNativeBrowserPtr)
    {
        NativeBrowserPtr = InNativeBrowserPtr;
        BrowsableObjectTypeList = new BrowsableTypeList();
        SharedThumbnailClasses = new DisposableClassSetHandle();
        ObjectFactoryClasses = new DisposableClassSetHandle();
        BrowsableObjectTypeToClassMap = new DisposableBrowsableTypeToClassMapHandle();
        ClassToBrowsableObjectTypeMap = new DisposableClassToBrowsableTypeMapHandle();
        ReferencedObjects = new DisposableObjectListHandle();
        CachedQueryData = new msclr.ScopedHandle();
        CachedQueryAssetFullNameFNamesFromGAD = new DisposableAssetNameListHandle();
        LastQueryAssetFullNameFNamesFromGAD = new DisposableAssetNameListHandle();
        CachedQueryObjects = new DisposableObjectListHandle();
        CachedQueryLoadedAssetFullNames = new DisposableLoadedAssetNameListHandle();
        LastQueryLoadedAssetFullNames = new DisposableLoadedAssetNameListHandle();
        CallbackEventObjects = new DisposableObjectListHandle();
        CallbackEventPackages = new DisposablePackageListHandle();
        CallbackEventSyncObjects = new DisposableObjectListHandle();

        ReferencedObjects.Reset((ObjectList*)Module1.NewHostList());
        CallbackEventObjects.Reset((ObjectList*)Module1.NewHostList());
        CallbackEventPackages.Reset((PackageList*)Module1.NewHostList());
        CallbackEventSyncObjects.Reset((ObjectList*)Module1.NewHostList());

        bPackageListUpdateRequested = true;
    }

    /// <summary>
    /// Reads the browsable types from the editor: the list the type filter offers, the classes of each type with
    /// their type names and border colors, the classes whose assets share a thumbnail, and the game's asset
    /// types that are quarantined.
    /// </summary>
    protected unsafe void InitBrowsableObjectTypeList()
    {
        ResourceTypeList* Types = (ResourceTypeList*)Module1.NewHostList();
        Module1.appGetBrowsableTypes(Types);
        BrowsableObjectTypeList.Reset(Types);

        ClassToBrowsableTypeMap* BrowsableClasses = (ClassToBrowsableTypeMap*)Module1.NewHostList();
        ClassNameToBrowsableTypeNameMap = new Dictionary<string, List<string>>();
        ClassNameToBorderColorMap = new Dictionary<string, Color>();
        for (int TypeIndex = 0; TypeIndex < Module1.NumBrowsableTypes(Types); ++TypeIndex)
        {
            UObject* Type = *Module1.GetBrowsableTypeAt(Types, TypeIndex);
            string TypeName = Module1.ConvertFStringToString(Module1.GetOptionName(Type));
            ClassSet* Classes = Module1.GetBrowsableTypeClasses(Type);
            for (int ClassIndex = 0; ClassIndex < Module1.NumClasses(Classes); ++ClassIndex)
            {
                UClass* Class = *Module1.GetClassAt(Classes, ClassIndex);
                string ClassName = Module1.ConvertFStringToString(&Class->Name);
                if (!ClassNameToBrowsableTypeNameMap.ContainsKey(ClassName))
                {
                    ClassNameToBrowsableTypeNameMap.Add(ClassName, new List<string>());
                    Module1.AddObjectType(BrowsableClasses, Class);
                }
                ClassNameToBrowsableTypeNameMap[ClassName].Add(TypeName);
                ClassNameToBorderColorMap[ClassName] = Module1.ConvertFColorToMediaColor(Module1.GetBorderColor(Type));
            }
        }
        ClassToBrowsableObjectTypeMap.Reset(BrowsableClasses);

        ClassSet* ThumbnailClasses = (ClassSet*)Module1.NewHostList();
        Module1.appGetSharedThumbnailClasses(ThumbnailClasses);
        SharedThumbnailClasses.Reset(ThumbnailClasses);

        FStringArray TypeNames = default(FStringArray);
        Module1.appGetQuarantineAssetTypeNames(&TypeNames);
        AssetTypeNames = new UnrealEd.NameSet();
        AssetTypeNames.UnionWith(Module1.ConvertFStringArrayToList(&TypeNames));
        Module1.DestroyFStringArray(&TypeNames);
    }

    /// <summary>
    /// Reads the factory classes that make new objects (the "new object" menu has one entry for each)
    /// </summary>
    protected unsafe void InitFactoryClassList()
    {
        ClassSet* FactoryClasses = (ClassSet*)Module1.NewHostList();
        Module1.appGetFactoryClasses(FactoryClasses);
        ObjectFactoryClasses.Reset(FactoryClasses);
    }

    /// <summary>
    /// Fills the list of recently opened objects, which all browsers share, from the editor's, once
    /// </summary>
    protected unsafe void InitRecentObjectsList()
    {
        if (!RecentItemsInitialized)
        {
            RecentItemsInitialized = true;
            FStringArray RecentNames = default(FStringArray);
            Module1.appGetRecentObjectNames(&RecentNames);
            ContentBrowser.MainControl.RecentObjectFullNames.AddRange(Module1.ConvertFStringArrayToList(&RecentNames));
            Module1.DestroyFStringArray(&RecentNames);
        }
    }

    /// <summary>
    /// The game asset database's type of a browser collection type; the two enums are in the same order.
    /// </summary>
    protected EGADCollection.Type BrowserCollectionTypeToGADType(ContentBrowser.EBrowserCollectionType InType)
    {
        return (EGADCollection.Type)InType;
    }

    /// <summary>
    /// Whether the user administers the collections (may rename and destroy shared ones): the
    /// CONTENTBROWSER_COLLECTIONS_ADMIN setting, off unless it is set to 1.
    /// </summary>
    protected bool IsUserCollectionsAdmin()
    {
        return Environment.GetEnvironmentVariable("CONTENTBROWSER_COLLECTIONS_ADMIN") == "1";
    }

    /// <summary>
    /// Requests an update of the asset view. UIOnly refreshes the objects queued in CallbackEventObjects with
    /// the flags given; the other modes query the assets again (Repopulate from scratch). A nonzero
    /// bInUpdateLoadedStatus also queries again (a quick update), so every asset shows whether it is loaded.
    /// </summary>
    public void RequestAssetListUpdate(AssetListRefreshMode InRefreshMode, uint InAssetUpdateFlags, uint bInUpdateLoadedStatus)
    {
        AssetUpdateFlags |= InAssetUpdateFlags;
        if (InRefreshMode == AssetListRefreshMode.UIOnly)
        {
            bAssetViewUpdateUIRequested = true;
        }
        else
        {
            bAssetViewUpdateRequested = true;
            bDoFullAssetViewUpdate = bDoFullAssetViewUpdate || InRefreshMode == AssetListRefreshMode.Repopulate;
        }

        if (bInUpdateLoadedStatus != 0)
        {
            bAssetViewUpdateRequested = true;
        }
    }

    /// <summary>
    /// Requests an update of the packages tree: a UI update shows the packages' state again, a full one
    /// rebuilds the tree. A nonzero bInUpdateSCCState also shows their source control states again.
    /// </summary>
    public void RequestPackageListUpdate(bool bUpdateUIOnly, int bInUpdateSCCState)
    {
        bPackageListUpdateUIRequested = true;

        if (!bUpdateUIOnly)
            bPackageListUpdateRequested = true;

        if (bInUpdateSCCState != 0)
            bIsSCCStateDirty = true;
    }

    /// <summary>
    /// Shows the object's new state on its asset in the asset view (AUF_Base: loaded and modified; AUF_Thumbnail:
    /// the thumbnail is drawn again) and queues its package for a UI update of the packages tree.
    /// </summary>
    public unsafe void OnObjectModification(UObject* InObject, ContentBrowser.AssetStatusUpdateFlags InFlags)
    {
        ContentBrowser.AssetItem Item = ContentBrowserCtrl.MyAssets.FindAssetItem(Module1.GetFullName(InObject));
        if (Item != null)
        {
            if ((InFlags & ContentBrowser.AssetStatusUpdateFlags.AUF_Base) != 0)
            {
                UpdateAssetItemStatus(Item, InObject);
            }
            if ((InFlags & ContentBrowser.AssetStatusUpdateFlags.AUF_Thumbnail) != 0)
            {
                Item.IsThumbnailDirty = true;
            }
        }

        UPackage* Package = Module1.GetOutermost(InObject);
        if (Package != null)
        {
            Module1.AddPackage(CallbackEventPackages.Get(), Package);
            bPackageListUpdateUIRequested = true;
        }
    }

    /// <summary>
    /// Shows on the asset whether its object is loaded, and whether its package has unsaved changes
    /// </summary>
    protected unsafe void UpdateAssetItemStatus(ContentBrowser.AssetItem Item, UObject* Object)
    {
        Item.IsLoaded = Object != null;
        Item.IsModified = Object != null && Module1.IsPackageDirty(Module1.GetOutermost(Object)) != 0;
    }

    /// <summary>
    /// What the next query shows: the collections and the packages and groups selected in the sources panel
    /// </summary>
    protected CachedQueryDataType GatherQueryData()
    {
        CachedQueryDataType QueryData = new CachedQueryDataType();
        ContentBrowser.SourcesPanel Sources = ContentBrowserCtrl.MySourcesPanel;
        QueryData.SelectedSharedCollectionNames = Sources.GetSelectedCollectionNames(ContentBrowser.EBrowserCollectionType.CT_SharedCollection).AsReadOnly();
        QueryData.SelectedPrivateCollectionNames = Sources.GetSelectedCollectionNames(ContentBrowser.EBrowserCollectionType.CT_PrivateCollection).AsReadOnly();
        QueryData.SelectedLocalCollectionNames = Sources.GetSelectedCollectionNames(ContentBrowser.EBrowserCollectionType.CT_LocalCollection).AsReadOnly();
        QueryData.SelectedPathNames = new UnrealEd.NameSet();
        QueryData.SelectedOutermostPackageNames = new UnrealEd.NameSet();
        foreach (ContentBrowser.ObjectContainerNode Node in Sources.GetSelectedPackages())
        {
            QueryData.SelectedPathNames.Add(Node.PathName);
            QueryData.SelectedOutermostPackageNames.Add(Node.PathName.Split('.')[0]);
        }
        return QueryData;
    }

    /// <summary>
    /// True if the asset is inside one of the packages or groups the query selects
    /// </summary>
    protected bool IsAssetInSelectedPaths(string InFullName, CachedQueryDataType QueryData)
    {
        string PathName = InFullName.Substring(InFullName.IndexOf(' ') + 1);
        foreach (string SelectedPath in QueryData.SelectedPathNames)
        {
            if (PathName.StartsWith(SelectedPath + ".", StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Starts a new asset query, which UpdateAssetQuery runs over the next ticks. A query that is already
    /// running is dropped. The query shows what the sources panel selects now, also when a start before it
    /// hasn't run yet or the query restarts.
    /// </summary>
    public void StartAssetQuery()
    {
        if (QueryEngineState != EContentBrowserQueryState.Idle && QueryEngineState != EContentBrowserQueryState.StartNewQuery)
        {
            AssetQuery_ClearQuery();
        }
        CachedQueryData.reset(GatherQueryData());
        CachedQueryIteratorIndex = 0;
        QueryEngineState = EContentBrowserQueryState.StartNewQuery;
    }

    /// <summary>
    /// Gathers what the query finds: the loaded objects of the browsable classes in the selected packages and
    /// groups, and from the game asset database the assets in them and in the selected collections (ghosts
    /// left out), and which assets are quarantined or archetypes. Done in one pass, so it returns true.
    /// </summary>
    protected unsafe bool AssetQuery_GatherPackagesAndObjects()
    {
        CachedQueryDataType QueryData = CachedQueryData.GetHandle();
        FGameAssetDatabase* GameAssetDB = Module1.GAssetDB();

        ObjectList* Objects = (ObjectList*)Module1.NewHostList();
        List<string> PackageTags = new List<string>();
        foreach (string PackageName in QueryData.SelectedOutermostPackageNames)
        {
            PackageTags.Add(Module1.BuildSystemTag(ESystemTagType.OutermostPackage, PackageName));
            UPackage* Package = Module1.FindPackage(PackageName);
            if (Package != null)
            {
                ObjectList PackageObjects = default(ObjectList);
                Module1.GetObjectsInPackage(Package, &PackageObjects);
                for (int NextObject = 0; NextObject < Module1.NumObjects(&PackageObjects); ++NextObject)
                {
                    UObject* Object = *Module1.GetObjectAt(&PackageObjects, NextObject);
                    string FullName = Module1.GetFullName(Object);
                    if (ClassNameToBrowsableTypeNameMap.ContainsKey(FullName.Substring(0, FullName.IndexOf(' '))) && IsAssetInSelectedPaths(FullName, QueryData))
                    {
                        Module1.AddObject(Objects, Object);
                    }
                }
                Module1.DestroyObjectList(&PackageObjects);
            }
        }
        CachedQueryObjects.Reset(Objects);

        UnrealEd.NameSet AssetNames = new UnrealEd.NameSet();
        List<string> FoundNames;
        if (PackageTags.Count > 0)
        {
            Module1.QueryAssetsByTags(GameAssetDB, new List<string>(), PackageTags, out FoundNames);
            foreach (string FullName in FoundNames)
            {
                if (IsAssetInSelectedPaths(FullName, QueryData))
                {
                    AssetNames.Add(FullName);
                }
            }
        }
        // In the order of EGADCollection.Type
        ReadOnlyCollection<string>[] CollectionNames = { QueryData.SelectedSharedCollectionNames, QueryData.SelectedPrivateCollectionNames, QueryData.SelectedLocalCollectionNames };
        for (int TypeIndex = 0; TypeIndex < CollectionNames.Length; ++TypeIndex)
        {
            if (CollectionNames[TypeIndex].Count > 0)
            {
                Module1.FindAssetsByCollectionNames(GameAssetDB, CollectionNames[TypeIndex], (EGADCollection.Type)TypeIndex, out FoundNames);
                AssetNames.UnionWith(FoundNames);
            }
        }

        // Assets marked as ghosts don't show
        List<string> SystemTags;
        Module1.GetCollectionListForTagSearch(GameAssetDB, out SystemTags, ETagQueryOptions.Type.TQO_System);
        foreach (string Tag in SystemTags)
        {
            if (Module1.ParseSystemTagType(Tag) == ESystemTagType.Ghost)
            {
                Module1.GetAssetsWithTag(GameAssetDB, Tag, out FoundNames);
                AssetNames.ExceptWith(FoundNames);
            }
        }

        NameEntry* Names = (NameEntry*)Module1.NewHostList();
        foreach (string FullName in AssetNames)
        {
            Module1.AddName(Names, FullName);
        }
        CachedQueryAssetFullNameFNamesFromGAD.Reset((AssetNameList*)Names);
        CachedQueryLoadedAssetFullNames.Reset((LoadedAssetNameList*)Module1.NewHostList());

        Module1.GetAssetsWithTag(GameAssetDB, Module1.BuildSystemTag(ESystemTagType.Quarantined, ""), out FoundNames);
        CachedQueryQuarantinedAssets = new UnrealEd.NameSet();
        CachedQueryQuarantinedAssets.UnionWith(FoundNames);
        Module1.GetAssetsWithTag(GameAssetDB, Module1.BuildSystemTag(ESystemTagType.Archetype, ""), out FoundNames);
        CachedQueryArchetypeAssets = new UnrealEd.NameSet();
        CachedQueryArchetypeAssets.UnionWith(FoundNames);

        return true;
    }

    /// <summary>
    /// The names of the loaded assets the running query has added. The LoadedAssetNameList wrapper
    /// hands its list out only by Release, so it is given back at once.
    /// </summary>
    protected unsafe NameEntry* GetLoadedAssetNames()
    {
        LoadedAssetNameList* LoadedNames = CachedQueryLoadedAssetFullNames.Release();
        CachedQueryLoadedAssetFullNames.Reset(LoadedNames);
        return (NameEntry*)LoadedNames;
    }

    /// <summary>
    /// True when an amortized query has used up this tick's time. The clock is read every
    /// AssetQueryItemsPerTimerCheck items.
    /// </summary>
    protected bool IsAssetQueryTimeUp(double StartTime, QueryUpdateMode QueryMode)
    {
        return (QueryMode & QueryUpdateMode.Amortizing) != 0 &&
            CachedQueryIteratorIndex % CBDefs.AssetQueryItemsPerTimerCheck == 0 &&
            Module1.appSeconds() - StartTime > CBDefs.MaxAssetQuerySecondsPerTick;
    }

    /// <summary>
    /// Adds the asset to the asset view, or updates it where a quick update finds it there already.
    /// Object is null when the asset isn't loaded.
    /// </summary>
    protected unsafe void AddAssetItem(string InFullName, UObject* Object, QueryUpdateMode QueryMode)
    {
        ContentBrowser.AssetItem Item = null;
        if ((QueryMode & QueryUpdateMode.QuickUpdate) != 0)
        {
            Item = ContentBrowserCtrl.MyAssets.FindAssetItem(InFullName);
        }
        if (Item == null)
        {
            Item = new ContentBrowser.AssetItem(InFullName);
            ContentBrowserCtrl.MyAssets.Add(Item);
        }
        UpdateAssetItemStatus(Item, Object);
        Item.IsArchetype = CachedQueryArchetypeAssets.Contains(InFullName);
        Item.IsQuarantined = CachedQueryQuarantinedAssets.Contains(InFullName);
    }

    /// <summary>
    /// Adds the query's loaded objects to the asset view, as many as the tick's time allows
    /// </summary>
    /// <returns>true when all are in</returns>
    protected unsafe bool AssetQuery_AddLoadedAssets(double StartTime, QueryUpdateMode QueryMode)
    {
        ObjectList* Objects = CachedQueryObjects.Get();
        NameEntry* LoadedNames = GetLoadedAssetNames();
        for (; CachedQueryIteratorIndex < Module1.NumObjects(Objects); ++CachedQueryIteratorIndex)
        {
            if (IsAssetQueryTimeUp(StartTime, QueryMode))
            {
                return false;
            }
            UObject* Object = *Module1.GetObjectAt(Objects, CachedQueryIteratorIndex);
            string FullName = Module1.GetFullName(Object);
            Module1.AddName(LoadedNames, FullName);
            AddAssetItem(FullName, Object, QueryMode);
        }
        return true;
    }

    /// <summary>
    /// Adds the assets the game asset database found to the asset view, except those the loaded pass added,
    /// as many as the tick's time allows
    /// </summary>
    /// <returns>true when all are in</returns>
    protected unsafe bool AssetQuery_AddNonLoadedAssets(double StartTime, QueryUpdateMode QueryMode)
    {
        NameEntry* AssetNames = (NameEntry*)CachedQueryAssetFullNameFNamesFromGAD.Get();
        NameEntry* LoadedNames = GetLoadedAssetNames();
        for (; CachedQueryIteratorIndex < Module1.NumNames(AssetNames); ++CachedQueryIteratorIndex)
        {
            if (IsAssetQueryTimeUp(StartTime, QueryMode))
            {
                return false;
            }
            string FullName = Module1.GetNameAt(AssetNames, CachedQueryIteratorIndex);
            if (!Module1.HasName(LoadedNames, FullName))
            {
                // Assets in collections may be loaded though they are outside the selected packages
                AddAssetItem(FullName, Module1.FindObject(FullName), QueryMode);
            }
        }
        return true;
    }

    /// <summary>
    /// For a quick update, takes the assets the new query no longer finds out of the asset view (those it finds
    /// are updated in place). A full update, or one with no last query to follow, empties the view.
    /// </summary>
    protected unsafe void AssetQuery_RemoveMissingAssets(QueryUpdateMode QueryMode)
    {
        ContentBrowser.AssetViewModel Assets = ContentBrowserCtrl.MyAssets;
        if ((QueryMode & QueryUpdateMode.QuickUpdate) == 0 || !IsCapableOfQuickUpdate())
        {
            Assets.Clear();
            return;
        }

        UnrealEd.NameSet FoundNames = new UnrealEd.NameSet();
        NameEntry* AssetNames = (NameEntry*)CachedQueryAssetFullNameFNamesFromGAD.Get();
        for (int NextName = 0; NextName < Module1.NumNames(AssetNames); ++NextName)
        {
            FoundNames.Add(Module1.GetNameAt(AssetNames, NextName));
        }
        ObjectList* Objects = CachedQueryObjects.Get();
        for (int NextObject = 0; NextObject < Module1.NumObjects(Objects); ++NextObject)
        {
            FoundNames.Add(Module1.GetFullName(*Module1.GetObjectAt(Objects, NextObject)));
        }
        for (int NextAsset = Assets.Count - 1; NextAsset >= 0; --NextAsset)
        {
            if (!FoundNames.Contains(Assets[NextAsset].FullName))
            {
                Assets.RemoveAt(NextAsset);
            }
        }
    }

    /// <summary>
    /// Ends the query: what the game asset database found becomes the last query's, which a quick update
    /// follows; the query's data and objects are dropped and the engine goes idle.
    /// </summary>
    public unsafe void AssetQuery_ClearQuery()
    {
        if (CachedQueryAssetFullNameFNamesFromGAD.IsValid())
        {
            LastQueryAssetFullNameFNamesFromGAD.Reset(CachedQueryAssetFullNameFNamesFromGAD.Release());
            LastQueryLoadedAssetFullNames.Reset(CachedQueryLoadedAssetFullNames.Release());
        }
        CachedQueryData.reset();
        CachedQueryObjects.Reset();
        CachedQueryQuarantinedAssets = null;
        CachedQueryArchetypeAssets = null;
        CachedQueryIteratorIndex = 0;
        QueryEngineState = EContentBrowserQueryState.Idle;
    }

    /// <summary>
    /// Syncs the browser to the objects: selects the packages that hold them and has the asset view select them
    /// once it shows them. Objects the host hands in are queued, and the next tick syncs to them.
    /// </summary>
    /// <returns>true if there is anything to sync to</returns>
    public unsafe bool SyncToObjects(ObjectList* InObjects)
    {
        ObjectList* SyncObjects = CallbackEventSyncObjects.Get();
        if (InObjects != SyncObjects)
        {
            Module1.CopyObjectList(SyncObjects, InObjects);
            bAssetViewSyncRequested = true;
            return Module1.NumObjects(SyncObjects) > 0;
        }

        List<ContentBrowser.ObjectContainerNode> PackageNodes = new List<ContentBrowser.ObjectContainerNode>();
        List<string> AssetNames = new List<string>();
        for (int NextObject = 0; NextObject < Module1.NumObjects(InObjects); ++NextObject)
        {
            UObject* Object = *Module1.GetObjectAt(InObjects, NextObject);
            ContentBrowser.ObjectContainerNode PackageNode = UPackageToPackage(Module1.GetOutermost(Object));
            if (PackageNode != null && !PackageNodes.Contains(PackageNode))
            {
                PackageNodes.Add(PackageNode);
            }
            AssetNames.Add(Module1.GetFullName(Object));
        }
        ContentBrowserCtrl.MySourcesPanel.SetSelectedPackages(PackageNodes);
        ContentBrowserCtrl.AssetView.SetDeferredSelection(AssetNames);
        return AssetNames.Count > 0;
    }

    /// <summary>
    /// Adds the objects of the assets selected in the asset view to the list; assets that aren't loaded are
    /// loaded first when bLoadIfNeeded is set, else left out
    /// </summary>
    protected unsafe void GetSelectedObjects(ObjectList* OutObjects, bool bLoadIfNeeded)
    {
        foreach (ContentBrowser.AssetItem Item in ContentBrowserCtrl.AssetView.AssetListView.SelectedItems)
        {
            UObject* Object = Module1.FindObject(Item.FullName);
            if (Object == null && bLoadIfNeeded && IsAssetValidForLoading(Item.FullyQualifiedPath))
            {
                Object = Module1.LoadObject(Item.FullName);
            }
            UpdateAssetItemStatus(Item, Object);
            if (Object != null)
            {
                Module1.AddObject(OutObjects, Object);
            }
        }
    }

    /// <summary>
    /// Makes the objects of the assets selected in the asset view the editor's selection set
    /// </summary>
    protected unsafe void SelectObjectsOfSelectedAssets(bool bLoadIfNeeded)
    {
        ObjectList SelectedObjects = default(ObjectList);
        GetSelectedObjects(&SelectedObjects, bLoadIfNeeded);
        Module1.SelectObjects(&SelectedObjects);
        Module1.DestroyObjectList(&SelectedObjects);
    }

    /// <summary>
    /// Propagates the asset view's selection outward: its loaded assets become the editor's selection set.
    /// Selections made as a side effect of a menu command aren't propagated.
    /// </summary>
    public void SyncSelectedObjectsWithGlobalSelectionSet()
    {
        if (!bIsExecutingMenuCommand)
        {
            SelectObjectsOfSelectedAssets(false);
        }
    }

    /// <summary>
    /// When assets selected in the asset view aren't loaded, loads them, so that the editor's selection set can
    /// hold them, and makes them its selection set
    /// </summary>
    public void LoadSelectedObjectsIfNeeded()
    {
        foreach (ContentBrowser.AssetItem Item in ContentBrowserCtrl.AssetView.AssetListView.SelectedItems)
        {
            if (!Item.IsLoaded)
            {
                SelectObjectsOfSelectedAssets(true);
                break;
            }
        }
    }

    /// <summary>
    /// Writes the assets selected in the asset view to the string, as MarshalAssetItems does
    /// </summary>
    /// <returns>The number of selected assets</returns>
    public unsafe int GenerateSelectedAssetString(FString* OutResultString)
    {
        List<ContentBrowser.AssetItem> SelectedAssets = new List<ContentBrowser.AssetItem>();
        foreach (ContentBrowser.AssetItem Item in ContentBrowserCtrl.AssetView.AssetListView.SelectedItems)
        {
            SelectedAssets.Add(Item);
        }
        Module1.SetFString(OutResultString, MarshalAssetItems(SelectedAssets));
        return SelectedAssets.Count;
    }

    /// <summary>
    /// Changes the source control state the package's node shows
    /// </summary>
    public void SetSourceControlState(ContentBrowser.Package pkg, ESourceControlState InState)
    {
        UpdatePackageSCCState(pkg, InState);
    }

    /// <summary>
    /// Shows the packages' source control states again when they changed, or when forced to
    /// </summary>
    protected void ConditionalUpdateSCC(int bForceUpdate)
    {
        if (bIsSCCStateDirty || bForceUpdate != 0)
        {
            bIsSCCStateDirty = false;
            UpdatePackagesTreeUI();
        }
    }

    /// <summary>
    /// Rebuilds the packages tree from the loaded packages (and groups) that hold assets of the browsable
    /// types and the packages the game asset database knows, then shows each package's state on its node.
    /// </summary>
    protected unsafe void UpdatePackagesTree(bool bUsingFlatList)
    {
        UnrealEd.NameSet PackageNames = new UnrealEd.NameSet();

        FilteredPackageMap FilteredPackages = default(FilteredPackageMap);
        GroupPackageList GroupPackages = default(GroupPackageList);
        PackageList Packages = default(PackageList);
        GetFilteredPackageList(ClassToBrowsableObjectTypeMap.Get(), &FilteredPackages, &GroupPackages, &Packages);
        for (int NextPackage = 0; NextPackage < Module1.NumPackages(&Packages); ++NextPackage)
        {
            PackageNames.Add(Module1.GetPackageName(*Module1.GetPackageAt(&Packages, NextPackage)));
        }
        // The group list has the package list's layout
        for (int NextPackage = 0; NextPackage < Module1.NumPackages((PackageList*)&GroupPackages); ++NextPackage)
        {
            PackageNames.Add(Module1.GetPackageName(*Module1.GetPackageAt((PackageList*)&GroupPackages, NextPackage)));
        }
        Module1.DestroyPackageList(&Packages);
        Module1.DestroyPackageList((PackageList*)&GroupPackages);
        Module1.DestroyPackageList((PackageList*)&FilteredPackages);

        List<string> SystemTags;
        Module1.GetCollectionListForTagSearch(Module1.GAssetDB(), out SystemTags, ETagQueryOptions.Type.TQO_System);
        foreach (string Tag in SystemTags)
        {
            if (Module1.ParseSystemTagType(Tag) == ESystemTagType.OutermostPackage)
            {
                PackageNames.Add(Module1.GetTagValue(Tag));
            }
        }

        List<string> SortedNames = new List<string>(PackageNames);
        SortedNames.Sort(StringComparer.OrdinalIgnoreCase);
        ContentBrowserCtrl.MySources.SetPackageNames(SortedNames, bUsingFlatList);
        UpdatePackagesTreeUI();
    }

    /// <summary>
    /// Shows on the node whether its package is loaded, whether it has unsaved changes, and its source control
    /// state. Package is null when it isn't loaded.
    /// </summary>
    protected unsafe void UpdatePackagesTreeUI(ContentBrowser.ObjectContainerNode Node, UPackage* Package)
    {
        if (Node != null)
        {
            Node.IsLoaded = Package != null;
            Node.IsModified = Package != null && Module1.IsPackageDirty(Package) != 0;
            UpdatePackageSCCState(Node, Package);
        }
    }

    /// <summary>
    /// Shows the loaded package's source control state on its node; a node whose package isn't loaded keeps its icon
    /// </summary>
    protected unsafe void UpdatePackageSCCState(ContentBrowser.ObjectContainerNode PackageItem, UPackage* Package)
    {
        if (Package != null)
        {
            UpdatePackageSCCState(PackageItem, Module1.GetPackageSCCState(Package));
        }
    }

    /// <summary>
    /// The packages tree's node of the package, or null
    /// </summary>
    protected unsafe ContentBrowser.ObjectContainerNode UPackageToPackage(UPackage* Package)
    {
        return (Package == null) ? null : ContentBrowserCtrl.MySources.FindNode(Module1.GetPackageName(Package));
    }

    /// <summary>
    /// The loaded package of the packages tree's node, or null
    /// </summary>
    protected unsafe UPackage* PackageToUPackage(ContentBrowser.ObjectContainerNode Node)
    {
        return (Node == null) ? null : Module1.FindPackage(Node.PathName);
    }

    /// <summary>
    /// Lists the packages and groups selected in the sources panel: each loaded one into OutPackageList (null
    /// for one that isn't loaded) and, when OutPackageNames is given, its name beside it. With bit 0 of
    /// PackageMask set only the loaded ones are listed.
    /// </summary>
    public unsafe void GetSelectedPackages(PackageList* OutPackageList, FStringArray* OutPackageNames, uint PackageMask)
    {
        List<string> Names = new List<string>();
        foreach (ContentBrowser.ObjectContainerNode Node in ContentBrowserCtrl.MySourcesPanel.GetSelectedPackages())
        {
            Names.Add(Node.PathName);
        }
        AddPackagesByName(Names, OutPackageList, OutPackageNames, PackageMask);
    }

    /// <summary>
    /// Lists the outermost packages of the packages and groups selected in the sources panel, each once, as
    /// GetSelectedPackages does
    /// </summary>
    public unsafe void GetSelectedRootPackages(PackageList* OutPackageList, FStringArray* OutPackageNames, uint PackageMask)
    {
        List<string> Names = new List<string>();
        foreach (ContentBrowser.ObjectContainerNode Node in ContentBrowserCtrl.MySourcesPanel.GetSelectedPackages())
        {
            string RootName = Node.PathName.Split('.')[0];
            if (!Names.Contains(RootName))
            {
                Names.Add(RootName);
            }
        }
        AddPackagesByName(Names, OutPackageList, OutPackageNames, PackageMask);
    }

    protected unsafe void AddPackagesByName(List<string> InNames, PackageList* OutPackageList, FStringArray* OutPackageNames, uint PackageMask)
    {
        foreach (string Name in InNames)
        {
            UPackage* Package = Module1.FindPackage(Name);
            if (Package != null || (PackageMask & 1) == 0)
            {
                Module1.AddPackage(OutPackageList, Package);
                if (OutPackageNames != null)
                {
                    Module1.AddFStringArrayItem(OutPackageNames, Name);
                }
            }
        }
    }

    /// <summary>
    /// Hides the browser's pane
    /// </summary>
    protected unsafe void OnCloseButtonClicked(object Sender, RoutedEventArgs Args)
    {
        if (ParentBrowserWindow != null)
        {
            Module1.ShowBrowserPane(Module1.GetBrowserManager(Module1.GUnrealEd), Module1.GetBrowserPaneId((WxBrowser*)ParentBrowserWindow), 0u);
        }
    }

    /// <summary>
    /// Opens another content browser pane beside this one
    /// </summary>
    protected unsafe void OnCloneButtonClicked(object Sender, RoutedEventArgs Args)
    {
        if (ParentBrowserWindow != null)
        {
            Module1.CloneBrowserPane(Module1.GetBrowserManager(Module1.GUnrealEd), Module1.GetBrowserPaneId((WxBrowser*)ParentBrowserWindow));
        }
    }

    /// <summary>
    /// Floats the browser's pane, or docks it when it floats (only hooked up when there is a parent pane)
    /// </summary>
    protected unsafe void OnFloatOrDockButtonClicked(object Sender, RoutedEventArgs Args)
    {
        Module1.ToggleBrowserPaneFloating(Module1.GetBrowserManager(Module1.GUnrealEd), Module1.GetBrowserPaneId((WxBrowser*)ParentBrowserWindow));
    }

    /// <summary>
    /// Keyboard hook: Ctrl+F goes to the search box; F5 rebuilds the packages tree and queries the assets again
    /// </summary>
    protected void OnKeyPressed(object Sender, KeyEventArgs EventArgs)
    {
        if (EventArgs.Key == Key.F && Keyboard.Modifiers == ModifierKeys.Control)
        {
            GoToSearch();
            EventArgs.Handled = true;
        }
        else if (EventArgs.Key == Key.F5)
        {
            RequestPackageListUpdate(false, 1);
            UpdateAssetsInView();
            EventArgs.Handled = true;
        }
    }

    /// <summary>
    /// Runs a command of the browser's menus: a "new object" command opens the editor's dialog for its factory,
    /// a collection command acts on the selected collections, a package command on the selected packages
    /// </summary>
    public unsafe void ExecuteMenuCommand(object Sender, ExecutedRoutedEventArgs EventArgs)
    {
        RoutedCommand Command = (RoutedCommand)EventArgs.Command;
        EventArgs.Handled = true;
        bIsExecutingMenuCommand = true;
        if (Command.OwnerType == typeof(ContentBrowser.ObjectFactoryCommands))
        {
            // The parameter is the factory's index plus NewObjectCommandBase
            UClass* FactoryClass = *Module1.GetClassAt(ObjectFactoryClasses.Get(), (int)EventArgs.Parameter - NewObjectCommandBase);
            Module1.ShowNewObjectDialog(Module1.ConstructFactory(FactoryClass, 0));
        }
        else if (Command.OwnerType == typeof(ContentBrowser.CollectionCommands))
        {
            ExecuteCollectionCommand(Command, EventArgs.Parameter as string);
        }
        else
        {
            ExecutePackageCommand(Command);
        }
        bIsExecutingMenuCommand = false;
    }

    /// <summary>
    /// Handles whether a command of the browser's menus can run, by the kind of command
    /// </summary>
    public unsafe void CanExecuteMenuCommand(object Sender, CanExecuteRoutedEventArgs EventArgs)
    {
        RoutedCommand Command = (RoutedCommand)EventArgs.Command;
        if (Command.OwnerType == typeof(ContentBrowser.ObjectFactoryCommands))
        {
            CanExecuteNewObjectCommand(Sender, EventArgs);
        }
        else if (Command.OwnerType == typeof(ContentBrowser.CollectionCommands))
        {
            CanExecuteCollectionCommand(Sender, EventArgs);
        }
        else
        {
            PackageList Packages = default(PackageList);
            FStringArray PackageNames = default(FStringArray);
            GetSelectedPackages(&Packages, &PackageNames, 0);
            OnCanExecutePackageCommand(Sender, EventArgs, &Packages, &PackageNames);
            Module1.DestroyPackageList(&Packages);
            Module1.DestroyFStringArray(&PackageNames);
        }
    }

    /// <summary>
    /// Runs a collection command on the selected collections. Rename and the copies act on one collection and
    /// take the new name from the command's parameter (a copy keeps the name when there is none).
    /// </summary>
    protected void ExecuteCollectionCommand(RoutedCommand Command, string InNewName)
    {
        foreach (ContentBrowser.EBrowserCollectionType Type in Enum.GetValues(typeof(ContentBrowser.EBrowserCollectionType)))
        {
            foreach (string Name in ContentBrowserCtrl.MySourcesPanel.GetSelectedCollectionNames(Type))
            {
                if (Command == ContentBrowser.CollectionCommands.Destroy)
                {
                    DestroyCollection(Name, Type);
                }
                else if (Command == ContentBrowser.CollectionCommands.Rename)
                {
                    CopyCollection(Name, Type, InNewName, Type, true);
                }
                else
                {
                    ContentBrowser.EBrowserCollectionType NewType = (Command == ContentBrowser.CollectionCommands.CreateSharedCopy) ? ContentBrowser.EBrowserCollectionType.CT_SharedCollection : ContentBrowser.EBrowserCollectionType.CT_PrivateCollection;
                    CopyCollection(Name, Type, InNewName ?? Name, NewType, false);
                }
            }
        }
    }

    /// <summary>
    /// Runs a package command on the outermost packages of the selection: loads them fully, unloads them, checks
    /// them for errors, or saves them (checked out first; cooked packages can't be saved)
    /// </summary>
    protected unsafe void ExecutePackageCommand(RoutedCommand Command)
    {
        PackageList Packages = default(PackageList);
        FStringArray PackageNames = default(FStringArray);
        // Loading needs the names of the packages that aren't loaded; the other commands act on loaded ones
        GetSelectedRootPackages(&Packages, &PackageNames, (Command == ContentBrowser.PackageCommands.FullyLoadPackage) ? 0u : DefaultSelectedPackageMask);
        if (Command == ContentBrowser.PackageCommands.FullyLoadPackage)
        {
            Module1.LoadPackages(&PackageNames);
        }
        else if (Command == ContentBrowser.PackageCommands.UnloadPackage)
        {
            Module1.UnloadPackages(&Packages);
        }
        else if (Command == ContentBrowser.PackageCommands.CheckErrors)
        {
            Module1.CheckPackagesForErrors(&Packages);
        }
        else if (ContainsCookedPackageInSet(&Packages) != 0)
        {
            ContentBrowserCtrl.PlayWarning(UnrealEd.Utils.Localize("ContentBrowser_Warning_CannotSaveCookedPackages"));
        }
        else
        {
            CheckOutRootPackages(&Packages);
            Module1.SavePackages(&Packages);
        }
        Module1.DestroyPackageList(&Packages);
        Module1.DestroyFStringArray(&PackageNames);

        RequestPackageListUpdate(false, 1);
        RequestAssetListUpdate(AssetListRefreshMode.UIOnly, 0u, 1u);
    }

    /// <summary>
    /// Runs one of the object context menu's commands on the selected assets, loading them first
    /// </summary>
    protected unsafe void ExecuteCustomObjectCommand(int CommandId)
    {
        bIsExecutingMenuCommand = true;
        ObjectList SelectedObjects = default(ObjectList);
        GetSelectedObjects(&SelectedObjects, true);
        Module1.ExecuteObjectCommand(CommandId, &SelectedObjects);
        Module1.DestroyObjectList(&SelectedObjects);
        bIsExecutingMenuCommand = false;
    }

    /// <summary>
    /// Copies the thumbnail's pixels (Bgr32) into the bitmap, which has the thumbnail's size
    /// </summary>
    public unsafe void CopyThumbnailToWriteableBitmap(FObjectThumbnail* InThumbnail, WriteableBitmap OutBitmap)
    {
        PayloadBuffer* ImageData = Module1.GetUncompressedImageData(InThumbnail);
        if (Module1.NumBytes(ImageData) > 0)
        {
            int Width = Module1.GetImageWidth(InThumbnail);
            OutBitmap.WritePixels(new Int32Rect(0, 0, Width, Module1.GetImageHeight(InThumbnail)), new IntPtr(Module1.GetByteAt(ImageData, 0)), Module1.NumBytes(ImageData), Width * 4);
        }
    }
}
