// Stand-in for the control library's asset view: the list of assets the content browser shows
// (AssetItem, AssetViewModel), the view that lists and filters them (AssetView) and its canvas.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Controls;

namespace ContentBrowser
{
	/// <summary>One asset: its full name "Class Package.Group.Name" and what the browser knows of it.</summary>
	public class AssetItem
	{
		public AssetItem(string InFullName)
		{
			FullName = InFullName;
		}

		public string FullName { get; private set; }

		/// <summary>The class name: the full name up to the first space.</summary>
		public string AssetType
		{
			get { int Space = FullName.IndexOf(' '); return Space < 0 ? "" : FullName.Substring(0, Space); }
		}

		/// <summary>The path name: the full name after the first space.</summary>
		public string FullyQualifiedPath
		{
			get { return FullName.Substring(FullName.IndexOf(' ') + 1); }
		}

		public bool IsArchetype { get; set; }
		public bool IsLoaded { get; set; }
		public bool IsModified { get; set; }
		public bool IsQuarantined { get; set; }
		public bool IsThumbnailDirty { get; set; }

		public override string ToString()
		{
			return FullyQualifiedPath;
		}
	}

	/// <summary>The assets the browser shows.</summary>
	public class AssetViewModel : ObservableCollection<AssetItem>
	{
		/// <summary>The asset with the given full name, or null.</summary>
		public AssetItem FindAssetItem(string InFullName)
		{
			foreach (AssetItem Item in this)
			{
				if (Item.FullName == InFullName)
				{
					return Item;
				}
			}
			return null;
		}
	}

	/// <summary>The canvas the asset thumbnails are drawn on.</summary>
	public class AssetCanvas : Canvas
	{
		public bool SelectionAppearsAuthoritative { get; private set; }

		/// <summary>Dims the selection while the browser's selection doesn't drive the editor's.</summary>
		public void SetSelectionAppearsAuthoritative(bool bInAuthoritative)
		{
			SelectionAppearsAuthoritative = bInAuthoritative;
			Opacity = bInAuthoritative ? 1.0 : 0.6;
		}

		public void UpdateAssetCanvas()
		{
			InvalidateVisual();
		}
	}

	public class AssetView : UserControl
	{
		public class AssetSelectionChangedEventArgs : EventArgs
		{
		}

		public event EventHandler<AssetSelectionChangedEventArgs> AssetSelectionChanged;

		public readonly ListView AssetListView = new ListView();
		public readonly AssetCanvas AssetCanvas = new AssetCanvas();
		/// <summary>Which assets pass the filter; null passes all.</summary>
		public Predicate<AssetItem> Filter;

		List<string> DeferredSelection;
		bool bFilterRefreshPending;

		public AssetView()
		{
			DockPanel Panel = new DockPanel();
			DockPanel.SetDock(AssetCanvas, Dock.Top);
			Panel.Children.Add(AssetCanvas);
			Panel.Children.Add(AssetListView);
			Content = Panel;
			AssetListView.SelectionChanged += (Sender, Args) => AssetSelectionChanged?.Invoke(this, new AssetSelectionChangedEventArgs());
		}

		/// <summary>The assets to select once the view shows them.</summary>
		public void SetDeferredSelection(List<string> InFullNames)
		{
			DeferredSelection = InFullNames;
		}

		public void SelectDeferredAssetsIfNeeded()
		{
			if (DeferredSelection != null)
			{
				AssetListView.SelectedItems.Clear();
				foreach (AssetItem Item in AssetListView.Items)
				{
					if (DeferredSelection.Contains(Item.FullName))
					{
						AssetListView.SelectedItems.Add(Item);
					}
				}
				DeferredSelection = null;
			}
		}

		public void RequestFilterRefresh()
		{
			bFilterRefreshPending = true;
		}

		/// <summary>Applies a requested filter refresh once the browser has no query running.</summary>
		public void FilterRefreshTick(bool bQueryEngineBusy)
		{
			if (bFilterRefreshPending && !bQueryEngineBusy)
			{
				bFilterRefreshPending = false;
				AssetListView.Items.Filter = Item => Filter == null || Filter((AssetItem)Item);
			}
		}
	}
}
