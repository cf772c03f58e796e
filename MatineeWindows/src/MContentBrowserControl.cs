using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Interop;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using ContentBrowser;

internal partial class MContentBrowserControl : ContentBrowser.IContentBrowserBackendInterface, IDisposable
{
    public class CachedQueryDataType
    {
        public System.Collections.ObjectModel.ReadOnlyCollection<string>            SelectedSharedCollectionNames        = null;
        public System.Collections.ObjectModel.ReadOnlyCollection<string>            SelectedPrivateCollectionNames       = null;
        public System.Collections.ObjectModel.ReadOnlyCollection<string>            SelectedLocalCollectionNames         = null;
        public UnrealEd.NameSet                                                      SelectedPathNames                    = null;
        public UnrealEd.NameSet                                                      SelectedOutermostPackageNames        = null;
        public UnrealEd.NameSet                                                      ExplicitlySelectedOutermostPackageNames = null;
    }

    protected class CollectionSelectRequest
    {
        public ContentBrowser.EBrowserCollectionType CollectionType     = ContentBrowser.EBrowserCollectionType.CT_SharedCollection;
        public string                                CollectionName     = null;
    }

    /// Value returned by InitContentBrowser when the UI was created
    private const uint InitContentBrowserResultOK = 1;
    /// Win32 show command used to display the interop window
    private const int SW_SHOW = 5;
    /// First command id of the "new object" factory commands
    private const int NewObjectCommandBase = 18649;
    /// Command id preferred as the default (double-click) command
    private const int PreferredDefaultCommandId = 18954;
    /// Command id used as the default when no preferred command is supported
    private const int FallbackDefaultCommandId = 11029;
    /// Range of object commands that can run regardless of the asset selection
    private const int SelectionIndependentCommandRangeStart = 18978;
    private const int SelectionIndependentCommandRangeEnd = 19978;
    /// Further object commands that can run regardless of the asset selection
    private const int SelectionIndependentCommandA = 20103;
    private const int SelectionIndependentCommandB = 20309;
    private const int SelectionIndependentCommandC = 20310;
    private const int SelectionIndependentCommandD = 20311;
    /// Package flag marking a cooked package
    private const uint PackageFlagCooked = 8;
    /// Mask passed when gathering the selected packages
    private const uint DefaultSelectedPackageMask = 1;

                                            /// Marked true after being initialized so that it can only happen once.
    protected static bool							RecentItemsInitialized = false;
											/// This is the main UI control for the ContentBrowser
    protected MainControl							ContentBrowserCtrl;
											/// Pointer to the content browser that's our parent window
	protected unsafe WxContentBrowserHost*			ParentBrowserWindow;
											/// Interop container for the WPF portion of the ContentBrowserControl
	protected HwndSource							InteropWindow;
											/// The backend UObject created for this Content Browser instance
	protected unsafe FContentBrowser*				NativeBrowserPtr = null;
											/// Native container for the list of user-selectable object types
	protected readonly BrowsableTypeList			BrowsableObjectTypeList;
											/// UClass Names of all classes that should have their assets found as Content Browser "Shared Thumbnail" objects
	protected readonly DisposableClassSetHandle			SharedThumbnailClasses;
											/// UClass Names of all classes that have object factories in the editor
	protected readonly DisposableClassSetHandle			ObjectFactoryClasses;
											/// Map of Factory Class Names ==> local list of UClasses for each Factory
	protected readonly DisposableBrowsableTypeToClassMapHandle			BrowsableObjectTypeToClassMap;
											/// Map of whole UClass name ==> user-settable Category name
	protected readonly DisposableClassToBrowsableTypeMapHandle			ClassToBrowsableObjectTypeMap;
											/// Map of class names to their corresponding browsable class names
    protected Dictionary<string, List<string>>                   ClassNameToBrowsableTypeNameMap = null;
											/// Map of class names to their corresponding border colors
	protected Dictionary<string, Color>						ClassNameToBorderColorMap = null;
											/// The set that holds the names of all assets that should be quarantined
	protected UnrealEd.NameSet						AssetTypeNames = null;
											/// Serializable object container to hold ScriptReferencer results
	protected readonly DisposableObjectListHandle			ReferencedObjects;
											/// Current state of the async query engine
	protected EContentBrowserQueryState				QueryEngineState = EContentBrowserQueryState.Idle;
											/// set to TRUE when the SCC state of an object has changed and we need to update our tree SCC status
	protected bool									bIsSCCStateDirty = false;

											/// Misc SyncTimer flags go here
	protected bool									bPackageListUpdateRequested		= false;		// Set if PackageList needs updating
	protected bool									bPackageListUpdateUIRequested	= false;		// When set, instead of just updating packages who's SCC state changed, upate the whole tree
	protected bool									bPackageFilterUpdateRequested	= false;		// Set if PackageFilter needs updating
	protected bool									bCollectionListUpdateRequested	= false;		// Set if CollectionList needs updating
	protected bool									bCollectionListUpdateUIRequested= false;		// Set if CollectionList needs a UI update (only re-sync whateve is already selected in the list)
	protected bool									bAssetViewUpdateRequested		= false;		// Set if AssetView needs updating (rebuild entire list)
	protected bool									bAssetViewUpdateUIRequested		= false;		// Set if AssetView needs UI updating (only update the UI for objects that we already know about)
	protected bool									bDoFullAssetViewUpdate			= false;		// If true, don't do quick update in AssetView if possible
	protected bool									bAssetViewSyncRequested			= false;		// Set to set the AssetView selection to the set currently in UnrealEd
    protected bool                                  bCollectionSyncRequested        = false;        // Set to set the CollectionList/Collection Tabs selection to the set specified
	protected uint									AssetUpdateFlags			    = 0; 		// Flags to apply to the next assetview update (only applies if bAssetViewUpdateUIRequested is true)

    protected List<CollectionSelectRequest>         CollectionSelectRequests        = null;         // The list of collections to select in the source panel tree

                                                                                                    // To keep track of whether to show certain confirmation prompts
    protected static bool[]                         ShowConfirmationPrompt          = { true, true, true, true }; 
 
											/// Whether the sources tree has been initialized
	protected bool									bHasInitializedTree = false;
											/// When exporting a resource, the most recent path that a resource was exported to
	protected unsafe string							LastExportPath;
											/// When importing a resource, the most recent path that a resource was imported from
	protected unsafe string							LastImportPath;
											/// The most recent path given to a user-initiated open file operation
	protected unsafe string							LastOpenPath;
											/// The most recent path given to a user-initiated save file operation
	protected unsafe string							LastSavePath;
											/// Filter spec index for the last import
	protected int									LastImportFilter = 0;

                                            // Misc member vars
    protected bool                                  bIsExecutingMenuCommand         = false;    // Set to true when we're executing a menu command (so that we don't sync to nodes when we select them as a side effect of the command)

                                            // Record of the last thing we selected in the asset view
    protected unsafe string                         LastPreviewedAssetFullName;

                                            // Cached data from the last query to the asset data browser.
                                            // It is somewhat expensive to recalculate many of these, so we save it off when we do a query
                                            // This way we can early-out of a query if none of the state variables that form our query
                                            // have changed since last time
	protected readonly msclr.ScopedHandle			CachedQueryData;
    protected readonly DisposableAssetNameListHandle			CachedQueryAssetFullNameFNamesFromGAD;
    protected readonly DisposableAssetNameListHandle			LastQueryAssetFullNameFNamesFromGAD;
	protected UnrealEd.NameSet						CachedQueryQuarantinedAssets;
    protected int                                   CachedQueryIteratorIndex;      // used to track progress of the query across update cycles
	protected readonly DisposableObjectListHandle			CachedQueryObjects;
	protected readonly DisposableLoadedAssetNameListHandle			CachedQueryLoadedAssetFullNames;
	protected readonly DisposableLoadedAssetNameListHandle			LastQueryLoadedAssetFullNames;

											// Arrays containing objects that were updated (~usually~ in response to
											// global editor callbacks)
	protected readonly DisposableObjectListHandle			CallbackEventObjects;
	protected readonly DisposablePackageListHandle			CallbackEventPackages;
	protected readonly DisposableObjectListHandle			CallbackEventSyncObjects;

    /// <summary>
    /// Cleans the native object pointer and the handles for the interop window
    /// </summary>
    private unsafe void Cleanup()
    {
        NativeBrowserPtr = null;
        DisposeOfInteropWindow();
    }

    private void Shutdown()
    {
    }

    /// <summary>
    /// Calls dispose on InteropWindow and cleans up
    /// </summary>
    protected void DisposeOfInteropWindow()
    {
        // The null check and the reset to null make repeated calls harmless.
        if ( InteropWindow != null )
        {
            InteropWindow.Dispose();
        }
        InteropWindow = null;
    }

    /// <summary>
    /// Initializes the managed side of the ContentBrowser.  Creates the interop window within UnrealEd and hosts
    /// a WPF control in the interop window.
    /// </summary>
    public unsafe uint InitContentBrowser( WxContentBrowserHost* InParentBrowser, HWND__* InParentWindowHandle )
    {
        ParentBrowserWindow = InParentBrowser;

        QueryEngineState = EContentBrowserQueryState.Idle;
        bIsSCCStateDirty = false;

        LastExportPath = Module1.ConvertFStringToString( &Module1.GApp->LastExportDirectory );
        LastImportPath = Module1.ConvertFStringToString( &Module1.GApp->LastImportDirectory );
        LastOpenPath = Module1.ConvertFStringToString( &Module1.GApp->LastOpenDirectory );
        LastSavePath = Module1.ConvertFStringToString( &Module1.GApp->LastSaveDirectory );
        LastImportFilter = 0;

        // Initialize the list of browsable objects
        InitBrowsableObjectTypeList();

        InitFactoryClassList();

        // Create the interop window and host the ContentBrowserCtrl within it
        HwndSourceParameters Params = new HwndSourceParameters( "ContentBrowserHost" );
        Params.PositionX = 0;
        Params.PositionY = 0;

        IntPtr ParentWindow = new IntPtr( InParentWindowHandle );

        Params.ParentWindow = ParentWindow;
        // The window is created as a visible child of the parent editor window.
        Params.WindowStyle = 
            (int)(WS.WS_CHILD) | 
            (int)(WS.WS_VISIBLE);

        InteropWindow = new HwndSource( Params );
        // Manual sizing leaves the window size to Resize.
        InteropWindow.SizeToContent = SizeToContent.Manual;

        // The WPF resources must be set up before MainControl is created, since the control is
        // built right after.
        Module1.SetupWPFResources();
        ContentBrowserCtrl = new MainControl();
        ContentBrowserCtrl.Initialize(this);

        // The root visual is set before the recent list and the event hooks, because those use the
        // hosted control.
        InteropWindow.RootVisual = ContentBrowserCtrl;
        InitRecentObjectsList();

        // Add our worker procedure to handle messages
        InteropWindow.AddHook(new HwndSourceHook(this.MessageHookFunction));

        // hook up events
        ContentBrowserCtrl.CloseButton.IsEnabled = true;
        ContentBrowserCtrl.CloseButton.Click        += new RoutedEventHandler(OnCloseButtonClicked);

        ContentBrowserCtrl.CloneButton.IsEnabled = true;
        ContentBrowserCtrl.CloneButton.Click += new RoutedEventHandler(OnCloneButtonClicked);

		// If we don't have a parent browser, don't let the user do this.
		if (ParentBrowserWindow != null)
		{
			ContentBrowserCtrl.FloatOrDockButton.IsEnabled = true;
			ContentBrowserCtrl.FloatOrDockButton.Click += new RoutedEventHandler(OnFloatOrDockButtonClicked);
		}
		else
		{
			ContentBrowserCtrl.FloatOrDockButton.IsEnabled = false;
			ContentBrowserCtrl.FloatOrDockButton.Visibility = System.Windows.Visibility.Collapsed;
		}

		// Add a hook so that we can catch keyboard events
        ContentBrowserCtrl.KeyDown += new KeyEventHandler( OnKeyPressed );

        // Add a hook so that we can catch mouse events
        ContentBrowserCtrl.MouseDown += new MouseButtonEventHandler(OnMouseButtonPressed);

		// Initialize the collections list
		UpdateCollectionsList();

		// The HwndSource handle is turned into the native window pointer that ShowWindow expects.
		HWND__* InteropHwnd = (HWND__*)InteropWindow.Handle.ToPointer();

		// Immediately show this window
		Module1.ShowWindow( InteropHwnd, SW_SHOW );

		return InitContentBrowserResultOK;
    }

