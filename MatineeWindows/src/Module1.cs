/*
 * Bridges native editor code to managed controls and to a tag-based asset database. Native structs
 * are read at fixed byte offsets, and the int stored there is turned back into a GCHandle to reach
 * the managed object behind it. A content browser keeps its managed control in a handle slot at
 * byte 16. ConstructContentBrowser empties that slot, InitializeContentBrowser fills it, the other
 * browser calls forward through it, and DestructContentBrowser disposes the control and frees the
 * slot. Collections are stored as tags of the form "[TypeName]Value": BuildSystemTag writes that
 * form, and ParseSystemTagType and GetTagValue read it back. Most native entry points convert
 * FString and FStringArray arguments to managed strings and lists, then turn the bool result into
 * 1 or 0.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

internal partial class Module1
{

	internal static void LoadZeroRegister()
	{
		// Each Load method writes one shared static with a four-lane constant made by
		// MakeVectorRegister, and every lane is listed in the order x, y, z, w.
		ZeroRegister = MakeVectorRegister(0f, 0f, 0f, 0f);
	}

	internal static void LoadOneRegister()
	{
		OneRegister = MakeVectorRegister(1f, 1f, 1f, 1f);
	}

	internal static void LoadUnitWRegister()
	{
		UnitWRegister = MakeVectorRegister(0f, 0f, 0f, 1f);
	}

	internal static void LoadTinyEpsilon()
	{
		// All four lanes hold 1e-8, a much smaller epsilon than the 1e-5 set by LoadEpsilonOneE05.
		TinyEpsilonRegister = MakeVectorRegister(1E-08f, 1E-08f, 1E-08f, 1E-08f);
	}

	internal static void LoadHundredthRegister()
	{
		HundredthRegister = MakeVectorRegister(0.01f, 0.01f, 0.01f, 0.01f);
	}

	internal static void LoadSignFlipWRegister()
	{
		// Multiplying by this negates only the w lane and leaves x, y and z as they are.
		SignFlipWRegister = MakeVectorRegister(1f, 1f, 1f, -1f);
	}

	internal static void LoadHalfRegister()
	{
		HalfRegister = MakeVectorRegister(0.5f, 0.5f, 0.5f, 0.5f);
	}

	internal static void LoadNegativeXyzOneW()
	{
		// Multiplying by this negates x, y and z and keeps w, so (2, 3, 4, 5) becomes (-2, -3, -4,
		// 5).
		NegativeXyzOneWRegister = MakeVectorRegister(-1f, -1f, -1f, 1f);
	}

	internal static void LoadAlternatingSigns()
	{
		AlternatingSignsRegister = MakeVectorRegister(1f, -1f, 1f, -1f);
	}

	internal static void LoadPairedSigns()
	{
		PairedSignsRegister = MakeVectorRegister(1f, 1f, -1f, -1f);
	}

	internal static void LoadMixedSigns()
	{
		MixedSignsRegister = MakeVectorRegister(-1f, 1f, 1f, -1f);
	}

	internal static void LoadEpsilonOneE05()
	{
		EpsilonOneE05Register = MakeVectorRegister(1E-05f, 1E-05f, 1E-05f, 1E-05f);
	}

	internal static void LoadOnesRegister()
	{
		// Holds the same four 1s that LoadOneRegister writes to OneRegister, but in a separate
		// static.
		OnesRegister = MakeVectorRegister(1f, 1f, 1f, 1f);
	}

	internal static unsafe void ResetSavedRegister()
	{
		// Copies SavedRegisterDefault back over the shared SavedRegister, undoing any change made
		// since the last reset.
		SavedRegister = SavedRegisterDefault;
	}

	internal static unsafe FString* GetPrimaryStringField(FPerforceSourceControlProvider* provider)
	{
		// The three string getters return pointers into the provider itself, at bytes 8, 20 and
		// 32. That puts them 12 bytes apart, so each FString is laid out in three 4-byte words.
		return (FString*)((byte*)provider + 8);
	}

	internal static unsafe FString* GetSecondaryStringField(FPerforceSourceControlProvider* provider)
	{
		return (FString*)((byte*)provider + 20);
	}

	internal static unsafe FString* GetTertiaryStringField(FPerforceSourceControlProvider* provider)
	{
		return (FString*)((byte*)provider + 32);
	}

	internal static unsafe uint GetBrowserFlagOne(FContentBrowser* browser)
	{
		// Returns 1 for any browser and does not read the pointer. The two methods that follow
		// behave the same way.
		return 1;
	}

	internal static unsafe uint GetBrowserFlagTwo(FContentBrowser* browser)
	{
		return 1;
	}

	internal static unsafe uint GetBrowserFlagThree(FContentBrowser* browser)
	{
		return 1;
	}

	internal static unsafe FGameAssetDatabaseStartupConfig* InitStartupConfig(FGameAssetDatabaseStartupConfig* config)
	{
		*((int*)config) = 0;
		*((int*)config + 1) = 1;
		*((int*)config + 2) = 1;
		*((int*)config + 3) = 1;
		*((int*)config + 4) = 0;
		*((int*)config + 5) = 1;
		*((int*)config + 6) = 0;
		*((int*)config + 7) = 0;
		*((int*)config + 8) = 0;
		*((int*)config + 9) = 0;
		*((int*)config + 10) = 0;
		*((int*)config + 11) = 0;
		// Returns the same pointer it was given, so the call can be used inside an expression.
		return config;
	}

	internal static unsafe uint HasSharedHandle()
	{
		// Returns 1 only while HandlePointer is non-null.
		return (HandlePointer != null) ? 1u : 0u;
	}

	internal static unsafe System.Collections.Generic.Dictionary<string, int> GetTagDictionary(FGameAssetDatabase* database)
	{
		// The int at byte offset 196 holds a GCHandle to the managed tag dictionary.
		System.IntPtr gCHandle = new System.IntPtr(*((int*)((byte*)database + 196)));
		// A null target comes back as null. A target of any other type throws InvalidCastException
		// at the cast.
		return (System.Collections.Generic.Dictionary<string, int>)System.Runtime.InteropServices.GCHandle.FromIntPtr(gCHandle).Target;
	}

	internal static unsafe void* DestroyWithOptionalFree(FStringArray* array, uint flags)
	{
		// The native destructor always runs. Only bit 0 of flags decides whether the memory is
		// then freed, so flags 1 frees it and flags 0 leaves the storage for the caller.
		DestroyFStringArray(array);
		if ((flags & 1u) != 0u)
		{
			delete((void*)array);
		}
		// The same address is returned in both cases, whether or not it was freed.
		return array;
	}

	[SpecialName]
	internal static unsafe FFilename* CopyFilename(FFilename* target, FFilename* source)
	{
		// Reuses the FString assignment, so the filename is copied by FString's own rules, not
		// byte by byte.
		AssignFString((FString*)target, (FString*)source);
		return target;
	}

	internal static unsafe int CompareAssetClassNames(UClass* A, UClass* B)
	{
		// Resolves both classes and compares the FString stored at byte 68 of each class object,
		// ignoring case. The sign of the result gives the sort order: below zero puts A first,
		// zero means equal.
		int result = appStricmp(GetFStringChars((FString*)((byte*)ResolveClassObject(A, 0u) + 68)), GetFStringChars((FString*)((byte*)ResolveClassObject(B, 0u) + 68)));
		return result;
	}

	internal static unsafe void ReleaseCommandTypeString(FObjectSupportedCommandType* commandType)
	{
		// Only the FString at byte 8 is destroyed; nothing else in the command type is released
		// here.
		DestroyFString((FString*)((byte*)commandType + 8));
	}

	internal static unsafe void ReleaseFirstNativeHandle(NativeHandleA* handle)
	{
		// Each of the three handle types is cast to the shared base type and released through the
		// same ReleaseNativeObject call.
		ReleaseNativeObject((NativeObjectBase*)handle);
	}

	internal static unsafe void ReleaseSecondNativeHandle(NativeHandleB* handle)
	{
		ReleaseNativeObject((NativeObjectBase*)handle);
	}

	internal static unsafe void ReleaseThirdNativeHandle(NativeHandleC* handle)
	{
		ReleaseNativeObject((NativeObjectBase*)handle);
	}

	internal static unsafe int GetSelectedAssetString(FContentBrowser* browser, FString* out_ResultString)
	{
		MContentBrowserControl mContentBrowserControl = null;
		int result = 0;
		// The browser's managed control is found through the GCHandle stored as an int at byte 16.
		System.IntPtr gCHandle = new System.IntPtr(*((int*)((byte*)browser + 16)));
		mContentBrowserControl = (MContentBrowserControl)System.Runtime.InteropServices.GCHandle.FromIntPtr(gCHandle).Target;
		// Returns 0 without touching the output when there is no control or when out_ResultString
		// is null.
		if (mContentBrowserControl != null && out_ResultString != null)
		{
			result = mContentBrowserControl.GenerateSelectedAssetString(out_ResultString);
		}
		return result;
	}

	internal static unsafe void ReleaseSelectedAssetInfo(FSelectedAssetInfo* assetInfo)
	{
		// Destroys only the FString at byte 4 of the asset info.
		DestroyFString((FString*)((byte*)assetInfo + 4));
	}

	internal static unsafe uint IsEditableAssetPath(FString* AssetPathName)
	{
		// Converts the native path to a managed string, checks it, and returns 1 or 0.
		return IsValidAssetPath(ConvertFStringToString(AssetPathName)) ? 1u : 0u;
	}

	internal static unsafe uint IsReadOnlyAssetPath(FString* AssetPathName)
	{
		return IsReadOnlyPath(ConvertFStringToString(AssetPathName)) ? 1u : 0u;
	}

	internal static unsafe uint InitializeContentBrowser(FContentBrowser* browser, WxContentBrowserHost* InParentBrowser, HWND__* InParentWindowHandle)
	{
		MContentBrowserControl mContentBrowserControl = null;
		// The new control is given the native browser pointer, so the managed and native halves
		// can reach each other.
		MContentBrowserControl mContentBrowserControl2 = new MContentBrowserControl(browser);
		ManagedHandleSlot* handleSlot = (ManagedHandleSlot*)((byte*)browser + 16);
		// The slot must already hold a handle made by ConstructContentBrowser. The new control is
		// stored in that existing handle instead of a new one. GCHandle.FromIntPtr throws
		// InvalidOperationException if the slot is zero.
		System.Runtime.InteropServices.GCHandle slotHandle = System.Runtime.InteropServices.GCHandle.FromIntPtr(new System.IntPtr(*((int*)handleSlot)));
		slotHandle.Target = mContentBrowserControl2;
		System.IntPtr gCHandle2 = new System.IntPtr(*((int*)((byte*)browser + 16)));
		// Reads the control back through the same slot, which confirms the handle now points at it
		// before the control is initialised.
		mContentBrowserControl = (MContentBrowserControl)System.Runtime.InteropServices.GCHandle.FromIntPtr(gCHandle2).Target;
		// Returns 0 when no control could be read back; otherwise it returns the result of
		// InitContentBrowser.
		return (mContentBrowserControl == null) ? 0u : mContentBrowserControl.InitContentBrowser(InParentBrowser, InParentWindowHandle);
	}

	/// <summary>The host made the browser's native half: its control slot at 16 gets an empty handle.</summary>
	internal static unsafe void ConstructContentBrowser(FContentBrowser* browser)
	{
		// Must run before InitializeContentBrowser, because that method writes into the handle
		// created here.
		CreateEmptyContentBrowserHandle((ManagedHandleSlot*)((byte*)browser + 16));
	}

	/// <summary>The host destroys the browser's native half: its control is disposed and the slot freed.</summary>
	internal static unsafe void DestructContentBrowser(FContentBrowser* browser)
	{
		ManagedHandleSlot* handleSlot = (ManagedHandleSlot*)((byte*)browser + 16);
		// The control is disposed before the slot is freed, because once the handle is gone there
		// is no way left to reach it.
		MContentBrowserControl mContentBrowserControl = GetContentBrowserControl(handleSlot);
		if (mContentBrowserControl != null)
		{
			mContentBrowserControl.Dispose();
		}
		FreeContentBrowserHandle(handleSlot);
	}

	internal static unsafe void ResizeContentBrowser(FContentBrowser* browser, HWND__* hWndParent, int x, int y, int Width, int Height)
	{
		// This forwarder does not check for null, so it needs a control already installed by
		// InitializeContentBrowser; with an empty handle, the Resize call throws
		// NullReferenceException.
		System.IntPtr gCHandle = new System.IntPtr(*((int*)((byte*)browser + 16)));
		((MContentBrowserControl)System.Runtime.InteropServices.GCHandle.FromIntPtr(gCHandle).Target).Resize(hWndParent, x, y, Width, Height);
	}

	internal static unsafe void FocusContentBrowser(FContentBrowser* browser)
	{
		MContentBrowserControl mContentBrowserControl = null;
		System.IntPtr gCHandle = new System.IntPtr(*((int*)((byte*)browser + 16)));
		mContentBrowserControl = (MContentBrowserControl)System.Runtime.InteropServices.GCHandle.FromIntPtr(gCHandle).Target;
		if (mContentBrowserControl != null)
		{
			mContentBrowserControl.SetFocus();
		}
		// Runs after the focus attempt and also runs when no control is present.
		OnContentBrowserFocused(browser);
	}

	internal static unsafe void TickContentBrowser(FContentBrowser* browser, float DeltaTime)
	{
		MContentBrowserControl mContentBrowserControl = null;
		// Reads the handle at byte 12 of the pointer it receives (-4 + 16), not at the byte 16
		// that most other browser methods use.
		System.IntPtr gCHandle = new System.IntPtr(*((int*)((byte*)browser - 4 + 16)));
		mContentBrowserControl = (MContentBrowserControl)System.Runtime.InteropServices.GCHandle.FromIntPtr(gCHandle).Target;
		if (mContentBrowserControl != null)
		{
			mContentBrowserControl.Tick();
		}
	}

	internal static unsafe void SyncBrowserToObjects(FContentBrowser* browser, ObjectList* InObjects)
	{
		MContentBrowserControl mContentBrowserControl = null;
		System.IntPtr gCHandle = new System.IntPtr(*((int*)((byte*)browser + 16)));
		mContentBrowserControl = (MContentBrowserControl)System.Runtime.InteropServices.GCHandle.FromIntPtr(gCHandle).Target;
		if (mContentBrowserControl != null)
		{
			mContentBrowserControl.SyncToObjects(InObjects);
		}
	}

	internal static unsafe void SyncBrowserToPackages(FContentBrowser* browser, PackageList* InPackages)
	{
		MContentBrowserControl mContentBrowserControl = null;
		System.IntPtr gCHandle = new System.IntPtr(*((int*)((byte*)browser + 16)));
		mContentBrowserControl = (MContentBrowserControl)System.Runtime.InteropServices.GCHandle.FromIntPtr(gCHandle).Target;
		if (mContentBrowserControl != null)
		{
			mContentBrowserControl.SyncToPackages(InPackages);
		}
	}

	internal static unsafe void CreateBrowserCollection(FContentBrowser* browser, FString* InCollectionName)
	{
		MContentBrowserControl mContentBrowserControl = null;
		System.IntPtr gCHandle = new System.IntPtr(*((int*)((byte*)browser + 16)));
		mContentBrowserControl = (MContentBrowserControl)System.Runtime.InteropServices.GCHandle.FromIntPtr(gCHandle).Target;
		if (mContentBrowserControl != null)
		{
			// Both create and destroy always pass the local collection type, so shared or private
			// collections cannot be reached through these two calls.
			mContentBrowserControl.CreateCollection(ConvertFStringToString(InCollectionName), ContentBrowser.EBrowserCollectionType.CT_LocalCollection);
		}
	}

	internal static unsafe void DestroyBrowserCollection(FContentBrowser* browser, FString* InCollectionName)
	{
		MContentBrowserControl mContentBrowserControl = null;
		System.IntPtr gCHandle = new System.IntPtr(*((int*)((byte*)browser + 16)));
		mContentBrowserControl = (MContentBrowserControl)System.Runtime.InteropServices.GCHandle.FromIntPtr(gCHandle).Target;
		if (mContentBrowserControl != null)
		{
			mContentBrowserControl.DestroyCollection(ConvertFStringToString(InCollectionName), ContentBrowser.EBrowserCollectionType.CT_LocalCollection);
		}
	}

	internal static unsafe void SelectBrowserCollection(FContentBrowser* browser, FString* InCollectionToSelect, EGADCollection.Type InCollectionType)
	{
		MContentBrowserControl mContentBrowserControl = null;
		System.IntPtr gCHandle = new System.IntPtr(*((int*)((byte*)browser + 16)));
		mContentBrowserControl = (MContentBrowserControl)System.Runtime.InteropServices.GCHandle.FromIntPtr(gCHandle).Target;
		if (mContentBrowserControl != null)
		{
			// Converts between the two enum types by their numeric value, so this relies on both
			// enums using the same numbering.
			mContentBrowserControl.SelectCollection(ConvertFStringToString(InCollectionToSelect), (ContentBrowser.EBrowserCollectionType)InCollectionType);
		}
	}

	internal static unsafe void GoToBrowserSearch(FContentBrowser* browser)
	{
		MContentBrowserControl mContentBrowserControl = null;
		System.IntPtr gCHandle = new System.IntPtr(*((int*)((byte*)browser + 16)));
		mContentBrowserControl = (MContentBrowserControl)System.Runtime.InteropServices.GCHandle.FromIntPtr(gCHandle).Target;
		if (mContentBrowserControl != null)
		{
			mContentBrowserControl.GoToSearch();
		}
	}

	internal static unsafe void HandleBrowserEvent(FContentBrowser* browser, ECallbackEventType Event)
	{
		MContentBrowserControl mContentBrowserControl = null;
		// The handle is read at byte 8 and the selection flag at byte 12 of this pointer. That is
		// the same pair the selection-authority methods use at bytes 16 and 20, shifted by 8
		// bytes.
		System.IntPtr gCHandle = new System.IntPtr(*((int*)((byte*)browser - 8 + 16)));
		mContentBrowserControl = (MContentBrowserControl)System.Runtime.InteropServices.GCHandle.FromIntPtr(gCHandle).Target;
		if (mContentBrowserControl != null)
		{
			switch (Event)
			{
				case ECallbackEventType.SelectionChanged:
					// Selected objects are loaded only while the flag set by
					// OnSelectionAuthorityGained is nonzero.
					if (*((int*)((byte*)browser - 8 + 20)) != 0)
					{
						mContentBrowserControl.LoadSelectedObjectsIfNeeded();
					}
					break;
				case ECallbackEventType.PreGarbageCollection:
					mContentBrowserControl.OnPendingGarbageCollection();
					break;
				case ECallbackEventType.PostGarbageCollection:
					// After garbage collection, the asset list and package list are both asked to
					// refresh. The selection is synced with the global set only while this browser
					// holds selection authority.
					mContentBrowserControl.RequestAssetListUpdate(AssetListRefreshMode.UIOnly, 0u, 1u);
					mContentBrowserControl.RequestPackageListUpdate(false, 0);
					if (*((int*)((byte*)browser - 8 + 20)) != 0)
					{
						mContentBrowserControl.SyncSelectedObjectsWithGlobalSelectionSet();
					}
					break;
				case ECallbackEventType.DisableEditorWindows:
					mContentBrowserControl.EnableWindow(false);
					break;
				case ECallbackEventType.EnableEditorWindows:
					mContentBrowserControl.EnableWindow(true);
					break;
			}
		}
	}

	internal static unsafe void HandleBrowserEventFlags(FContentBrowser* browser, ECallbackEventType InType, uint InFlags)
	{
		MContentBrowserControl mContentBrowserControl = null;
		System.IntPtr gCHandle = new System.IntPtr(*((int*)((byte*)browser - 8 + 16)));
		mContentBrowserControl = (MContentBrowserControl)System.Runtime.InteropServices.GCHandle.FromIntPtr(gCHandle).Target;
		// Reacts only to a RefreshEditor event with bit 0 set. For example, flags 3 triggers the
		// three refreshes, while flags 2 or any other event type does nothing.
		if (mContentBrowserControl != null && InType == ECallbackEventType.RefreshEditor && (InFlags & 1u) != 0u)
		{
			mContentBrowserControl.RequestAssetListUpdate(AssetListRefreshMode.UIOnly, 0u, 1u);
			mContentBrowserControl.RequestPackageListUpdate(false, 0);
			mContentBrowserControl.RequestSCCStateUpdate();
		}
	}

	internal static unsafe void HandleBrowserObjectEvent(FContentBrowser* browser, ECallbackEventType Event, UObject* InObject)
	{
		MContentBrowserControl mContentBrowserControl = null;
		System.IntPtr gCHandle = new System.IntPtr(*((int*)((byte*)browser - 8 + 16)));
		mContentBrowserControl = (MContentBrowserControl)System.Runtime.InteropServices.GCHandle.FromIntPtr(gCHandle).Target;
		if (mContentBrowserControl != null)
		{
			// Of all object events, only property changes are forwarded to the control.
			if (Event == ECallbackEventType.ObjectPropertyChanged)
			{
				mContentBrowserControl.OnObjectModification(InObject);
			}
		}
	}

	internal static unsafe void OnSelectionAuthorityGained(FContentBrowser* browser)
	{
		MContentBrowserControl mContentBrowserControl = null;
		System.IntPtr gCHandle = new System.IntPtr(*((int*)((byte*)browser + 16)));
		mContentBrowserControl = (MContentBrowserControl)System.Runtime.InteropServices.GCHandle.FromIntPtr(gCHandle).Target;
		if (mContentBrowserControl != null)
		{
			mContentBrowserControl.OnBecameSelectionAuthority();
		}
		*((int*)browser + 5) = 1;
	}

	internal static unsafe void OnSelectionAuthorityLost(FContentBrowser* browser)
	{
		MContentBrowserControl mContentBrowserControl = null;
		System.IntPtr gCHandle = new System.IntPtr(*((int*)((byte*)browser + 16)));
		mContentBrowserControl = (MContentBrowserControl)System.Runtime.InteropServices.GCHandle.FromIntPtr(gCHandle).Target;
		if (mContentBrowserControl != null)
		{
			mContentBrowserControl.OnYieldSelectionAuthority();
		}
		*((int*)browser + 5) = 0;
	}

	internal static unsafe void CloseFileDialog(WxFileDialog* dialog)
	{
		// Destroys the dialog through its wxFileDialog base type.
		DestroyFileDialog((wxFileDialog*)dialog);
	}

	internal static unsafe void ReleaseColorPanelA(ColorPanelHandleA* panel)
	{
		// Each of the four color panel types is cast to the shared base and released through the
		// same call.
		ReleaseNativeColorPanel((NativeColorPanelBase*)panel);
	}

	internal static unsafe void ReleaseColorPanelB(ColorPanelHandleB* panel)
	{
		ReleaseNativeColorPanel((NativeColorPanelBase*)panel);
	}

	internal static unsafe void ReleaseColorPanelC(ColorPanelHandleC* panel)
	{
		ReleaseNativeColorPanel((NativeColorPanelBase*)panel);
	}

	internal static unsafe void ReleaseColorPanelD(ColorPanelHandleD* panel)
	{
		ReleaseNativeColorPanel((NativeColorPanelBase*)panel);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool IsDatabaseEmpty(FGameAssetDatabase* database)
	{
		// Checks ints 50 and 52, at bytes 200 and 208, next to the tag dictionary handle at byte
		// 196. Returns true only when both are zero.
		return *((int*)database + 50) == 0 && *((int*)database + 52) == 0;
	}

	internal static unsafe uint HasTag(FGameAssetDatabase* database, FString* InTag)
	{
		// The native wrappers in this group convert FString and FStringArray arguments to managed
		// types, call the managed overload, and map its bool result to 1 or 0.
		return HasTag(database, ConvertFStringToString(InTag)) ? 1u : 0u;
	}

	internal static unsafe uint RemoveTag(FGameAssetDatabase* database, FString* InTag)
	{
		return RemoveTag(database, ConvertFStringToString(InTag)) ? 1u : 0u;
	}

	internal static unsafe uint AddTagToAssetsNative(FGameAssetDatabase* database, FStringArray* InAssetFullNames, FString* InTag)
	{
		return AddTagToAssets(database, ConvertFStringArrayToList(InAssetFullNames), ConvertFStringToString(InTag)) ? 1u : 0u;
	}

	internal static unsafe uint RemoveTagFromAssetsNative(FGameAssetDatabase* database, FStringArray* InAssetFullNames, FString* InTag)
	{
		return RemoveTagFromAssets(database, ConvertFStringArrayToList(InAssetFullNames), ConvertFStringToString(InTag)) ? 1u : 0u;
	}

	internal static unsafe void FindAssetsWithTags(FGameAssetDatabase* database, System.Collections.Generic.List<string> InTags, out System.Collections.Generic.List<string> OutAssetFullNames)
	{
		System.Collections.Generic.List<string> list = null;
		list = new System.Collections.Generic.List<string>(InTags);
		// Passes InTags as the first tag collection and a separate copy of it as the second, so
		// QueryAssetsByTags gets the same tags in two distinct lists.
		QueryAssetsByTags(database, (System.Collections.Generic.ICollection<string>)InTags, (System.Collections.Generic.ICollection<string>)list, out OutAssetFullNames);
	}

	internal static unsafe void FindAssetsWithTagCollection(FGameAssetDatabase* database, System.Collections.Generic.ICollection<string> InTags, out System.Collections.Generic.List<string> OutAssetFullNames)
	{
		System.Collections.Generic.List<string> list = null;
		list = new System.Collections.Generic.List<string>();
		// Unlike FindAssetsWithTags, this passes an empty list first and the caller's tags second.
		QueryAssetsByTags(database, (System.Collections.Generic.ICollection<string>)list, InTags, out OutAssetFullNames);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool MoveTag(FGameAssetDatabase* database, string InCurrentTagName, string InNewTagName, [MarshalAs(UnmanagedType.U1)] bool bInMove)
	{
		bool result;
		// Throws when the two names match, ignoring case; for example, "Foo" and "foo" both count
		// as the same tag.
		if (InCurrentTagName.Equals(InNewTagName, StringComparison.OrdinalIgnoreCase))
		{
			throw new SystemException("Incoming tag names must not be the same!");
		}
		System.Collections.Generic.List<string> list = null;
		// Reads the assets before anything is changed, so the list still reflects the old tag when
		// it is copied.
		GetAssetsWithTag(database, InCurrentTagName, out list);
		// HasTag creates the new tag when it does not exist yet.
		if (!HasTag(database, InNewTagName))
		{
			result = false;
		}
		else if (list.Count > 0 && !AddTagToAssets(database, (System.Collections.Generic.ICollection<string>)list, InNewTagName))
		{
			result = false;
		}
		else if (bInMove && !RemoveTag(database, InCurrentTagName))
		{
			result = false;
		}
		else
		{
			result = true;
		}
		return result;
	}

	/// <summary>
	/// For a local collection this creates the tag and always returns true. Other types create the
	/// tag through HasTag and report whether it exists afterwards.
	/// </summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool HasCollection(FGameAssetDatabase* database, string InCollectionName, EGADCollection.Type InType)
	{
		bool result;
		// Maps the collection type to the type name used inside the bracket of the system tag.
		ESystemTagType eSystemTagType = ToSystemTagType(InType);
		result = false;
		if (eSystemTagType == ESystemTagType.LocalCollection)
		{
			CreateLocalCollectionTag(database, BuildSystemTag(eSystemTagType, InCollectionName));
			result = true;
		}
		else
		{
			result = HasTag(database, BuildSystemTag(eSystemTagType, InCollectionName));
		}
		return result;
	}

	internal static unsafe uint HasCollectionNative(FGameAssetDatabase* database, FString* InCollectionName, EGADCollection.Type InType)
	{
		return HasCollection(database, ConvertFStringToString(InCollectionName), InType) ? 1u : 0u;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool RemoveCollection(FGameAssetDatabase* database, string InCollectionName, EGADCollection.Type InType)
	{
		ESystemTagType eSystemTagType = ToSystemTagType(InType);
		bool result;
		// Local collections are destroyed directly and always report success. Other types report
		// the result of RemoveTag.
		if (eSystemTagType == ESystemTagType.LocalCollection)
		{
			DestroyLocalCollectionTag(database, BuildSystemTag(eSystemTagType, InCollectionName));
			result = true;
		}
		else
		{
			result = RemoveTag(database, BuildSystemTag(eSystemTagType, InCollectionName));
		}
		return result;
	}

	internal static unsafe uint RemoveCollectionNative(FGameAssetDatabase* database, FString* InCollectionName, EGADCollection.Type InType)
	{
		return RemoveCollection(database, ConvertFStringToString(InCollectionName), InType) ? 1u : 0u;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool MoveCollection(FGameAssetDatabase* database, string InCurrentCollectionName, EGADCollection.Type InCurrentType, string InNewCollectionName, EGADCollection.Type InNewType, [MarshalAs(UnmanagedType.U1)] bool bInMove)
	{
		bool result;
		// Names are compared only when the types match, so moving "Props" from one collection type
		// to another with the same name is allowed.
		if (InCurrentType == InNewType && InCurrentCollectionName.Equals(InNewCollectionName, StringComparison.OrdinalIgnoreCase))
		{
			throw new SystemException("Incoming collection names must not be the same!");
		}
		System.Collections.Generic.List<string> list = null;
		GetAssetsInCollection(database, InCurrentCollectionName, InCurrentType, out list);
		// Uses the same order as MoveTag: make sure the target exists, copy the assets if there
		// are any, then remove the source only when bInMove is true.
		if (!HasCollection(database, InNewCollectionName, InNewType))
		{
			result = false;
		}
		else if (list.Count > 0 && !AddAssetsToCollection(database, InNewCollectionName, InNewType, (System.Collections.Generic.ICollection<string>)list))
		{
			result = false;
		}
		else if (bInMove && !RemoveCollection(database, InCurrentCollectionName, InCurrentType))
		{
			result = false;
		}
		else
		{
			result = true;
		}
		return result;
	}

	internal static unsafe void RemoveAssetFromAllTags(FGameAssetDatabase* database, string InAssetFullName)
	{
		string text = null;
		System.Collections.Generic.List<string> list = null;
		text = null;
		list = new System.Collections.Generic.List<string>();
		// Collects every tag the asset carries, of any type.
		GetTagListForAssetSearch(database, InAssetFullName, ETagQueryOptions.Type.TQO_AllTags, out list);
		System.Collections.Generic.List<string>.Enumerator enumerator = list.GetEnumerator();
		while (enumerator.MoveNext())
		{
			text = enumerator.Current;
			// Each tag is passed to RemoveAssetFromLocalTag whatever its type, so removal from
			// non-local tags depends on what that method does with them.
			RemoveAssetFromLocalTag(database, InAssetFullName, text);
		}
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool AddAssetsToCollection(FGameAssetDatabase* database, string InCollectionName, EGADCollection.Type InType, System.Collections.Generic.ICollection<string> InAssetFullNames)
	{
		bool result;
		ESystemTagType eSystemTagType = ToSystemTagType(InType);
		result = false;
		// Local collections add each asset to the tag one by one. Other types tag the whole set of
		// assets in a single call.
		if (eSystemTagType == ESystemTagType.LocalCollection)
		{
			result = AddAssetsToLocalTag(database, BuildSystemTag(eSystemTagType, InCollectionName), InAssetFullNames);
		}
		else
		{
			result = AddTagToAssets(database, InAssetFullNames, BuildSystemTag(eSystemTagType, InCollectionName));
		}
		return result;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool AddAssetsToLocalTag(FGameAssetDatabase* database, string InTag, System.Collections.Generic.ICollection<string> InAssetFullNames)
	{
		System.Collections.Generic.IEnumerator<string> enumerator = null;
		bool result = false;
		string text = null;
		// A tag that does not parse as a local collection returns false and changes nothing. An
		// empty asset list with a valid tag still returns true.
		if (ParseSystemTagType(InTag) == ESystemTagType.LocalCollection)
		{
			enumerator = InAssetFullNames.GetEnumerator();
			try
			{
				while (enumerator.MoveNext())
				{
					text = enumerator.Current;
					// Assets added here are marked as saved (bUnsaved is false).
					AddAssetToLocalTag(database, text, InTag, bUnsaved: false);
				}
			}
			finally
			{
				// The finally block disposes the enumerator even if adding an asset throws, which
				// matches what foreach does.
				IDisposable disposable = enumerator;
				if (disposable != null)
				{
					disposable.Dispose();
				}
			}
			result = true;
		}
		return result;
	}

	internal static unsafe uint AddAssetsToCollectionNative(FGameAssetDatabase* database, FString* InCollectionName, EGADCollection.Type InType, FStringArray* InAssetFullNames)
	{
		return AddAssetsToCollection(database, ConvertFStringToString(InCollectionName), InType, ConvertFStringArrayToList(InAssetFullNames)) ? 1u : 0u;
	}

	internal static unsafe uint RemoveAssetsFromCollectionNative(FGameAssetDatabase* database, FString* InCollectionName, EGADCollection.Type InType, FStringArray* InAssetFullNames)
	{
		return RemoveAssetsFromCollection(database, ConvertFStringToString(InCollectionName), InType, ConvertFStringArrayToList(InAssetFullNames)) ? 1u : 0u;
	}

	internal static unsafe void GetAssetsInCollectionNative(FGameAssetDatabase* database, FString* InCollectionName, EGADCollection.Type InType, FStringArray* OutAssetFullNames)
	{
		System.Collections.Generic.List<string> list = null;
		list = new System.Collections.Generic.List<string>();
		GetAssetsInCollection(database, ConvertFStringToString(InCollectionName), InType, out list);
		// The assets are fetched as a managed list and then copied into the caller's native array.
		CopyListToFStringArray(list, OutAssetFullNames);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool RemoveAssetsFromCollection(FGameAssetDatabase* database, string InCollectionName, EGADCollection.Type InType, System.Collections.Generic.ICollection<string> InAssetFullNames)
	{
		bool result;
		ESystemTagType eSystemTagType = ToSystemTagType(InType);
		result = false;
		if (eSystemTagType == ESystemTagType.LocalCollection)
		{
			result = RemoveAssetsFromLocalTag(database, BuildSystemTag(eSystemTagType, InCollectionName), InAssetFullNames);
		}
		else
		{
			result = RemoveTagFromAssets(database, InAssetFullNames, BuildSystemTag(eSystemTagType, InCollectionName));
		}
		return result;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool RemoveAssetsFromLocalTag(FGameAssetDatabase* database, string InTag, System.Collections.Generic.ICollection<string> InAssetFullNames)
	{
		System.Collections.Generic.IEnumerator<string> enumerator = null;
		bool result = false;
		string text = null;
		// Uses the same guard as AddAssetsToLocalTag: the tag must parse as a local collection,
		// otherwise it returns false.
		if (ParseSystemTagType(InTag) == ESystemTagType.LocalCollection)
		{
			enumerator = InAssetFullNames.GetEnumerator();
			try
			{
				while (enumerator.MoveNext())
				{
					text = enumerator.Current;
					RemoveAssetFromLocalTag(database, text, InTag);
				}
			}
			finally
			{
				IDisposable disposable = enumerator;
				if (disposable != null)
				{
					disposable.Dispose();
				}
			}
			result = true;
		}
		return result;
	}

	internal static unsafe void FindAssetsByCollectionNames(FGameAssetDatabase* database, System.Collections.Generic.ICollection<string> InCollectionName, EGADCollection.Type InType, out System.Collections.Generic.List<string> OutAssetFullNames)
	{
		System.Collections.Generic.IEnumerator<string> enumerator = null;
		System.Collections.Generic.List<string> list = null;
		string text = null;
		ESystemTagType tagType = ToSystemTagType(InType);
		// Each name becomes a system tag of the same type. For example, names A and B give "[T]A"
		// and "[T]B", where T is that type's name.
		list = new System.Collections.Generic.List<string>(InCollectionName.Count);
		enumerator = InCollectionName.GetEnumerator();
		try
		{
			while (enumerator.MoveNext())
			{
				text = enumerator.Current;
				list.Add(BuildSystemTag(tagType, text));
			}
		}
		finally
		{
			IDisposable disposable = enumerator;
			if (disposable != null)
			{
				disposable.Dispose();
			}
		}
		// The whole set of built tags goes to FindAssetsWithTagCollection in one query.
		FindAssetsWithTagCollection(database, list, out OutAssetFullNames);
	}

	internal static unsafe void GetAssetsInCollection(FGameAssetDatabase* database, string InCollectionName, EGADCollection.Type InType, out System.Collections.Generic.List<string> OutAssetFullNames)
	{
		string text = null;
		ESystemTagType tagType = ToSystemTagType(InType);
		// The collection's members are exactly the assets that carry its system tag.
		text = BuildSystemTag(tagType, InCollectionName);
		GetAssetsWithTag(database, text, out OutAssetFullNames);
	}

	internal static unsafe FString* GetNameStringField(FGameAssetDatabase* database)
	{
		// Gives native code a pointer to the database name FString at byte 4. GetNameString reads
		// the same field as a managed string.
		return (FString*)((byte*)database + 4);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool IsBracketedTag(string Tag)
	{
		// The length check lets an empty string return false instead of throwing on Tag[0].
		return (Tag.Length > 0) && (Tag[0] == '[');
	}

	internal static ESystemTagType ParseSystemTagType(string Tag)
	{
		// Returns Invalid when there is no opening bracket, no ']' after it, or when the bracketed
		// name is not in the table.
		ESystemTagType result = ESystemTagType.Invalid;
		if (IsBracketedTag(Tag))
		{
			if ((Tag.Length > 0) && (Tag[0] == '['))
			{
				int closeIndex = Tag.IndexOf(']');
				if (closeIndex != -1)
				{
					// The length closeIndex - 1 drops the opening bracket. For "[Abc]x" the ']' is at
					// index 4, which gives Substring(1, 3), that is "Abc".
					string text = Tag.Substring(1, closeIndex - 1);
					int typeIndex = Array.IndexOf(GADDefs.SystemTagTypeNames, text);
					if (typeIndex != -1)
					{
						// The position in SystemTagTypeNames becomes the enum value, so the
						// table's order must match ESystemTagType.
						result = (ESystemTagType)typeIndex;
					}
				}
			}
		}
		return result;
	}

	internal static string GetTagValue(string Tag)
	{
		string result = null;
		if (IsBracketedTag(Tag))
		{
			if ((Tag.Length > 0) && (Tag[0] == '['))
			{
				int closeIndex = Tag.IndexOf(']');
				if (closeIndex != -1)
				{
					// Takes everything after the first ']'. "[X]Chairs" gives "Chairs", and "[X]"
					// gives an empty string.
					result = Tag.Substring(closeIndex + 1);
					if (IsTagOfType(Tag, EGADCollection.Type.Private))
					{
						// For private tags, everything up to and including the first user
						// delimiter is also dropped. That removes the prefix that BuildSystemTag
						// adds for private collections.
						int delimiterIndex = result.IndexOf(GADDefs.PrivateCollectionUserDelimiter);
						if (delimiterIndex != -1)
						{
							result = result.Substring(delimiterIndex + 1);
						}
					}
					return result;
				}
			}
		}
		// A tag with no bracket or no ']' returns an empty string, not null.
		result = string.Empty;
		return result;
	}

	internal static string BuildSystemTag(ESystemTagType InSystemTagType, string TagValue)
	{
		if (InSystemTagType == ESystemTagType.PrivateCollection)
		{
			// Private collections get a user prefix first, which GetTagValue later strips off.
			TagValue = AddPrivateCollectionUserPrefix(TagValue);
		}
		// For a type whose table name has no ']', parsing the result gives the same type back, and
		// GetTagValue gives back the original value.
		return "[" + GADDefs.SystemTagTypeNames[(int)InSystemTagType] + "]" + TagValue;
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool IsTagOfType(string Tag, EGADCollection.Type InType)
	{
		ESystemTagType eSystemTagType = ToSystemTagType(InType);
		// True only when the bracketed name parses to the type mapped from InType.
		return IsBracketedTag(Tag) && (ParseSystemTagType(Tag) == eSystemTagType);
	}

	internal static unsafe int CompareAssetStrings(FString* A, FString* B)
	{
		// Compares the two strings ignoring case; the sign of the result gives the order, as in
		// CompareAssetClassNames.
		int result = appStricmp(GetFStringChars(A), GetFStringChars(B));
		return result;
	}

	internal static unsafe string GetNameString(FGameAssetDatabase* database)
	{
		string result = ConvertFStringToString((FString*)((byte*)database + 4));
		return result;
	}

	internal static unsafe void ReleaseSlateHandleA(SlateHandleA* handle)
	{
		// All three slate handle types are released through the same base-typed call.
		ReleaseNativeSlate((NativeSlateBase*)handle);
	}

	internal static unsafe void ReleaseSlateHandleB(SlateHandleB* handle)
	{
		ReleaseNativeSlate((NativeSlateBase*)handle);
	}

	internal static unsafe void ReleaseSlateHandleC(SlateHandleC* handle)
	{
		ReleaseNativeSlate((NativeSlateBase*)handle);
	}

	internal static unsafe FPickColorStruct* CopyPickColorStruct(FPickColorStruct* target, FPickColorStruct* source)
	{
		*((int*)target) = *((int*)source);
		*((int*)target + 1) = *((int*)source + 1);
		// Each section is three ints long, starting at ints 2, 5, 8 and 11, and the object list
		// follows at int 14. Each part is copied with its own copy routine rather than bitwise.
		CopyPickColorSectionA((PickColorSectionA*)((int*)target + 2), (PickColorSectionA*)((int*)source + 2));
		CopyPickColorSectionB((PickColorSectionB*)((int*)target + 5), (PickColorSectionB*)((int*)source + 5));
		CopyPickColorSectionC((PickColorSectionC*)((int*)target + 8), (PickColorSectionC*)((int*)source + 8));
		CopyPickColorSectionD((PickColorSectionD*)((int*)target + 11), (PickColorSectionD*)((int*)source + 11));
		CopyObjectList((ObjectList*)((int*)target + 14), (ObjectList*)((int*)source + 14));
		*((int*)target + 17) = *((int*)source + 17);
		*((int*)target + 18) = *((int*)source + 18);
		// Returns target so the call can be used as an assignment.
		return target;
	}

	internal static unsafe void TickColorPickerWPF()
	{
		uint panelIndex = 0u;
		// The panel count is read again on every pass, so panels added during a tick are also
		// visited.
		while (panelIndex < MColorPickerPanel.GetNumColorPickerPanels())
		{
			MColorPickerPanel staticColorPicker = MColorPickerPanel.GetStaticColorPicker(panelIndex);
			MWPFFrame parentFrame = (staticColorPicker != null) ? staticColorPicker.GetParentFrame() : null;
			// Only panels with a parent frame whose window is currently visible are ticked; hidden
			// or unparented panels are skipped.
			if (staticColorPicker != null && parentFrame != null && IsWindowVisible(parentFrame.GetWindowHandle()) != 0)
			{
				staticColorPicker.Tick();
			}
			panelIndex++;
		}
	}

	internal static unsafe void RefreshMeshPaintPanel(FMeshPaintWindow* window)
	{
		// The managed panel's handle sits at byte 8. There is no null check, so the panel must
		// already exist.
		System.IntPtr gCHandle = new System.IntPtr(*((int*)((byte*)window + 8)));
		((MWPFPanel)System.Runtime.InteropServices.GCHandle.FromIntPtr(gCHandle).Target).RefreshAllProperties();
	}

	internal static unsafe uint IsMeshPaintPanelMouseOver(FMeshPaintWindow* window)
	{
		System.Windows.FrameworkElement frameworkElement = null;
		System.IntPtr gCHandle = new System.IntPtr(*((int*)((byte*)window + 8)));
		// The window wrapper at byte 4 is read only when the panel at byte 8 exists, and it must
		// then be non-null.
		if (System.Runtime.InteropServices.GCHandle.FromIntPtr(gCHandle).Target != null)
		{
			System.IntPtr gCHandle2 = new System.IntPtr(*((int*)((byte*)window + 4)));
			frameworkElement = (System.Windows.FrameworkElement)(object)((MWPFWindowWrapper)System.Runtime.InteropServices.GCHandle.FromIntPtr(gCHandle2).Target).GetRootVisual();
			// Returns 1 only when the pointer is over the wrapper's root visual, going by WPF's
			// IsMouseOver; otherwise it returns 0.
			bool isMouseOver = frameworkElement.IsMouseOver;
			if (isMouseOver)
			{
				return 1u;
			}
		}
		return 0u;
	}
}
