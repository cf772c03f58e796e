// Stand-in for the control library's content browser contract: the backend interface the module's
// MContentBrowserControl implements, the collection and prompt enums, the browser's commands and
// the tag helpers.
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace ContentBrowser
{
	/// <summary>The kinds of collection; the same order as the game asset database's collection types.</summary>
	public enum EBrowserCollectionType
	{
		CT_SharedCollection,
		CT_PrivateCollection,
		CT_LocalCollection,
	}

	/// <summary>The confirmations the browser can ask for before an action.</summary>
	public enum ConfirmationPromptType
	{
		DestroyCollection,
		RemoveFromCollection,
		DestroyTag,
		LiftQuarantine,
	}

	/// <summary>What to refresh on an asset whose object changed.</summary>
	[Flags]
	public enum AssetStatusUpdateFlags
	{
		AUF_None = 0,
		/// <summary>The loaded and modified state.</summary>
		AUF_Base = 1,
		/// <summary>The thumbnail.</summary>
		AUF_Thumbnail = 2,
	}

	/// <summary>How the asset view refreshes its filter.</summary>
	public enum RefreshFlags
	{
		Default = 0,
	}

	/// <summary>What the control library asks of the editor.</summary>
	public interface IContentBrowserBackendInterface
	{
		void UpdateTagsCatalogue();
		void UpdateAssetsInView();
		TagUtils.EngineTagDefs GetTagDefs();
		bool CreateTag(string InTag);
		bool DestroyTag(string InTag);
		bool CopyTag(string InCurrentTagName, string InNewTagName, bool bInMove);
		bool CreateCollection(string InCollectionName, EBrowserCollectionType InType);
		bool DestroyCollection(string InCollectionName, EBrowserCollectionType InType);
		bool CopyCollection(string InCurrentCollectionName, EBrowserCollectionType InCurrentType, string InNewCollectionName, EBrowserCollectionType InNewType, bool bInMove);
		void SelectCollection(string InCollectionName, EBrowserCollectionType InType);
		bool QuarantineAssets(ICollection<AssetItem> AssetsToQuarantine);
		bool LiftQuarantine(ICollection<AssetItem> AssetsToRelease);
		string MarshalAssetItems(ICollection<AssetItem> InAssetItems);
		bool IsGameAssetDatabaseReadonly();
		bool IsAssetAnyOfBrowsableTypes(string AssetType, bool IsArchetype, ICollection<string> BrowsableTypeNames);
		bool IsAssetAnyOfBrowsableTypes(AssetItem ItemToCheck, ICollection<string> BrowsableTypeNames);
		bool AddTagToAssets(ICollection<AssetItem> InAssets, string TagToAdd);
		bool RemoveTagFromAssets(ICollection<AssetItem> InAssets, string TagToRemove);
		void PopulateObjectFactoryContextMenu(ContextMenu ctxMenu);
		List<string> QueryCollectionsForAsset(string InFullName, EBrowserCollectionType InType);
		void OnAssetSelectionChanged(object Sender, AssetView.AssetSelectionChangedEventArgs Args);
		List<string> GetObjectTypeFilterList();
		List<string> GetBrowsableTypeNameList(List<string> ClassNameList);
		void LocallyTagAssetAsGhost(AssetItem Asset);
		void LocallyRemoveUnverifiedTagFromAsset(AssetItem Asset);
		UnrealEd.NameSet GetAssetTypeNames();
		Color GetAssetVisualBorderColorForObjectTypeName(string InObjectTypeName);
		DateTime GenerateDateAddedForAsset(AssetItem InAssetItem);
		bool ShouldShowConfirmationPrompt(ConfirmationPromptType InType);
		void UpdatePackagesTreeUI(ObjectContainerNode Pkg);
		void UpdatePackagesTreeUI();
		bool IsMapPackageAsset(string AssetPathName);
		bool IsAssetValidForLoading(string AssetPathName);
		bool IsAssetValidForPlacing(string AssetPathName);
		bool IsAssetValidForTagging(string AssetFullName);
		/// <summary>Runs a package, collection or new-object command.</summary>
		void ExecuteMenuCommand(object Sender, ExecutedRoutedEventArgs EventArgs);
		/// <summary>Says whether a package, collection or new-object command can run.</summary>
		void CanExecuteMenuCommand(object Sender, CanExecuteRoutedEventArgs EventArgs);
	}

	/// <summary>The commands on the packages of the sources panel.</summary>
	public static class PackageCommands
	{
		public static readonly RoutedUICommand FullyLoadPackage = new RoutedUICommand("Fully Load", "FullyLoadPackage", typeof(PackageCommands));
		public static readonly RoutedUICommand UnloadPackage = new RoutedUICommand("Unload", "UnloadPackage", typeof(PackageCommands));
		public static readonly RoutedUICommand SaveAsset = new RoutedUICommand("Save", "SaveAsset", typeof(PackageCommands));
		public static readonly RoutedUICommand CheckErrors = new RoutedUICommand("Check Errors", "CheckErrors", typeof(PackageCommands));
	}

	/// <summary>The commands on the selected collections; the parameter is the new name where one is needed.</summary>
	public static class CollectionCommands
	{
		public static readonly RoutedUICommand Rename = new RoutedUICommand("Rename", "Rename", typeof(CollectionCommands));
		public static readonly RoutedUICommand CreateSharedCopy = new RoutedUICommand("Create Shared Copy", "CreateSharedCopy", typeof(CollectionCommands));
		public static readonly RoutedUICommand CreatePrivateCopy = new RoutedUICommand("Create Private Copy", "CreatePrivateCopy", typeof(CollectionCommands));
		public static readonly RoutedUICommand Destroy = new RoutedUICommand("Destroy", "Destroy", typeof(CollectionCommands));
	}

	/// <summary>The owner type of the "new object" commands; the editor makes one command per factory.</summary>
	public static class ObjectFactoryCommands
	{
	}

	public static class TagUtils
	{
		/// <summary>The editor's rules for tag names.</summary>
		public class EngineTagDefs
		{
			public readonly int MaxTagLength;
			public readonly char SystemTagPreChar;
			public readonly char SystemTagPostChar;

			public EngineTagDefs(int InMaxTagLength, char InSystemTagPreChar, char InSystemTagPostChar)
			{
				MaxTagLength = InMaxTagLength;
				SystemTagPreChar = InSystemTagPreChar;
				SystemTagPostChar = InSystemTagPostChar;
			}
		}

		/// <summary>True if any element of A is also in B.</summary>
		public static bool AnyElementsInCommon(ICollection<string> A, ICollection<string> B)
		{
			foreach (string Element in A)
			{
				if (B.Contains(Element))
				{
					return true;
				}
			}
			return false;
		}
	}
}