    /// <summary>
    /// Retrieves the BrowserHost data structure with which this content browser is associated.
    /// </summary>
    public unsafe WxContentBrowserHost* GetParentBrowserWindow()
    {
		return ParentBrowserWindow;
    }

    /// <summary>
    /// Sets keyboard focus to the interop window
    /// </summary>
    public void SetFocus()
    {
        if ( InteropWindow != null )
        {
            ContentBrowserCtrl.Focus();
        }
    }

    /// <summary>
    /// Emulates UIWindow functions. Sets the enabled flag of the control.
    /// </summary>
    /// <param name="bInEnable">If TRUE, enables the control</param>
    public void EnableWindow( bool bInEnable )
    {
        if ( ContentBrowserCtrl != null )
        {
            ContentBrowserCtrl.IsEnabled = bInEnable;
        }
    }

    /// <summary>
    /// Retrieves a pointer to the local set of classes that are listed as Shared Thumbnails.
    /// </summary>
    /// <returns>Pointer to the list of "shared thumbnail" classes</returns>
    public unsafe ClassSet* GetSharedThumbnailClasses()
    {
        ClassSet* ReturnValue = null;

        if ( SharedThumbnailClasses.IsValid() )
        {
            ReturnValue = SharedThumbnailClasses.Get();
        }

        return ReturnValue;
    }

    /// <summary>
    /// Requests an update of the tags catalogue list.
    /// </summary>
    public virtual unsafe void UpdateTagsCatalogue()
    {
        List<string> QueryResults = null;
        QueryResults = new List<string>();

		ETagQueryOptions.Type TagQueryType;

		// The tag catalogue shows either system tags or user-defined tags, never both at once.
		if (CBDefs.ShowSystemTags)
		{
			TagQueryType = ETagQueryOptions.Type.TQO_System;
		}
		else
		{
			TagQueryType = ETagQueryOptions.Type.TQO_UserDefined;
		}

        Module1.GetCollectionListForTagSearch(Module1.GAssetDB(), out QueryResults, TagQueryType);

        ContentBrowserCtrl.SetTagsCatalog(QueryResults);
    }

    /// <summary>
    /// Requests a re-query and resync of the assets shown in the asset view.
    /// </summary>
    public virtual void UpdateAssetsInView()
    {
        bDoFullAssetViewUpdate = true;
        StartAssetQuery();
    }

    /// <summary>
    /// Gets some data about tag naming limitations from GAD
    /// </summary>
    /// <returns>An object that can be polled for items that are important for tag naming</returns>
    public virtual ContentBrowser.TagUtils.EngineTagDefs GetTagDefs()
    {
        // The tag rules use the database's maximum tag length, with '[' and ']' as the bracket
        // characters.
        var ReturnValue = new ContentBrowser.TagUtils.EngineTagDefs(GADDefs.MaxTagLength, '[', ']');

        return ReturnValue;
    }

    /// <summary>
    /// Requests the creation of a new tag
    /// </summary>
    /// <param name="InTag">The string value of the new tag that is to be created</param>
    /// <returns>True if the tag was successfully created</returns>
    public virtual unsafe bool CreateTag(string InTag)
    {
        bool CreateTagResult;
        FGameAssetDatabase* GameAssetDB = Module1.GAssetDB();

        // Note the tag name should be pre-approved.  We just try and do the deed and trust that the result is
        // good enough to trust the UI.
        if (Module1.HasTag(GameAssetDB, InTag) == false)
        {
            Module1.Logf( (FOutputDevice*)Module1.GWarn, Module1.FStringToTChar(Module1.GetNameStringField(GameAssetDB)) );
            string WarnMessage = UnrealEd.Utils.Localize("ContentBrowser_Warning_FailedCreateTag");
            ContentBrowserCtrl.PlayWarning(WarnMessage);

            CreateTagResult = false;
        }
        else
        {
            CreateTagResult = true;
        }

        return CreateTagResult;
    }

    /// <summary>
    /// Requests the deletion of a tag
    /// </summary>
    /// <param name="InTag">The string value of the tag that is to be destroyed</param>
    public virtual unsafe bool DestroyTag(string InTag)
    {
        bool DestroyTagResult;
        FGameAssetDatabase* GameAssetDB = Module1.GAssetDB();

        // Note the tag name should be pre-approved.  We just try and do the deed and trust that the result is
        // good enough to trust the UI.
        if (Module1.RemoveTag(GameAssetDB, InTag) == false)
        {
            Module1.Logf( (FOutputDevice*)Module1.GWarn, Module1.FStringToTChar(Module1.GetNameStringField(GameAssetDB)) );
            string WarnMessage = UnrealEd.Utils.Localize("ContentBrowser_Warning_FailedDestroyTag");
            ContentBrowserCtrl.PlayWarning(WarnMessage);

            DestroyTagResult = false;
        }
        else
        {
            DestroyTagResult = true;
        }

        return DestroyTagResult;
    }

    /// <summary>
    /// Requests that the tag be copied (duplicated) or renamed (when 'bInMove' is true)
    /// </summary>
    /// <param name="InCurrentTagName">The string value of the current tag name</param>
    /// <param name="InNewTagName">The string value of the new tag name</param>
    /// <param name="bInMove">true for moving a tag, false for copying a tag</param>
    /// <returns>True if the tag was successfully copied or renamed</returns>
    public virtual unsafe bool CopyTag(string InCurrentTagName, string InNewTagName, bool bInMove)
    {
        bool CopyTagResult;
        FGameAssetDatabase* GameAssetDB = Module1.GAssetDB();

        // Note the tag names are pre-approved.  We just try and do the deed and trust that the result is good
        // enough to trust the UI
        if (Module1.MoveTag(GameAssetDB, InCurrentTagName, InNewTagName, bInMove))
        {
            CopyTagResult = true;
        }
        else
        {
            Module1.Logf( (FOutputDevice*)Module1.GWarn, Module1.FStringToTChar(Module1.GetNameStringField(GameAssetDB)) );
            string WarnMessage = UnrealEd.Utils.Localize("ContentBrowser_Warning_FailedCopyOrRenameTag");
            ContentBrowserCtrl.PlayWarning(WarnMessage);
            
            CopyTagResult = false;
        }

        return CopyTagResult;
    }

    /// <summary>
    /// Requests the creation of a new collection
    /// </summary>
    /// <param name="InCollectionName">The string value representing the collection name that is to be created</param>
	/// <param name="InType">Determines whether this is a local, private, or shared collection</param>
    /// <returns>True if the collection was successfully created</returns>
    public virtual unsafe bool CreateCollection(string InCollectionName, ContentBrowser.EBrowserCollectionType InType)
    {
        bool CreateCollectionResult;
		
		EGADCollection.Type GADType = BrowserCollectionTypeToGADType( InType );
        FGameAssetDatabase* GameAssetDB = Module1.GAssetDB();

        if (Module1.HasCollection(GameAssetDB, InCollectionName, GADType))
        {
            RequestCollectionListUpdate(false);
            CreateCollectionResult = true;
        }
        else
        {
            Module1.Logf( (FOutputDevice*)Module1.GWarn, Module1.FStringToTChar(Module1.GetNameStringField(GameAssetDB)) );
            string WarnMessage = UnrealEd.Utils.Localize("ContentBrowser_Warning_FailedCreateCollection");
            ContentBrowserCtrl.PlayWarning(WarnMessage);

            CreateCollectionResult = false;
        }

        return CreateCollectionResult;
    }

    /// <summary>
    /// Requests the deletion of a collection
    /// </summary>
    /// <param name="InCollectionName">The name of the collection that is to be destroyed</param>
    /// <param name="InType">The type of the collection</param>
    public virtual unsafe bool DestroyCollection(string InCollectionName, ContentBrowser.EBrowserCollectionType InType)
    {
        bool DestroyCollectionResult = false;

		EGADCollection.Type GADType = BrowserCollectionTypeToGADType( InType );
        FGameAssetDatabase* GameAssetDB = Module1.GAssetDB();

        if (Module1.RemoveCollection(GameAssetDB, InCollectionName, GADType))
        {
            RequestCollectionListUpdate(false);
            DestroyCollectionResult = true;
        }
        else
        {
            Module1.Logf( (FOutputDevice*)Module1.GWarn, Module1.FStringToTChar(Module1.GetNameStringField(GameAssetDB)) );
            string WarnMessage = UnrealEd.Utils.Localize("ContentBrowser_Warning_FailedDestroyCollection");
            ContentBrowserCtrl.PlayWarning(WarnMessage);
        }

        return DestroyCollectionResult;
    }

    /// <summary>
    /// Requests that the collection be copied (duplicated) or renamed (when 'bInMove' is true)
    /// </summary>
    /// <param name="InCurrentCollectionName">The string value of the current collection name</param>
    /// <param name="InNewCollectionName">The string value of the new collection name</param>
    /// <param name="InCurrentType">Enum value indicating the Browser Type of the current collection</param>
    /// <param name="InNewType">Enum value indicating the Browser Type of the new collection</param>
    /// <param name="bInMove">true for moving a collection, false for copying a collection</param>
    public virtual unsafe bool CopyCollection(string InCurrentCollectionName, ContentBrowser.EBrowserCollectionType InCurrentType, 
                                              string InNewCollectionName, ContentBrowser.EBrowserCollectionType InNewType, bool bInMove)
    {
        bool CopyCollectionResult;

        EGADCollection.Type GADCurrentType = BrowserCollectionTypeToGADType(InCurrentType);
		EGADCollection.Type GADNewType = BrowserCollectionTypeToGADType(InNewType);
        FGameAssetDatabase* GameAssetDB = Module1.GAssetDB();

        if (Module1.MoveCollection(GameAssetDB, InCurrentCollectionName, GADCurrentType, InNewCollectionName, GADNewType, bInMove))
        {
            RequestCollectionListUpdate(false);
            CopyCollectionResult = true;
        }
        else
        {
            Module1.Logf( (FOutputDevice*)Module1.GWarn, Module1.FStringToTChar(Module1.GetNameStringField(GameAssetDB)) );
            string WarnMessage = UnrealEd.Utils.Localize("ContentBrowser_Warning_FailedCopyOrRenameCollection");
            ContentBrowserCtrl.PlayWarning(WarnMessage);

            CopyCollectionResult = false;
        }

        return CopyCollectionResult;
    }

    /// <summary>
    /// Requests that the specified collection be selected and its assets displayed
    /// </summary>
    /// <param name="InCollectionName">The string value of the desired collection</param>
    /// <param name="InType">The type of the collection</param>
    public void SelectCollection(string InCollectionName, ContentBrowser.EBrowserCollectionType InType)
    {
        // On super quick operations sometimes the ContentBrowser system switches the collection name before the 
        // control has a chance to sync
        // This causes the Controls to not be aware that a new collection name has taken place, so it erroneously 
        // resyncs
        // For now just remember what the user wants to select for a sync cycle so that this doesn't happen
        CollectionSelectRequest Request = null;
        // The list is created the first time it is needed. Requests pile up until the next tick
        // applies them all in ConditionalUpdateCollections.
        if (CollectionSelectRequests == null)
        {
            CollectionSelectRequests = new List<CollectionSelectRequest>();
        }
        Request = new CollectionSelectRequest();
        Request.CollectionName = InCollectionName;
        Request.CollectionType = InType;
        CollectionSelectRequests.Add(Request);

        // Only the flag is set here. The actual selection waits for the next Tick so it happens
        // after any pending update of the collection list.
        bCollectionSyncRequested = true;
    }

    /// <summary>
    /// Puts the specified list of assets into an exclusion list which appears in the Asset View but does not get sent to UnrealEd.  
    /// Used to prevent users from making changes to potentially unstable assets.  
    /// </summary>
    /// <param name="AssetsToQuarantine">The collection of the assets that are to be quarantined</param>
    /// <returns>true if all specified assets were successfully quarantined</returns>
    public virtual bool QuarantineAssets(ICollection<ContentBrowser.AssetItem> AssetsToQuarantine)
    {
        return AddTagToAssets(AssetsToQuarantine, Module1.BuildSystemTag(ESystemTagType.Quarantined, ""));
    }

    /// <summary>
    /// Removes the specified list of assets from the quarantine list to allow normal editing.
    /// </summary>
    /// <param name="AssetsToRelease">The list of assets that are to be removed from the quarantine list</param>
    /// <returns>true if all specified assets were released</returns>
    public virtual bool LiftQuarantine(ICollection<ContentBrowser.AssetItem> AssetsToRelease)
    {
        return RemoveTagFromAssets(AssetsToRelease, Module1.BuildSystemTag(ESystemTagType.Quarantined, ""));
    }

    /// <summary>
    /// Marshals data about a set of assets from a collection of ContentBrowser.Asset
    /// to a '|' separated list of comma separated AssetType,FullyQualified pairs
    /// </summary>
    /// <param name="InAssetItems">A collection of ContentBrowser.AssetItems</param>
    /// <returns>A string containing all data marshalled out</returns>
    public virtual string MarshalAssetItems(ICollection<ContentBrowser.AssetItem> InAssetItems)
    {
        System.Text.StringBuilder ReturnValue = null;
        ReturnValue = new System.Text.StringBuilder();

        using (IEnumerator<ContentBrowser.AssetItem> IterAssets = InAssetItems.GetEnumerator())
        {
            ContentBrowser.AssetItem AssetData = null;
            while (IterAssets.MoveNext())
            {
                AssetData = IterAssets.Current;
                // The '|' separator goes only between entries. For example, two items give
                // "Texture2D,Pkg.Tex|Material,Pkg.Mat", and an empty collection gives an empty
                // string.
                if (ReturnValue.Length > 0)
                {
                    ReturnValue.Append('|');
                }
                ReturnValue.Append(AssetData.AssetType);
                ReturnValue.Append(',');
                ReturnValue.Append(AssetData.FullyQualifiedPath);
            }
        }

        return ReturnValue.ToString();
    }

    /// <summary>
    /// Queries as to whether the GameAssetDatabase instance is writable (meaning tagging work could
    /// succeed) or if it's is using an offline non-writable database
    /// </summary>
    /// <returns>true if the GAD is in a mode that wouldn't allow it to change data on the FS</returns>
    public virtual unsafe bool IsGameAssetDatabaseReadonly()
    {
        return Module1.IsDatabaseEmpty(Module1.GAssetDB());
    }

    /// <summary>
    /// Takes a list of browsable type names and compares it to the browsable types of the asset type specified
    /// </summary>
    /// <param name="AssetType">A class name of an asset that is being queried against the filter</param>
    /// <param name="IsArchetype">True if the asset being considered is an archetype</param>
    /// <param name="BrowsableTypeNames">A list of browsable type names selected in the filter</param>
    /// <returns>True if any of the items in the list matches the asset type while respecting the archetype flag</returns>
    public virtual bool IsAssetAnyOfBrowsableTypes(string AssetType, bool IsArchetype, ICollection<string> BrowsableTypeNames)
    {
        List<string> TypeNamesForClass = null;
        // When the class is not in the map, TypeNamesForClass stays null, and without the
        // archetype flag the result is then false.
        ClassNameToBrowsableTypeNameMap.TryGetValue(AssetType, out TypeNamesForClass);

        // hack to treat archetypes as if they are of type 'Archetype'
        if (IsArchetype)
        {
            // If it wasn't defined as a browsable type then we still need to create an empty list in order
            // to add 'archetypes' to it; otherwise work on a copy so the shared map entry stays unchanged
            if (TypeNamesForClass == null)
            {
                TypeNamesForClass = new List<string>();
            }
            else
            {
                // The list is copied so that adding "Archetypes" does not change the list stored
                // in the shared map.
                TypeNamesForClass = new List<string>(TypeNamesForClass);
            }
            // The literal has to match the browsable type name that the filter offers for
            // archetypes.
            TypeNamesForClass.Add("Archetypes");
        }

        bool Returnvalue = false;
        // If no BrowsableType set was defined for the particular class, we can't possibly have an intersection
        if (TypeNamesForClass == null)
        {
            Returnvalue = false;
        }
        else
        {
            Returnvalue = TagUtils.AnyElementsInCommon(BrowsableTypeNames, TypeNamesForClass);
        }

        return Returnvalue;
    }

    /// <summary>
    /// Takes a list of browsable type names and compares it to the browsable types of the asset specified
    /// </summary>
    /// <param name="ItemToCheck">AssetItem being queried against the filter</param>
    /// <param name="BrowsableTypeNames">A list of browsable type names selected in the filter</param>
    /// <returns>True if any of the items in the list matches the AssetType while respecting the archetype flag</returns>
    public virtual bool IsAssetAnyOfBrowsableTypes(ContentBrowser.AssetItem ItemToCheck, ICollection<string> BrowsableTypeNames)
    {
        return IsAssetAnyOfBrowsableTypes(ItemToCheck.AssetType, ItemToCheck.IsArchetype, BrowsableTypeNames);
    }

    /// <summary>
    /// Tries to add the given tag to all the assets in the list provided
    /// </summary>
    /// <param name="InAssets">List of asset item objects that are to received the tag</param>
    /// <param name="TagToAdd">The tag to add to each asset</param>
    /// <returns>true if the tag was successfully added to all assets</returns>
    public virtual unsafe bool AddTagToAssets(ICollection<ContentBrowser.AssetItem> InAssets, string TagToAdd)
    {
        FGameAssetDatabase* GameAssetDB = Module1.GAssetDB();
        bool TagResult = false;

        // When the database is empty no call is made, so the result stays false and the warning
        // below is shown.
        if (Module1.IsDatabaseEmpty(GameAssetDB) == false)
        {
            List<string> NamesToBeTagged = new List<string>();
            using (IEnumerator<ContentBrowser.AssetItem> IterAssets = InAssets.GetEnumerator())
            {
                ContentBrowser.AssetItem AssetData = null;
                while (IterAssets.MoveNext())
                {
                    AssetData = IterAssets.Current;
                    string FullName = AssetData.FullName;

                    List<string> SystemTags = null;
                    Module1.GetTagListForAssetSearch(GameAssetDB, FullName, ETagQueryOptions.Type.TQO_AllTags, out SystemTags);

                    // If it doesn't have the associated tag, add it to the list
                    if (!SystemTags.Contains(TagToAdd))
                    {
                        NamesToBeTagged.Add(FullName);
                    }
                }
            }
            // Try and add the tags to all assets in the list
            TagResult = Module1.AddTagToAssets(GameAssetDB, NamesToBeTagged, TagToAdd);
        }

        // Handle status messages
        if (TagResult == false)
        {
            Module1.Logf( (FOutputDevice*)Module1.GWarn, Module1.FStringToTChar(Module1.GetNameStringField(GameAssetDB)) );

            ContentBrowserCtrl.PlayWarning(UnrealEd.Utils.Localize("ContentBrowser_Warning_FailedTagAsset"));
        }

        return TagResult;
    }

    /// <summary>
    /// Tries to remove the given tag from all the assets in the list provided
    /// </summary>
    /// <param name="InAssets">List of asset item objects that are to lose the tag</param>
    /// <param name="TagToRemove">The tag to remove from each asset</param>
    /// <returns>true if the tag was successfully removed from all assets</returns>
    public virtual unsafe bool RemoveTagFromAssets(ICollection<ContentBrowser.AssetItem> InAssets, string TagToRemove)
    {
        FGameAssetDatabase* GameAssetDB = Module1.GAssetDB();
        bool TagResult = false;

        if (Module1.IsDatabaseEmpty(GameAssetDB) == false)
        {
            List<string> NamesToRemove = new List<string>();
            using (IEnumerator<ContentBrowser.AssetItem> IterAssets = InAssets.GetEnumerator())
            {
                ContentBrowser.AssetItem AssetData = null;
                while (IterAssets.MoveNext())
                {
                    AssetData = IterAssets.Current;
                    string FullName = AssetData.FullName;

                    List<string> SystemTags = null;
                    Module1.GetTagListForAssetSearch(GameAssetDB, FullName, ETagQueryOptions.Type.TQO_AllTags, out SystemTags);

                    // If it has the associated tag, add it to the list
                    if (SystemTags.Contains(TagToRemove))
                    {
                        NamesToRemove.Add(FullName);
                    }
                }
            }
            // Try and remove the tags from all assets in this list
            TagResult = Module1.RemoveTagFromAssets(GameAssetDB, NamesToRemove, TagToRemove);
        }

        // Handle status messages
        if (TagResult == false)
        {
            ContentBrowserCtrl.PlayWarning(UnrealEd.Utils.Localize("ContentBrowser_Warning_FailedUntagAsset"));
            Module1.Logf( (FOutputDevice*)Module1.GWarn, Module1.FStringToTChar(Module1.GetNameStringField(GameAssetDB)) );
        }

        return TagResult;
    }

    /// <summary>
    /// Adds a "new object" entry to the context menu for each object factory
    /// 
    /// Because of how WPF commands work, we must register a command for our new object commands
    /// All of these have the same OwnerType though, so we create new RoutedCommands on demand when building the context menu
    /// </summary>
    /// <param name="ctxMenu">The context menu that receives the entries</param>
    public virtual unsafe void PopulateObjectFactoryContextMenu( ContextMenu ctxMenu )
    {
        MenuItem ContextMenuEntry = null;

        string FactoryMenuHeader = null;
        string EntryName = null;
        RoutedUICommand EntryCommand = null;
        CommandBinding NewObjCommandBinding = null;

        FactoryMenuHeader = UnrealEd.Utils.Localize( "ContentBrowser_AssetView_NewObject" );

        if ( (bool)ObjectFactoryClasses )
        {
            // The bindings added below last only as long as this menu is open. The Closed handler
            // takes them off the asset view again.
            ctxMenu.Closed += new RoutedEventHandler(OnObjectFactoryContextMenuClosed);

            // Add a MenuItem for each supported factory
            ClassSet* FactoryClasses = ObjectFactoryClasses.Get();
            for ( int nextFactory = 0; nextFactory < Module1.NumClasses(FactoryClasses); ++nextFactory )
            {
                UClass* FactoryClass = *Module1.GetClassAt( FactoryClasses, nextFactory );
                UFactory* factoryCDO = Module1.ConstructFactory( FactoryClass, 0 );
                EntryName = Module1.ConvertFStringToString( &factoryCDO->Description );

                ContextMenuEntry = new MenuItem();

                // Create the Command used and register the command binding on the asset view
                EntryCommand = new RoutedUICommand( "" + EntryName, EntryName, typeof(ObjectFactoryCommands) );
                NewObjCommandBinding = new CommandBinding( EntryCommand, ExecuteMenuCommand, CanExecuteMenuCommand );
                ContentBrowserCtrl.AssetView.CommandBindings.Add( NewObjCommandBinding );

                // Set the MenuItem properties
                ContextMenuEntry.Header = FactoryMenuHeader + EntryName;
                ContextMenuEntry.Command = EntryCommand;

                // The parameter is the factory index plus NewObjectCommandBase. Index 2 becomes
                // 18651, and CanExecuteNewObjectCommand subtracts the base again to check it.
                ContextMenuEntry.CommandParameter = nextFactory + NewObjectCommandBase;
                ContextMenuEntry.IsEnabled = true;

                // Finally, add it to the list shown in the menu
                ctxMenu.Items.Add( ContextMenuEntry );
            }
        }
    }

    /// <summary>
    /// Removes the command bindings that were registered for the object factory context menu
    /// </summary>
    /// <param name="Sender"></param>
    /// <param name="CloseEventArgs"></param>
    public void OnObjectFactoryContextMenuClosed( object Sender, RoutedEventArgs CloseEventArgs )
    {
        // Remove all New Object CommandBindings
        RoutedCommand BindingOwner = null;
        // The loop runs backwards so that RemoveAt does not shift entries that have not been
        // checked yet. Only the bindings whose command is owned by ObjectFactoryCommands are removed.
        for ( int nextBinding = ContentBrowserCtrl.AssetView.CommandBindings.Count - 1; 
                nextBinding >= 0; --nextBinding )
        {
            CommandBinding Binding = ContentBrowserCtrl.AssetView.CommandBindings[ nextBinding ];
            BindingOwner = Binding.Command as RoutedCommand;
            if ( BindingOwner != null && BindingOwner.OwnerType == typeof(ObjectFactoryCommands) )
            {
                ContentBrowserCtrl.AssetView.CommandBindings.RemoveAt( nextBinding );
            }
        }
    }

    /// <summary>
    /// Converts the native list of object supported commands to a WPF menu item structure
    /// </summary>
    /// <param name="InCommands">The commands supported for a particular object</param>
    /// <param name="OutMenuItems">An empty list that will be replaced with the list of contextmenu compatible WPF commands</param>
    public unsafe void BuildContextMenu( SupportedCommandList* InCommands, int InDefaultCommandId, System.Type InTypeID, CommandBindingCollection InOutCommandBindingList, ref List<object> OutMenuItems )
    {
        MenuItem MenuEntry = null;
        MenuItem TmpMenuEntry = null;

        Dictionary<int, MenuItem> TmpMenu = null;
        TmpMenu = new Dictionary<int, MenuItem>();

        // The list passed in by the caller is always replaced with a new one.
        OutMenuItems = new List<object>();
        for ( int NextCommand = 0; NextCommand < Module1.NumCommands(InCommands); ++NextCommand )
        {
            FObjectSupportedCommandType* SupportedCommand = Module1.GetCommandAt( InCommands, NextCommand );
            // An ID of -1 marks a separator. Separators are always added at the top level,
            // whatever ParentId they carry.
            if ( (*SupportedCommand).ID != -1 )
            {
                MenuEntry = new MenuItem();
                MenuEntry.Command = new RoutedUICommand( Module1.ConvertFStringToString(&(*SupportedCommand).DisplayName), "CustomObjectCommand", InTypeID );
                // Every entry adds its binding to the caller's collection, so building the same
                // menu twice adds the bindings twice.
                InOutCommandBindingList.Add( new CommandBinding( MenuEntry.Command, OnCustomObjectCommand, CanExecuteCustomObjectCommand ) );
                MenuEntry.CommandParameter = (*SupportedCommand).ID;

                // Set as a default event for this MenuItem if appropriate
                if ( InDefaultCommandId != -1 && (*SupportedCommand).ID == InDefaultCommandId )
                {
                    MenuEntry.FontWeight = FontWeights.Bold;
                }

                // Only the lowest bit of bIsEnabled is read.
                MenuEntry.IsEnabled = ( ((*SupportedCommand).bIsEnabled & 1) != 0 );
                // Entries are keyed by their position in InCommands, so ParentId is a position in
                // the list and not a command ID. A parent must come earlier in the list, because
                // the indexer throws for a key that is missing.
                TmpMenu.Add( NextCommand, MenuEntry );

                // If the parent is -1, add it to the top level for this item.  Otherwise, add it as a sub
                // item to the proper menu item
                if ( (*SupportedCommand).ParentId == -1 )
                {
                    OutMenuItems.Add( MenuEntry );
                }
                else
                {
                    TmpMenuEntry = TmpMenu[ (*SupportedCommand).ParentId ];

                    if ( TmpMenuEntry != null )
                    {
                        TmpMenuEntry.Items.Add( MenuEntry );
                    }
                }
            }
            else
            {
                // This is a menu separator
                var SeparatorItem = new System.Windows.Controls.Separator();
                OutMenuItems.Add( SeparatorItem );
            }
        }
    }

    /// <summary>
    /// Determines what collections the specified asset is a member of.
    /// </summary>
    /// <param name="InFullName">The full name of the asset that is to be queried</param>
    /// <param name="InType">Indicates whether shared or private collections are to be returned</param>
    /// <returns>Sorted list of the names of the collections this asset is a member of</returns>
    public virtual unsafe List<string> QueryCollectionsForAsset(string InFullName, ContentBrowser.EBrowserCollectionType InType)
    {
        List<string>              ReturnResult = null;

        List<string> SystemTagList = null;
        Module1.GetTagListForAssetSearch( Module1.GAssetDB(), InFullName, ETagQueryOptions.Type.TQO_AllTags, out SystemTagList);

        // Any type other than shared is searched as private, and that includes local.
        ESystemTagType TargetTagType = (InType == EBrowserCollectionType.CT_SharedCollection) ? ESystemTagType.SharedCollection : ESystemTagType.PrivateCollection;

        ReturnResult = new List<string>();
        foreach (string TagItem in SystemTagList)
        {
            // filter to only tags of the correct type
            if (Module1.ParseSystemTagType(TagItem) == TargetTagType)
            {
                // private collections are only applicable if the current user owns them
                if (TargetTagType == ESystemTagType.PrivateCollection)
                {
                    // Private collection tags that belong to other users are skipped.
                    if (!Module1.IsMyUserCollection(TagItem))
                    {
                        continue;
                    }
                }

                string CollectionName = Module1.GetTagValue(TagItem);
                ReturnResult.Add(CollectionName);
            }
        }

        // The names are sorted with the default string comparison.
        ReturnResult.Sort();

        return ReturnResult;
    }

    /// <summary>
    /// Event handler for when the asset selection changes within the ContentBrowser
    /// Propagates the selection outward to the engine and other systems.
    /// </summary>
    /// <param name="Sender"></param>
    /// <param name="Args"></param>
    public virtual void OnAssetSelectionChanged(object Sender, ContentBrowser.AssetView.AssetSelectionChangedEventArgs Args)
    {
        SyncSelectedObjectsWithGlobalSelectionSet();
    }

    /// <summary>
    /// Returns a list of strings corresponding to each of the browsable object types
    /// </summary>
    /// <returns>A list of all of the browsable object types</returns>
    public virtual unsafe List<string> GetObjectTypeFilterList()
    {
        List<string> Returnvalue = null;
        Returnvalue = new List<string>();
        for (int CurrentIndex = 0; CurrentIndex < Module1.NumBrowsableTypes(BrowsableObjectTypeList.Get()); ++CurrentIndex)
        {
            Returnvalue.Add( Module1.ConvertFStringToString( Module1.GetOptionName( *Module1.GetBrowsableTypeAt(BrowsableObjectTypeList.Get(), CurrentIndex) ) ) );
        }

        return Returnvalue;
    }

    /// <summary>
    /// Given a list of 'class names' (e.g. classes listed in the configuration file) returns a list of 
    /// current browsable options that are represented by those 'class names'
    /// </summary>
    /// <param name="ClassNameList">The full list of 'class names' to be translated to browsable type names</param>
    /// <returns>Returns the list of browsable type names</returns>
    public virtual List<string> GetBrowsableTypeNameList(List<string> ClassNameList)
    {
        List<string> Returnvalue = new List<string>();

        List<string> TypeNamesForClass = null;
        for (int ClassIndex = 0, ClassNameListCount = ClassNameList.Count; ClassIndex < ClassNameListCount; ++ClassIndex )
        { 
            // A class name with no entry has no browsable types and adds nothing.
            if (!ClassNameToBrowsableTypeNameMap.TryGetValue(ClassNameList[ClassIndex], out TypeNamesForClass))
            {
                continue;
            }

            int BrowsableCount = TypeNamesForClass.Count;
            for (int BrowsableIndex = 0; BrowsableIndex < BrowsableCount; ++BrowsableIndex)
            {
                // Duplicates are skipped while keeping the order in which names are first seen.
                // For example, classes mapping to [A, B] and [B, C] give [A, B, C].
                if (!Returnvalue.Contains(TypeNamesForClass[BrowsableIndex]))
                {
                    Returnvalue.Add(TypeNamesForClass[BrowsableIndex]);
                }
            }
        }

        return Returnvalue;
    }

    /// <summary>
    /// Mouse Button hook function.  Called when a mouse button is pressed to provide forward/back support for the content browser
    /// </summary>
    /// <param name="Sender">The control sending the message</param>
    /// <param name="EventArgs">Mouse information</param>
    public void OnMouseButtonPressed( object Sender, MouseButtonEventArgs EventArgs )
    {
        // Check to see if they're pressing one of the special buttons
        switch ( EventArgs.ChangedButton )
        {
            case MouseButton.XButton1:
                ContentBrowserCtrl.HistoryGoBack();
                break;

            case MouseButton.XButton2:
                ContentBrowserCtrl.HistoryGoForward();
                break;
        }
    }

    /// <summary>
    /// Creates a thumbnail based on the thumbnail data stored in the thumbnail
    /// </summary>
    /// <param name="InThumbnail">The thumbnail data to use when creating the BitmapSource</param>
    public unsafe BitmapSource CreateBitmapSourceForThumbnail(FObjectThumbnail* InThumbnail)
    {
        PayloadBuffer* TmpArray = Module1.GetUncompressedImageData(InThumbnail);

        BitmapSource ReturnValue = null;

        IntPtr TmpPointer;
        uint BufferSize, Stride;

        PixelFormat CurrentPixelFormat = PixelFormats.Bgr32;

        // Bgr32 uses four bytes per pixel and rows have no padding. For example, a width of 256
        // gives a stride of 1024 bytes.
        Stride = (uint)(Module1.GetImageWidth(InThumbnail) * 4);
        ReturnValue = null;

        // With no image bytes the method returns null and makes no bitmap.
        if ( Module1.NumBytes(TmpArray) > 0 )
        {
            BufferSize = (uint)Module1.NumBytes(TmpArray);
            TmpPointer = new IntPtr( Module1.GetByteAt( TmpArray, 0 ) );
            // At 96 DPI one pixel equals one device-independent unit, so the thumbnail shows at
            // its native size.
            ReturnValue = BitmapSource.Create( Module1.GetImageWidth(InThumbnail), Module1.GetImageHeight(InThumbnail), 96.0, 96.0, CurrentPixelFormat, null, TmpPointer, (int)(BufferSize), (int)(Stride) );
        }

        return ReturnValue;
    }

    /// <summary>
    /// Creates a thumbnail based on the thumbnail data stored in the thumbnail
    /// </summary>
    /// <param name="InThumbnail">The thumbnail data to use when creating the WriteableBitmap</param>
    public unsafe WriteableBitmap CreateWriteableBitmapForThumbnail(FObjectThumbnail* InThumbnail)
    {
        WriteableBitmap Returnvalue = null;

        var CurrentPixelFormat = PixelFormats.Bgr32;
        // The bitmap is sized from the thumbnail before the pixels are copied in, so the copy must
        // match these dimensions.
        Returnvalue = new WriteableBitmap( Module1.GetImageWidth(InThumbnail), Module1.GetImageHeight(InThumbnail), 96.0, 96.0, CurrentPixelFormat, null );

        CopyThumbnailToWriteableBitmap(InThumbnail, Returnvalue);

        return Returnvalue;
    }

    /// <summary>
    /// Given a list of selected items, toggles the object type filters
    /// that match their object types.  For multiple selections where there are mixed selections
    /// all the corresponding filters will be toggled.
    /// </summary>
    /// <param name="SelectedItems">The currently selected items</param>
    public void FilterSelectedObjectTypes(List<ContentBrowser.AssetItem> SelectedItems)
    {
        // Current set of selected filters for Object Types
        var CurrentSelectedOptions = ContentBrowserCtrl.FilterPanel.ObjectTypeFilterTier.GetSelectedOptions();

        // Find a list of all the object type values that match the selected items
        var SelectedObjectTypes = new List<string>();
        foreach (var CurrentItem in SelectedItems)
        {
            // Duplicate asset types are removed first, so each class is looked up once.
            if (!SelectedObjectTypes.Contains(CurrentItem.AssetType))
            {
                SelectedObjectTypes.Add(CurrentItem.AssetType);
            }
        }
        List<string> BrowserNames = GetBrowsableTypeNameList(SelectedObjectTypes);
        // Each matching filter is toggled on its own. For example, with {A} selected and browsable
        // names {A, B}, the result is {B}.
        for (int CurrentIndex = 0; CurrentIndex < BrowserNames.Count; ++CurrentIndex)
        {
            if (CurrentSelectedOptions.Contains(BrowserNames[CurrentIndex]))
            {
                CurrentSelectedOptions.Remove(BrowserNames[CurrentIndex]);
            }
            else
            {
                CurrentSelectedOptions.Add(BrowserNames[CurrentIndex]);
            }
        }

        ContentBrowserCtrl.FilterPanel.ObjectTypeFilterTier.SetSelectedOptions(CurrentSelectedOptions);
    }

    /// <summary>
    /// Using a ghost tag, temporarily mark the given item as a ghost
    /// so that it isn't allowed to manifest in the browser
    /// </summary>
    /// <param name="Asset">The asset to mark as a ghost</param>
    public virtual unsafe void LocallyTagAssetAsGhost(ContentBrowser.AssetItem Asset)
    {
        string GhostID = null;

        // The tick count makes the ghost tag value differ between calls made at different times.
        long TickTime = System.DateTime.Now.Ticks;
        GhostID =  TickTime.ToString();

        Module1.ReTagAsset(Module1.GAssetDB(), Asset.FullName, Module1.BuildSystemTag(ESystemTagType.Ghost, GhostID), true);
    }

    /// <summary>
    /// Removes the "unverified" marking for that item
    /// </summary>
    /// <param name="Asset">The asset to remove the "unverified" marking from</param>
    public virtual unsafe void LocallyRemoveUnverifiedTagFromAsset(ContentBrowser.AssetItem Asset)
    {
        Module1.UnTagAsset(Module1.GAssetDB(), Asset.FullName, Module1.BuildSystemTag(ESystemTagType.Unverified, ""));
    }

	/// <summary>
	/// Returns a list of the game-specific asset types (item types) that result in a quarantine action
	/// </summary>
	/// <returns></returns>
	public virtual UnrealEd.NameSet GetAssetTypeNames()
	{
		return AssetTypeNames;
	}

	/// <summary>
	/// Returns 1 if any of the specified packages are cooked packages
	/// </summary>
	/// <param name="Packages">The list of packages that need to be checked</param>
	/// <returns>Returns 1 if any of the packages in the list are cooked packages</returns>
	public unsafe uint ContainsCookedPackageInSet(PackageList* Packages)
	{
        for ( int NextPackage = 0; NextPackage < Module1.NumPackages(Packages); ++NextPackage )
        {
            UPackage* Package = *Module1.GetPackageAt( Packages, NextPackage );
            // Null entries are skipped. Any single cooked package makes the result 1.
            if (Package != null && ((*Package).PackageFlags & PackageFlagCooked) != 0)
            {
                return 1;
            }
        }
		return 0;
	}

	/// <summary>
	/// Returns the border color for the specified class
	/// </summary>
	/// <param name="InObjectTypeName">The name of the object class</param>
	/// <returns></returns>
	public virtual Color GetAssetVisualBorderColorForObjectTypeName(string InObjectTypeName)
	{
		Color BorderColor;
        // Classes with no entry in the map get a black border.
        var ReturnValue = ClassNameToBorderColorMap.TryGetValue(InObjectTypeName, out BorderColor) ? BorderColor : Colors.Black;

		return ReturnValue;
	}

    /// <summary>
    /// Determines the 'date added' value for the given asset
    /// </summary>
    /// <param name="InAssetItem">The asset to generate a date added value for</param>
    /// <returns>The date and time the asset was added to the db.  Defaults to midnight today if this data doesn't exist</returns>
    public virtual unsafe DateTime GenerateDateAddedForAsset(ContentBrowser.AssetItem InAssetItem)
    {
        // Midnight today is returned when the asset has no DateAdded tag.
        DateTime ReturnTime = DateTime.Today;

        List<string> SystemTags = null;
        Module1.GetTagListForAssetSearch(Module1.GAssetDB(), InAssetItem.FullName, ETagQueryOptions.Type.TQO_Asset, out SystemTags);

        foreach (string CurrentTag in SystemTags)
        {
            ESystemTagType Type = Module1.ParseSystemTagType(CurrentTag);
            if (Type == ESystemTagType.DateAdded)
            {
                string DateString = Module1.GetTagValue(CurrentTag);
                // The tag value is read as a count of DateTime ticks. A value that is not a number
                // throws FormatException, and a value above long.MaxValue wraps to a negative
                // number in the cast.
                ulong ResultingTicks = Convert.ToUInt64(DateString);
                DateTime Result = new DateTime((long)ResultingTicks);
                ReturnTime = Result;
                // Only the first DateAdded tag is used.
                break;
            }
        }

        return ReturnTime;
    }

    /// <summary>
	/// Returns 1 if the ContentBrowser's packages can be packaged by UPackage::SavePackage.
	/// Note that even if this method returns 1, the package may ultimately fail to save.
	/// </summary>
	/// <param name="PackageToSave">The package requesting to be saved</param>
	/// <returns>1 if the package is allowed to save, 0 otherwise</returns>
	public unsafe uint AllowPackageSave(UPackage* PackageToSave)
	{
		// Saving is always allowed here.
		return 1;
	}

	/// <summary>
	/// Fills the list with UnrealPackages that are currently highlighted by the content browser.
	/// </summary>
	/// <param name="OutPackageList">A list of UnrealPackages that should be saved</param>
	public unsafe void GetSelectedRootPackages(PackageList* OutPackageList)
	{
        // These overloads pass no extra filter and use the default package mask.
        GetSelectedRootPackages(OutPackageList, null, DefaultSelectedPackageMask);
    }

    /// <summary>
	/// Fills the list with UnrealPackages that are currently highlighted by the content browser.
	/// </summary>
	/// <param name="OutPackageList">A list of UnrealPackages that should be saved</param>
	public unsafe void GetSelectedPackages(PackageList* OutPackageList)
	{
        GetSelectedPackages(OutPackageList, null, DefaultSelectedPackageMask);
	}

	/// <summary>
	/// Checks out the list of packages
	/// </summary>
	/// <param name="Packages">List of packages to checkout</param>
	protected unsafe void CheckOutRootPackages(PackageList* Packages)
	{
		Module1.CheckOutPackages(Packages);
	}

    /// <summary>
    /// Updates the status of the indicated package command to determine whether it can be executed or not
    /// </summary>
    /// <param name="Sender">The object source of the execute request</param>
    /// <param name="EvtArgs">The event args associated with the execute.  Needed because we can set the Execute state here</param>
    /// <param name="Packages">The packages the command applies to; entries are null for packages that are not loaded</param>
    /// <param name="PackageNames">The names of the packages the command applies to</param>
    protected unsafe void OnCanExecutePackageCommand(object Sender, CanExecuteRoutedEventArgs EvtArgs, PackageList* Packages, FStringArray* PackageNames)
    {
        int TmpIdx;
        EvtArgs.Handled = true;

        bool CanExecuteValue = true;

        if (EvtArgs.Command == ContentBrowser.PackageCommands.FullyLoadPackage)
        {
            CanExecuteValue = false;
            for ( TmpIdx = 0; TmpIdx < Module1.NumPackages(Packages); ++TmpIdx )
            {
                // PackageNames will always be populated, but Packages will only contain a package if it already exists,
				// so we need to modify the "can execute" logic to allow working with non-existing packages
                UPackage* Package = *Module1.GetPackageAt(Packages, TmpIdx);

                // A null entry means the package is not loaded, so its name is checked to see
                // whether it could be loaded.
                if ( Package == null )
                {
					if ( IsAssetValidForLoading( Module1.ConvertFStringToString( Module1.GetStringAt(PackageNames, TmpIdx) ) ) )
					{
						CanExecuteValue = true;
						break;
					}
                }
                else if ( Module1.IsFullyLoaded(Package) == 0 )
                {
                    CanExecuteValue = true;
                    break;
                }
            }
        }
        else if ( EvtArgs.Command == ContentBrowser.PackageCommands.UnloadPackage 
		|| (EvtArgs.Command == ApplicationCommands.Save) 
		|| (EvtArgs.Command == ContentBrowser.PackageCommands.SaveAsset) 
		|| (EvtArgs.Command == ContentBrowser.PackageCommands.CheckErrors) )
        {
            // Enable this option if any of the packages is in memory
			CanExecuteValue = false;
            for ( TmpIdx = 0; TmpIdx < Module1.NumPackages(Packages); ++TmpIdx )
            {
                UPackage* Package = *Module1.GetPackageAt(Packages, TmpIdx);
                if (Package != null)
                {
                    CanExecuteValue = true;
                    break;
                }
            }
        }

		EvtArgs.CanExecute = CanExecuteValue;
    }

    // These are CAN Execute Handlers.  
    // End status should ALWAYS be to set EventArgs.CanExecute = true or false
    protected unsafe void CanExecuteNewObjectCommand(object Sender, CanExecuteRoutedEventArgs EventArgs)
    {
		int SelectedObjectFactoryIndex;
		bool CanExecuteValue;
        RoutedCommand MyRoutedCommand = null;

        EventArgs.Handled = true;

        CanExecuteValue = false;
		MyRoutedCommand = (RoutedCommand) EventArgs.Command;
        if (MyRoutedCommand.OwnerType == typeof(ContentBrowser.ObjectFactoryCommands))
        {
            // With no parameter, any command owned by ObjectFactoryCommands is allowed.
            if (EventArgs.Parameter == null)
            {
                CanExecuteValue = true;
            }
            else 
            {
                // The direct cast needs a boxed int. The index is accepted only if it lies within
                // 0 to the class count minus one and the class at that position is not null.
                SelectedObjectFactoryIndex = (int) EventArgs.Parameter - NewObjectCommandBase;
                if (ObjectFactoryClasses.IsValid() && 
                    SelectedObjectFactoryIndex >= 0 && 
                    SelectedObjectFactoryIndex < Module1.NumClasses(ObjectFactoryClasses.Get()) &&
                    *Module1.GetClassAt(ObjectFactoryClasses.Get(), SelectedObjectFactoryIndex) != null)
                {
                    CanExecuteValue = true;
                }
            }
        }

        EventArgs.CanExecute = CanExecuteValue;
    }

    /// <summary>
    /// Handles determining whether a collection command can produce execute in the UI.  
    /// Determines eligibility based on the selected collections in the sources panel
    /// </summary>
    protected void CanExecuteCollectionCommand(object Sender, CanExecuteRoutedEventArgs EventArgs)
    {
        RoutedCommand MyRoutedCommand = null;
        bool CanExecuteValue;
		int ItemsInSelection;
        bool bWasShared, bWasLocal, bWasPrivate;
		System.Collections.ObjectModel.ReadOnlyCollection<string> SelectedSharedCollections;
		System.Collections.ObjectModel.ReadOnlyCollection<string> SelectedLocalCollections;
		System.Collections.ObjectModel.ReadOnlyCollection<string> SelectedPrivateCollections;

        EventArgs.Handled = true;

        CanExecuteValue = false;
        MyRoutedCommand = (RoutedCommand) EventArgs.Command;
        if (MyRoutedCommand.OwnerType == typeof(ContentBrowser.CollectionCommands))
        {
            bWasShared = false;
            bWasLocal = false;

			SelectedSharedCollections = ContentBrowserCtrl.MySourcesPanel.GetSelectedCollectionNames(ContentBrowser.EBrowserCollectionType.CT_SharedCollection).AsReadOnly();
			SelectedPrivateCollections = ContentBrowserCtrl.MySourcesPanel.GetSelectedCollectionNames(ContentBrowser.EBrowserCollectionType.CT_PrivateCollection).AsReadOnly();
			SelectedLocalCollections = ContentBrowserCtrl.MySourcesPanel.GetSelectedCollectionNames(ContentBrowser.EBrowserCollectionType.CT_LocalCollection).AsReadOnly();

            // Shared takes precedence over private, and private over local. For example, a
            // selection of shared and local collections sets bWasShared and leaves bWasLocal
            // false.
            if (SelectedSharedCollections.Count > 0)
            {
                bWasShared = true;
            }
			else if (SelectedPrivateCollections.Count > 0)
			{
				bWasShared = false;
			}
            else if (SelectedLocalCollections.Count > 0)
            {
                bWasLocal = true;
            }

            // nothing selected is considered private (they can do everything as private)
            bWasPrivate = (bWasShared == false && bWasLocal == false);

			ItemsInSelection = SelectedPrivateCollections.Count + SelectedSharedCollections.Count + SelectedLocalCollections.Count;
			// With nothing selected, every collection command stays disabled.
			if (ItemsInSelection > 0)
			{
				// Local collections can't be renamed; shared collections only in admin mode
				if (MyRoutedCommand == ContentBrowser.CollectionCommands.Rename)
				{
                    // Renaming needs exactly one collection that is not local, and either a
                    // private one or a user who is a collections admin.
                    CanExecuteValue = (ItemsInSelection == 1 && bWasLocal == false && (bWasPrivate || IsUserCollectionsAdmin()));
				}

				if (MyRoutedCommand == ContentBrowser.CollectionCommands.CreateSharedCopy)
				{
                    CanExecuteValue = (ItemsInSelection == 1);
				}

				if (MyRoutedCommand == ContentBrowser.CollectionCommands.CreatePrivateCopy)
				{
                    CanExecuteValue = (ItemsInSelection == 1);
				}

				if (MyRoutedCommand == ContentBrowser.CollectionCommands.Destroy)
				{
					// Destroy is allowed for local or private selections, and for any selection
					// when the user is a collections admin.
					CanExecuteValue = (bWasLocal || bWasPrivate || IsUserCollectionsAdmin());
				}
			}
        }

        EventArgs.CanExecute = CanExecuteValue;
    }

    /// <summary>
    /// Retrieves whether a given prompt should be shown based on the given type
    /// </summary>
    /// <param name="InType">The type indicating which prompt is being considered</param>
    /// <returns>return true if the given prompt should display</returns>
    public virtual bool ShouldShowConfirmationPrompt(ContentBrowser.ConfirmationPromptType InType)
    {
        // The enum value is used as an array index. The array has four entries, so values outside
        // 0 to 3 throw IndexOutOfRangeException. The array is static, so the settings are shared
        // by every browser instance.
        return ShowConfirmationPrompt[(int)InType];
    }

    /// <summary>
    /// Syncs the content browser selection to the specified packages
    /// </summary>
    /// <param name="InPackages">The packages to sync to</param>
    public unsafe void SyncToPackages(PackageList* InPackages)
    {
        // make sure to select the package in the packages tree, otherwise it won't update the assets view
        ContentBrowser.ObjectContainerNode NewFolder = null;
        List<ContentBrowser.ObjectContainerNode> PkgsArray = null;
        NewFolder = null;
        PkgsArray = new List<ContentBrowser.ObjectContainerNode>();
        for ( int NextPackage = 0; NextPackage < Module1.NumPackages(InPackages); ++NextPackage )
        {
            // Packages with no node in the tree are left out of the selection.
            NewFolder = UPackageToPackage(*Module1.GetPackageAt(InPackages, NextPackage));
            if (NewFolder != null)
            {
                PkgsArray.Add(NewFolder);
            }
        }
        ContentBrowserCtrl.MySourcesPanel.SetSelectedPackages(PkgsArray);
    }

    /// <summary>
    /// Sets focus to the search box on the filter panel
    /// </summary>
    public unsafe void GoToSearch()
    {
		if( ParentBrowserWindow != null )
		{
			// The browser pane is shown first, when there is a parent, so the search box can take
			// focus.
			Module1.ShowBrowserPane(Module1.GetBrowserManager(Module1.GUnrealEd), Module1.GetBrowserPaneId((WxBrowser*)ParentBrowserWindow), 1u);
		}

        ContentBrowserCtrl.FilterPanel.GoToSearchBox();
    }

    /// <summary>
    /// Handles resizing the interop window
    /// </summary>
    /// <param name="x"> The x position of the new interop window</param>
    /// <param name="y"> The y position of the new interop window</param>
    /// <param name="Width"> The width of the new interop window</param>
    /// <param name="Height"> The height of the new interop window</param>
    /// <param name="hWndParent"> Window handle of the parent window</param>
    public unsafe void Resize(HWND__* hWndParent, int x, int y, int Width, int Height)
    {
        HWND__* InteropHwnd = (HWND__*)InteropWindow.Handle.ToPointer();

        // SWP_NOMOVE means the x and y arguments are ignored, and only the size is applied.
        Module1.SetWindowPos( InteropHwnd, null, 0, 0, Width, Height, (uint)(SWP.SWP_NOMOVE | SWP.SWP_NOZORDER) );
    }

    public unsafe void Tick()
    {
        // Nothing is updated while a play-in-editor world is running. The request flags stay set
        // and are handled on the first tick after it ends.
        if ( Module1.GIsPlayInEditorWorld == 0 )
        {
	        // if any of the "needs update" flags are set, go ahead and toggle the package filter flag so that the packages tree
	        // gets updated (otherwise it may be out of sync with the content package filter, which is not good)
            bPackageFilterUpdateRequested = bPackageFilterUpdateRequested || bPackageListUpdateRequested || bPackageListUpdateUIRequested || bIsSCCStateDirty;
        
            // The order matters. Collections and packages are updated first, then source control
            // and the package filter, and the asset view last, so the view query reads the sources
            // as they are after this tick's changes.
            ConditionalUpdateCollections();
	        ConditionalUpdatePackages();
	        ConditionalUpdateSCC(0);
            ConditionalUpdatePackageFilter();
            ConditionalUpdateAssetView();

            UpdateAssetQuery();

            // Update any slide-in animations that are going in the UI
            bool HasQueryEngineWork = QueryEngineState != EContentBrowserQueryState.Idle;
            ContentBrowserCtrl.AssetView.FilterRefreshTick( HasQueryEngineWork );

            // Give the Canvas a chance to update its animations
            ContentBrowserCtrl.AssetView.AssetCanvas.UpdateAssetCanvas();

	        // Deferred asset selection is applied only when no rebuild is pending and the query
	        // engine is idle, because the assets to select may not be in the view before that.
	        if ( !bAssetViewUpdateRequested && QueryEngineState == EContentBrowserQueryState.Idle )
	        {
		        ContentBrowserCtrl.AssetView.SelectDeferredAssetsIfNeeded();
	        }
        }
    }

    /// <summary>
    /// Handles cleanup for pending objects that will be disposed by the garbage collector.  Clears references so that
    /// the reference instance can also be garbage collected.
    /// </summary>
    public unsafe void OnPendingGarbageCollection()
    {
        // These object lists are emptied before garbage collection, so they no longer keep
        // references to objects that are about to be collected.
        if ( ReferencedObjects.IsValid() )
        {
            ObjectList* TmpRefArray = ReferencedObjects.Get();
            Module1.EmptyObjects( TmpRefArray, 0 );
        }
        
        if ((bool)CallbackEventObjects)
        {
            ObjectList* TmpArray = CallbackEventObjects.Get();
            Module1.EmptyObjects( TmpArray, 0 );
        }

        if ((bool)CallbackEventPackages)
        {
            PackageList* TmpArray = CallbackEventPackages.Get();
            Module1.EmptyPackages( TmpArray, 0 );
        }

        if ((bool)CallbackEventSyncObjects)
        {
            ObjectList* TmpArray = CallbackEventSyncObjects.Get();
            Module1.EmptyObjects( TmpArray, 0 );
        }

		// A running query holds lists gathered before the collection, so it is restarted and
		// gathers its objects again afterwards.
		if( QueryEngineState != EContentBrowserQueryState.Idle )
		{
            AssetQuery_RestartQuery();
        }
    }

    /// <summary>
    /// Updates the asset view for the modified object using the base update flags
    /// </summary>
    /// <param name="InObject">Pointer to the modified object</param>
    public unsafe void OnObjectModification( UObject* InObject )
    {
        OnObjectModification(InObject, ContentBrowser.AssetStatusUpdateFlags.AUF_Base);
    }

    /// <summary>
    /// Accessor for the bIsSCCStateDirty bool
    /// The SCC state needs to be refreshed for the next update.
    /// </summary>
    public void RequestSCCStateUpdate()
    {
        bIsSCCStateDirty = true;
    }

    /// <summary>
    /// Invoked when a external operation has cleared all filters
    /// </summary>
    public void ClearFilter()
    {
        ContentBrowserCtrl.FilterPanel.ClearFilter();
    }

    /// <summary>
    /// Requests an update of the content browser tree's collection list
	/// </summary>
    public void RequestCollectionListUpdate(bool bUpdateUIOnly)
    {
        // The UI pass is always requested. A full list rebuild is requested only when
        // bUpdateUIOnly is false.
        bCollectionListUpdateUIRequested = true;

        if (!bUpdateUIOnly)
            bCollectionListUpdateRequested = true;
    }

    /// <summary>
    /// The main asset control update pump.  Handles re-generating queries and updating the contents of the
    /// AssetView list as needed
    /// </summary>
    public unsafe void UpdateAssetQuery()
    {
        double StartTime = Module1.appSeconds();
        QueryUpdateMode QueryMode;
        // A full update uses Amortizing alone. Otherwise QuickUpdate is OR-ed in, and the later
        // checks mask for that bit instead of comparing the whole value.
        if ( bDoFullAssetViewUpdate )
            QueryMode = QueryUpdateMode.Amortizing;
        else 
            QueryMode = QueryUpdateMode.QuickUpdate | QueryUpdateMode.Amortizing;
		
		if( QueryEngineState != EContentBrowserQueryState.Idle )
		{
			 // Handle state transition from StartNewQuery
			 if( QueryEngineState == EContentBrowserQueryState.StartNewQuery )
			 {
				  // Inform the UI that this is a quick update (if that's the right descriptor) so that they can
				  // do a smooth transition
				  QueryEngineState = EContentBrowserQueryState.GatherObjects;

                  ContentBrowserCtrl.OnAssetPopulationStarted( (QueryMode & QueryUpdateMode.QuickUpdate) == QueryUpdateMode.QuickUpdate );
			 }

             if ( QueryEngineState == EContentBrowserQueryState.GatherObjects )
             {
				 // We stay in this function until all data needed to execute the query is loaded and/or generated
                 if ( AssetQuery_GatherPackagesAndObjects() )
				 {
				     QueryEngineState = EContentBrowserQueryState.AddLoadedAssets;
				     // Each phase walks its own list with the same CachedQueryIteratorIndex, so
				     // the index must restart at zero whenever the phase changes.
				     CachedQueryIteratorIndex = 0;

			        // If this is a thorough update, go ahead and dump the whole Asset array and start over
			        // otherwise, go through the loaded entries and only remove items that no longer exist.
			        if ( (QueryMode & QueryUpdateMode.QuickUpdate) == 0)
			        {
					    ContentBrowser.AssetViewModel TmpArray = ContentBrowserCtrl.MyAssets;
				        TmpArray.Clear();
			        }
			        else
			        {
					    this.AssetQuery_RemoveMissingAssets(QueryUpdateMode.QuickUpdate);
			        }
				 }
             }

             // Combine packages and objects so our progress bar knows about all the work we have to do
             int TotalObjectsAndPackages = Module1.NumObjects(CachedQueryObjects.Get()) + Module1.NumNames((NameEntry*)CachedQueryAssetFullNameFNamesFromGAD.Get());
				
			 // The phases are checked one after another in the same tick, so a phase that finishes
			 // lets the next one start right away within the time budget measured from StartTime.
			 if( QueryEngineState == EContentBrowserQueryState.AddLoadedAssets )
			 {
				 if( AssetQuery_AddLoadedAssets( StartTime, QueryMode ) )
				 {
				  	// The index is reset here because the non-loaded phase counts from zero over
				  	// the database name list.
				  	QueryEngineState = EContentBrowserQueryState.AddNonLoadedAssets;
				  	CachedQueryIteratorIndex = 0;
				 }
                 else
                 {
                    // During the loaded phase the bar shows CachedQueryIteratorIndex over the
                    // combined count. For example, with 40 loaded objects and 60 database names
                    // the total is 100, so index 10 shows 10 percent.
                    ContentBrowserCtrl.SetAssetUpdateProgress( 100.0 * CachedQueryIteratorIndex / TotalObjectsAndPackages );
                 }
			 }
				
			 if( QueryEngineState == EContentBrowserQueryState.AddNonLoadedAssets )
			 {
				 if( AssetQuery_AddNonLoadedAssets( StartTime, QueryMode ) )
				 {
				  	// Cleanup and clear out Remaining DB Data
				  	AssetQuery_ClearQuery();
				  	// The full-update request is used up only when a query completes, so a query
				  	// that is restarted halfway still runs as a full update.
				  	bDoFullAssetViewUpdate = false;

                    ContentBrowserCtrl.RequestFilterRefresh(ContentBrowser.RefreshFlags.Default);

                    bool IsQuickUpdate = (QueryMode & QueryUpdateMode.QuickUpdate) == QueryUpdateMode.QuickUpdate;
                    ContentBrowserCtrl.OnAssetPopulationComplete( IsQuickUpdate );
                }
                else
                {
                    // In the non-loaded phase the index restarts at zero, so the loaded object
                    // count is added back as work already done. With 40 objects, 60 names and
                    // index 30, the bar shows (30 + 40) / 100, which is 70 percent.
                    ContentBrowserCtrl.SetAssetUpdateProgress( 100.0 * (CachedQueryIteratorIndex + Module1.NumObjects(CachedQueryObjects.Get())) / TotalObjectsAndPackages );
                }
			 }

             // Keep the asset count populated
             ContentBrowserCtrl.UpdateAssetCount();
        }
    }

    /// <summary>
    /// Restarts the current query from the beginning
    /// </summary>
    public void AssetQuery_RestartQuery()
    {
        if (QueryEngineState != EContentBrowserQueryState.Idle)
        {
            // Hold on to the cached query data while the query is cleared, then hand it back
            msclr.ScopedHandle SavedQueryData = new msclr.ScopedHandle(CachedQueryData);
            try
            {
                AssetQuery_ClearQuery();
                CachedQueryData.reset(SavedQueryData.release());
                // The state is set to StartNewQuery before StartAssetQuery is called, so the next
                // UpdateAssetQuery begins again from the gathering step.
                QueryEngineState = EContentBrowserQueryState.StartNewQuery;
                StartAssetQuery();
            }
            finally
            {
                ((IDisposable)SavedQueryData).Dispose();
            }
        }
    }

    /// <summary>
    /// Changes the source control state value of the package
    /// </summary>
    /// <param name="pkg">The Package to be updated</param>
    /// <param name="InResultsMap">Carrier for the source control state results of the query</param>
    public unsafe void SetSourceControlState(ContentBrowser.Package pkg, SourceControlResultsMap* InResultsMap)
    {
        ESourceControlState SCCState = Module1.GetSCCStateForFile(InResultsMap); 
        SetSourceControlState( pkg, SCCState );
    }

    /// <summary>
    /// Runs an update cycle on the packages list if any events require it
    /// </summary>
    protected unsafe void ConditionalUpdatePackages()
    {
        if (bPackageListUpdateRequested)
        {
            // won't actually update it unless the tree has actually been instantiated, but always reset the flag
            bPackageListUpdateRequested = false;

            // If we have queued callbacks and we're doing a full update, those packages will be included automatically so just clean all that out
            if ( (bool)CallbackEventPackages && Module1.NumPackages(CallbackEventPackages.Get()) > 0 )
            {
                // A full tree rebuild already includes the queued packages, so the queue is
                // dropped and only a UI pass is requested.
                Module1.EmptyPackages(CallbackEventPackages.Get(), 0);

                bPackageListUpdateUIRequested = true;
            }

            // this will early out if the tree hasn't been initialized yet
            UpdatePackagesTree(ContentBrowserCtrl.MySourcesPanel.UsingFlatList);
        }

        if (bPackageListUpdateUIRequested)
        {
            bPackageListUpdateUIRequested = false;
            // When packages are queued, only those packages are refreshed. With an empty queue,
            // every package node in the tree is refreshed.
            if ( (bool)CallbackEventPackages && Module1.NumPackages(CallbackEventPackages.Get()) > 0 )
            {
                PackageList* TmpArray = CallbackEventPackages.Get();
                for ( int nextPackage = 0; nextPackage < Module1.NumPackages(TmpArray); ++nextPackage )
                {
                    UPackage* TmpPackage = *Module1.GetPackageElement( TmpArray, nextPackage );
                    UpdatePackagesTreeUI( UPackageToPackage( TmpPackage ), TmpPackage );
                }
            }
            else
            {
                UpdatePackagesTreeUI();
            }
        }

        // The callback queue is drained on every tick, so a package is never handled again on a
        // later tick.
        if ( (bool)CallbackEventPackages && Module1.NumPackages(CallbackEventPackages.Get()) > 0 )
        {
            Module1.EmptyPackages(CallbackEventPackages.Get(), 0);
        }
    }

    /// <summary>
    /// Re-syncs the collections panel if needed
    /// </summary>
    protected void ConditionalUpdateCollections()
    {
        CollectionSelectRequest Request = null;
        if (bCollectionListUpdateRequested)
        {
            bCollectionListUpdateRequested = false;
            UpdateCollectionsList();
            // A full rebuild of the collection list is always followed by a UI pass on the same
            // tick.
            bCollectionListUpdateUIRequested = true; 
        }

        if (bCollectionListUpdateUIRequested)
        {
            bCollectionListUpdateUIRequested = false;
        }

        if (bCollectionSyncRequested)
        {
            bCollectionSyncRequested = false;

            if (CollectionSelectRequests != null)
            {
                // Requests are applied in the order they arrived, so if the same collection was
                // asked for more than once, the last request wins.
                foreach (CollectionSelectRequest Iter in CollectionSelectRequests)
                {
                    Request = Iter;
                    ContentBrowserCtrl.MySourcesPanel.SelectCollection(Request.CollectionName, Request.CollectionType);
                }

                // The list is cleared but kept, so later requests reuse it.
                CollectionSelectRequests.Clear();
            }
        }
    }

    /// <summary>
    /// Re-syncs the asset view panel if needed
    /// </summary>
    protected unsafe void ConditionalUpdateAssetView()
    {
        UObject* Obj = null;
        ObjectList* CallbackEventObjectArray = null;
        // A sync request takes priority over plain update requests. It turns them into one full
        // rebuild and drops any pending UI-only update.
        if (bAssetViewSyncRequested)
        {
            bAssetViewSyncRequested = false;
            bAssetViewUpdateRequested = true;
            bAssetViewUpdateUIRequested = false;
        
            if ((bool)CallbackEventSyncObjects && Module1.NumObjects(CallbackEventSyncObjects.Get()) > 0)
            {
                // If the sync from unrealed found things to display, then we need to do a full update
                bool bFoundThings = SyncToObjects(CallbackEventSyncObjects.Get());
                // This equals bDoFullAssetViewUpdate OR bFoundThings. A full update that was
                // already requested stays requested, and finding objects to show also forces one.
                // For example, false and false stays false, while false and true becomes true.
                bDoFullAssetViewUpdate = bDoFullAssetViewUpdate || bFoundThings;
                // The sync list is emptied after use so the same objects are not synced again on
                // the next tick.
                Module1.EmptyObjects(CallbackEventSyncObjects.Get(), 0);
            }
        }
        else if (bAssetViewUpdateRequested)
        {
            bAssetViewUpdateRequested = false;
            bAssetViewUpdateUIRequested = false;

            // Not our most optimal (it recalcs everything, including GADs) but should keep things consistent 
            StartAssetQuery();
        }
        else if (bAssetViewUpdateUIRequested)
        {
            // If we're not doing a thorough update but we have a callback list to process, do so now
            // If we get something else bAssetViewUpdateRequested, a full update will execute next frame
            bAssetViewUpdateUIRequested = false;

            // synchronize to the callback events object if present
            if ((bool)CallbackEventObjects)
            {
                CallbackEventObjectArray = CallbackEventObjects.Get();

                // Objects are popped until the list is empty. A null entry stops the loop, and any
                // objects still left stay for a later pass.
                while (Module1.NumObjects(CallbackEventObjectArray) > 0)
                {
                    Obj = Module1.PopObject(CallbackEventObjectArray);
                    if (Obj == null)
                        break;

                    // Every queued object gets the same accumulated AssetUpdateFlags, because the
                    // flags are gathered for the whole batch and not for each object.
                    OnObjectModification(Obj, (ContentBrowser.AssetStatusUpdateFlags)AssetUpdateFlags);
                }
            }

            // The flags are reset after the batch so they do not carry over into the next UI-only
            // update.
            AssetUpdateFlags = 0;
        }
    }

    /// <summary>
    /// Re-syncs the package filter panel if needed
    /// </summary>
    protected void ConditionalUpdatePackageFilter()
    {
        if (bPackageFilterUpdateRequested)
        {
            ContentBrowserCtrl.MySourcesPanel.RefreshPackageFilter();
            bPackageFilterUpdateRequested = false;
        }
    }

    /// <summary>
    /// Gets a list of packages filtered by the provided type information
    /// </summary>
    /// <param name="ObjectTypes">The list of types being searched for</param>
    /// <param name="OutFilteredPackageMap">The map of packages filtered by the given information</param>
    /// <param name="OutGroupPackages">The set of packages that are also group objects, if present</param>
    /// <param name="OutPackageList">The resulting list of packages</param>
    protected unsafe void GetFilteredPackageList(ClassToBrowsableTypeMap* ObjectTypes, 
            FilteredPackageMap* OutFilteredPackageMap, GroupPackageList* OutGroupPackages,
			PackageList* OutPackageList)
    {
        Module1.appGetPackageListFromTypes(ObjectTypes, OutFilteredPackageMap, OutGroupPackages, OutPackageList);
    }

	/// <summary>
	/// Specify a specific UPackage that should be updated in the packages tree.
	/// </summary>
	/// <param name="UnrealPackage">The UPackage that needs to be updated.</param>
	protected unsafe void UpdatePackagesTreeUI(UPackage* UnrealPackage)
	{
		UpdatePackagesTreeUI(UPackageToPackage( UnrealPackage ), UnrealPackage);
	}

	/// <summary>
	/// Specify a specific Package tree entry that should be updated in the packages tree.
	/// </summary>
	/// <param name="Pkg">The package to update</param>
    public virtual unsafe void UpdatePackagesTreeUI(ContentBrowser.ObjectContainerNode Pkg)
    {
        UpdatePackagesTreeUI(Pkg, PackageToUPackage(Pkg));
    }

    /// <summary>
    /// Update the packages tree to reflect the latest changes.
    /// </summary>
    public virtual void UpdatePackagesTreeUI()
    {
        List<ContentBrowser.ObjectContainerNode> PackageArray = null;
        ContentBrowser.ObjectContainerNode Pkg = null;
        PackageArray = new List<ContentBrowser.ObjectContainerNode>();
        ContentBrowserCtrl.MySources.GetChildNodes<ContentBrowser.ObjectContainerNode>(PackageArray);
        foreach (ContentBrowser.ObjectContainerNode Iter in PackageArray)
        {
            Pkg = Iter;
            UpdatePackagesTreeUI(Pkg);
        }
    }

    /// <summary>
    /// Notification that the selection on this browser has become the selection authority
    /// </summary>
    public void OnBecameSelectionAuthority()
    {
        // Reverse sync if Unreal thinks it can drive
        SyncSelectedObjectsWithGlobalSelectionSet();

        // Tell the browser it can let unreal select things once it drives
        ContentBrowserCtrl.AssetView.AssetCanvas.SetSelectionAppearsAuthoritative(true);
    }

    /// <summary>
    /// Notification that the selection on this browser is no longer the authority.  Ensures that changes
    /// don't get committed
    /// </summary>
    public void OnYieldSelectionAuthority()
    {
        // Tell the browser it's not able to drive
        ContentBrowserCtrl.AssetView.AssetCanvas.SetSelectionAppearsAuthoritative(false);
    }

    /// <summary>
    /// Determines whether the current state of the Content Browser can utilize a partial query update
    /// 
    /// At the moment, this mainly means we've cached a copy of the object query list
    /// </summary>
    /// <returns>true If you can safely do a quick query</returns>
    protected bool IsCapableOfQuickUpdate()
    {
		bool IsCapable = true;

		// A quick update needs both the current and the previous name lists from the database.
		if( CachedQueryAssetFullNameFNamesFromGAD.IsValid() == false ||
			LastQueryAssetFullNameFNamesFromGAD.IsValid() == false )
		{
			IsCapable = false;
		}

        return IsCapable;
    }

    /// <summary>
    /// Updates the display with the appropriate source control status icon for the package
    /// </summary>
    /// <param name="PackageItem">The node for the package or group item in our package tree</param>
    /// <param name="PackageSCCState">The state of the package we want to display</param>
    protected void UpdatePackageSCCState(ContentBrowser.ObjectContainerNode PackageItem, ESourceControlState PackageSCCState)
    {
        if (PackageItem != null)
        {
            switch (PackageSCCState)
            {
                case ESourceControlState.SCC_NotInDepot:
                {
                    PackageItem.NodeIcon = ContentBrowser.ObjectContainerNode.TreeNodeIconType.TNPT_SCC_NotInDepot;
                    break;
                }

                case ESourceControlState.SCC_CheckedOut:
                {
                    PackageItem.NodeIcon = ContentBrowser.ObjectContainerNode.TreeNodeIconType.TNPT_SCC_CheckedOut;
                    break;
                }

                case ESourceControlState.SCC_CheckedIn:
                {
                    PackageItem.NodeIcon = ContentBrowser.ObjectContainerNode.TreeNodeIconType.TNPT_SCC_CheckedIn;
                    break;
                }

                case ESourceControlState.SCC_CheckedOutByOtherUser:
                {
                    PackageItem.NodeIcon = ContentBrowser.ObjectContainerNode.TreeNodeIconType.TNPT_SCC_CheckedOutByOtherUser;
                    break;
                }
                case ESourceControlState.SCC_NotCurrent:
                {
                    PackageItem.NodeIcon = ContentBrowser.ObjectContainerNode.TreeNodeIconType.TNPT_SCC_NotCurrent;
                    break;
                }

                case ESourceControlState.SCC_Added:
                {
                    PackageItem.NodeIcon = ContentBrowser.ObjectContainerNode.TreeNodeIconType.TNPT_SCC_New;
                    break;
                }

                // Any other source-control state shows the plain package icon.
                default:
                {
                    PackageItem.NodeIcon = ContentBrowser.ObjectContainerNode.TreeNodeIconType.TNPT_Package;
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Updates SCC status in the package list for a list of packages
    /// </summary>
    /// <param name="UnrealPackages">The list of packages that are to be updated</param>
    protected unsafe void UpdatePackageSCCState(PackageList* UnrealPackages)
    {
        for ( int NextPackage = 0; NextPackage < Module1.NumPackages(UnrealPackages); ++NextPackage )
        {
            UPackage* Package = *Module1.GetPackageAt( UnrealPackages, NextPackage );
            UpdatePackageSCCState(UPackageToPackage(Package), Package);
        }
    }

    /// <summary>
    /// Queries the GameAssetDatabase for all currently listed collections and syncs that out
    /// to the appropriate UI panels
    /// </summary>
    protected unsafe void UpdateCollectionsList()
    {
		List<string> CollectionNames;
        FGameAssetDatabase* GameAssetDB = Module1.GAssetDB();

        Module1.GetCollectionListForTagSearch(GameAssetDB, out CollectionNames, ETagQueryOptions.Type.TQO_AllTags);

        // Convert into the different types of collections
		List<string> SharedCollectionNames = new List<string>();
		List<string> LocalCollectionNames = new List<string>();
		List<string> PrivateOrLocalCollectionNames = new List<string>();

		foreach (string CurCollection in CollectionNames)
		{
			// Shared collections are matched first. Private ones are kept only for the current
			// user. Local names go into both the local list and the private-or-local list.
			if (Module1.IsTagOfType(CurCollection, EGADCollection.Type.Shared))
			{
				SharedCollectionNames.Add(Module1.GetTagValue(CurCollection));
			}
			else if (Module1.IsTagOfType(CurCollection, EGADCollection.Type.Private))
			{
				// Private collections are only valid if we're running under our own account
                if (Module1.IsMyUserCollection(CurCollection))
                {
                    PrivateOrLocalCollectionNames.Add(Module1.GetTagValue(CurCollection));
                }
			}
			else if (Module1.IsTagOfType(CurCollection, EGADCollection.Type.Local))
			{
				string CollectionName = Module1.GetTagValue(CurCollection);
				LocalCollectionNames.Add(CollectionName);
				PrivateOrLocalCollectionNames.Add(CollectionName);
			}
		}
            
		// Update the UI
        ContentBrowserCtrl.MySources.SetCollectionNames(SharedCollectionNames, PrivateOrLocalCollectionNames, LocalCollectionNames);
    }

    /// <summary>
    /// Runs an update through the collections list to update the source control state
    /// of individual nodes without rebuilding or refreshing the entire tree
    /// </summary>
    protected void UpdateCollectionsListUI()
    {
    }

    /// <summary>
    /// Handles window message filtering.  Asks for all keys and answers accessibility object requests itself
    /// </summary>
    /// <param name="HWnd"></param>
    /// <param name="Msg"></param>
    /// <param name="WParam"></param>
    /// <param name="LParam"></param>
    /// <param name="OutHandled"></param>
    protected IntPtr MessageHookFunction( IntPtr HWnd, int Msg, IntPtr WParam, IntPtr LParam, ref bool OutHandled )
    {
        IntPtr ReturnValue = IntPtr.Zero;
        OutHandled = false;
        switch ( Msg )
        {
            case (int)WM.WM_GETDLGCODE:
            {
                OutHandled = true;
                // DLGC_WANTALLKEYS makes the host pass every key, including Tab and the arrow
                // keys, to the WPF content instead of using them for dialog navigation.
                IntPtr TmpPtr = new IntPtr((int)DialogCodes.DLGC_WANTALLKEYS);
                ReturnValue = TmpPtr;
                break;
            }

            case (int)WM.WM_GETOBJECT:
            {
                // Accessibility object requests are marked as handled and answered with zero.
                OutHandled = true;
                ReturnValue = IntPtr.Zero;
                break;
            }
        }

        return ReturnValue;
    }

	/// <summary>
	/// Determines the DefaultId from the list of supported commands, where the Context Menu should register double
	/// clicking on an item as the activation of the preferred default command if it is supported.
	/// </summary>
	/// <param name="InProposedDefaultCommand">We shortcut early if they've overridden the default command already</param>
	/// <param name="SupportedCommands">The list of supported commands that the current object supports</param>
	/// <returns>The Id of the new actionable command to use as the default for double-click activation</returns>
	protected unsafe int DetermineDefaultCommand(int InProposedDefaultCommand, SupportedCommandList* SupportedCommands)
	{
		var ReturnValue = InProposedDefaultCommand;

        // -1 means the caller has not chosen a default. Any other value is returned unchanged.
        if (ReturnValue == -1)
        {
            // The loop condition stops at the first command that matches the preferred ID.
            for (int NextCommand = 0; ReturnValue == -1 && NextCommand < Module1.NumCommands(SupportedCommands); ++NextCommand)
            {
                FObjectSupportedCommandType* Command = Module1.GetCommandAtConst(SupportedCommands, NextCommand);

                if ((*Command).ID == PreferredDefaultCommandId )
                {
                    ReturnValue = PreferredDefaultCommandId;
                }
            }

            if (ReturnValue == -1)
            {
                // If the preferred command is not supported, the fallback ID is used even when it
                // is not in the list.
                ReturnValue = FallbackDefaultCommandId;
            }
        }

		return ReturnValue;
	}

    /// <summary>
    /// Executes the context menu command against the currently selected objects
    /// </summary>
    /// <param name="Sender">The object source of the execute request</param>
    /// <param name="EventArgs">The event args associated with the execute</param>
    protected void OnCustomObjectCommand(object Sender, ExecutedRoutedEventArgs EventArgs)
    {
        EventArgs.Handled = true;

        // NOTE: The command id was packed into the CommandParameter field of the MenuItem when built
        // by BuildContextMenu
        int CommandId = (int)EventArgs.Parameter;

        ExecuteCustomObjectCommand(CommandId);
    }

    /// <summary>
    /// Handles determining whether the object context menu commands can be executed or not
    /// </summary>
    protected void CanExecuteCustomObjectCommand(object Sender, CanExecuteRoutedEventArgs EventArgs)
    {
        EventArgs.Handled = true;
        int CommandId = (int)EventArgs.Parameter;

        EventArgs.CanExecute = false;

        // We should only allow menu events when we can execute them
        if (ContentBrowserCtrl.IsEnabled)
        {
            // Some commands always work regardless of selection
            bool bIsSelectionIndependent =
                (CommandId >= SelectionIndependentCommandRangeStart && CommandId < SelectionIndependentCommandRangeEnd) ||
                CommandId == SelectionIndependentCommandA ||
                CommandId == SelectionIndependentCommandB ||
                CommandId == SelectionIndependentCommandC ||
                CommandId == SelectionIndependentCommandD;

            if (bIsSelectionIndependent)
            {
                EventArgs.CanExecute = true;
            }
            else
            {
                var Enumerator = ContentBrowserCtrl.AssetView.AssetListView.SelectedItems.GetEnumerator();
				try
				{
					// Only the first selected item is needed. Any selection at all enables the
					// command.
					if (Enumerator.MoveNext() == true)
					{
                        ContentBrowser.AssetItem Item = (ContentBrowser.AssetItem)Enumerator.Current;
						// if at least one item is selected then we can execute the command
						EventArgs.CanExecute = true;
					}
				}
				finally
				{
					(Enumerator as IDisposable)?.Dispose();
				}
            }
        }
    }

    /// <summary>
    /// Returns whether or not the given asset path corresponds to a map package.
    /// </summary>
    /// <param name="AssetPathName">Fully qualified object path string.  Should NOT lead with a package separator (.) and should be a non-modified package name</param>
    /// <returns>true if the specified object path contains a map package</returns>
    public virtual bool IsMapPackageAsset(string AssetPathName)
    {
        return Module1.appIsMapPackageAsset( AssetPathName );
    }

    /// <summary>
    /// Returns whether or not the given asset path corresponds to an asset that can be loaded by
    /// the editor.
    /// </summary>
    /// <param name="AssetPathName">The full string name of the package + object that we're considering loading</param>
    /// <returns>true if the asset is valid for loading</returns>
    public virtual bool IsAssetValidForLoading(string AssetPathName)
    {
        return Module1.IsValidAssetPath( AssetPathName );
    }

    /// <summary>
    /// Returns whether or not the given asset path corresponds to an asset that can be placed in the world.
    /// </summary>
    /// <param name="AssetPathName">The full string name of the package + object that we're considering loading</param>
    /// <returns>True if the asset in the current configuration is valid for being placed in the world</returns>
    public virtual bool IsAssetValidForPlacing(string AssetPathName)
    {
        return Module1.appIsAssetValidForPlacing( AssetPathName );
    }

    /// <summary>
    /// Returns whether or not the given asset path corresponds to an asset that
    /// can receive tags.
    /// </summary>
    /// <param name="AssetFullName">The full string name of the package + object that we're considering tagging</param>
    /// <returns></returns>
    public virtual bool IsAssetValidForTagging(string AssetFullName)
    {
        return Module1.IsNonEmptyName( AssetFullName );
    }

    #region IDisposable Support

    /// <summary>
    /// Releases the interop window and all native handles owned by this control
    /// </summary>
    /// <param name="disposing"></param>
    protected virtual unsafe void Dispose(bool disposing)
    {
        if ( disposing )
        {
            // Cleanup runs first. The handles in finally are released even if Cleanup throws.
            try
            {
                Cleanup();
            }
            finally
            {
                // The handles are listed in the reverse of their declaration order.
                IDisposable[] OwnedHandles =
                {
                    CallbackEventSyncObjects,
                    CallbackEventPackages,
                    CallbackEventObjects,
                    LastQueryLoadedAssetFullNames,
                    CachedQueryLoadedAssetFullNames,
                    CachedQueryObjects,
                    LastQueryAssetFullNameFNamesFromGAD,
                    CachedQueryAssetFullNameFNamesFromGAD,
                    CachedQueryData,
                    ReferencedObjects,
                    ClassToBrowsableObjectTypeMap,
                    BrowsableObjectTypeToClassMap,
                    ObjectFactoryClasses,
                    SharedThumbnailClasses,
                    BrowsableObjectTypeList
                };
                // Each handle is disposed even if an earlier one throws. The first exception still
                // propagates once the rest are done.
                DisposeHandlesFrom(OwnedHandles, 0);
            }
        }
    }

    /// <summary>
    /// Disposes the handles in order, making sure every later handle is disposed even if an earlier one throws
    /// </summary>
    private static void DisposeHandlesFrom(IDisposable[] Handles, int StartIndex)
    {
        if (StartIndex < Handles.Length)
        {
            try
            {
                // The finally block moves on to the next handle whether or not this Dispose
                // throws.
                Handles[StartIndex].Dispose();
            }
            finally
            {
                DisposeHandlesFrom(Handles, StartIndex + 1);
            }
        }
    }

    public void Dispose()
    {
        Dispose(true);
        // The finalizer is suppressed because the resources were already released here.
        System.GC.SuppressFinalize(this);
    }
    #endregion
}
