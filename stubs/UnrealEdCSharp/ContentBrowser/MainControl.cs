// Stand-in for the control library's content browser control: the window content that holds the
// sources panel, the filter panel and the asset view, the browser's buttons and status line, and
// the back/forward history of the selected sources. It calls the editor through the backend
// interface it is initialized with.
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace ContentBrowser
{
	public class MainControl : UserControl
	{
		public IContentBrowserBackendInterface Backend { get; private set; }

		public readonly Button CloseButton = new Button { Content = "Close" };
		public readonly Button CloneButton = new Button { Content = "Clone" };
		public readonly Button FloatOrDockButton = new Button { Content = "Float/Dock" };
		public readonly SourcesPanelModel MySources = new SourcesPanelModel();
		public readonly SourcesPanel MySourcesPanel;
		public readonly FilterPanel FilterPanel = new FilterPanel();
		public readonly AssetViewModel MyAssets = new AssetViewModel();
		public readonly AssetView AssetView = new AssetView();
		public readonly TextBlock WarningText = new TextBlock();
		public readonly TextBlock AssetCountText = new TextBlock();
		/// <summary>The full names of the objects opened last, newest first; all browsers share it.</summary>
		public static readonly List<string> RecentObjectFullNames = new List<string>();

		public readonly ProgressBar AssetUpdateProgress = new ProgressBar { Width = 100, Visibility = Visibility.Collapsed };

		readonly List<List<ObjectContainerNode>> History = new List<List<ObjectContainerNode>>();
		int HistoryIndex = -1;
		bool bIsMovingInHistory;

		public MainControl()
		{
			MySourcesPanel = new SourcesPanel(MySources);
			AssetView.AssetListView.ItemsSource = MyAssets;

			StackPanel Buttons = new StackPanel { Orientation = Orientation.Horizontal };
			Buttons.Children.Add(FloatOrDockButton);
			Buttons.Children.Add(CloneButton);
			Buttons.Children.Add(CloseButton);
			StackPanel Status = new StackPanel { Orientation = Orientation.Horizontal };
			Status.Children.Add(AssetCountText);
			Status.Children.Add(AssetUpdateProgress);
			Status.Children.Add(WarningText);

			DockPanel Panel = new DockPanel();
			DockPanel.SetDock(Buttons, Dock.Top);
			DockPanel.SetDock(Status, Dock.Bottom);
			DockPanel.SetDock(MySourcesPanel, Dock.Left);
			DockPanel.SetDock(FilterPanel, Dock.Top);
			Panel.Children.Add(Buttons);
			Panel.Children.Add(Status);
			Panel.Children.Add(MySourcesPanel);
			Panel.Children.Add(FilterPanel);
			Panel.Children.Add(AssetView);
			Content = Panel;
			// The editor gives the browser keyboard focus (Focus), which a UserControl refuses by default.
			Focusable = true;
		}

		/// <summary>Hooks the control to the editor: the filter options, the selection, the sources and the commands.</summary>
		public void Initialize(IContentBrowserBackendInterface InBackend)
		{
			Backend = InBackend;
			FilterPanel.ObjectTypeFilterTier.SetOptions(Backend.GetObjectTypeFilterList());
			Backend.UpdateTagsCatalogue();
			AssetView.Filter = Item => FilterPanel.Passes(Item, Backend);
			FilterPanel.FilterChanged += (Sender, Args) => RequestFilterRefresh(RefreshFlags.Default);
			AssetView.AssetSelectionChanged += Backend.OnAssetSelectionChanged;
			MySourcesPanel.SourcesChanged += (Sender, Args) => OnSourcesChanged();

			RoutedUICommand[] Commands =
			{
				PackageCommands.FullyLoadPackage, PackageCommands.UnloadPackage, PackageCommands.SaveAsset, PackageCommands.CheckErrors,
				CollectionCommands.Rename, CollectionCommands.CreateSharedCopy, CollectionCommands.CreatePrivateCopy, CollectionCommands.Destroy,
				ApplicationCommands.Save,
			};
			foreach (RoutedUICommand Command in Commands)
			{
				CommandBindings.Add(new CommandBinding(Command, Backend.ExecuteMenuCommand, Backend.CanExecuteMenuCommand));
			}
		}

		void OnSourcesChanged()
		{
			if (!bIsMovingInHistory)
			{
				History.RemoveRange(HistoryIndex + 1, History.Count - HistoryIndex - 1);
				History.Add(MySourcesPanel.GetSelectedPackages());
				HistoryIndex = History.Count - 1;
			}
			Backend.UpdateAssetsInView();
		}

		void MoveInHistory(int InStep)
		{
			if (HistoryIndex + InStep >= 0 && HistoryIndex + InStep < History.Count)
			{
				HistoryIndex += InStep;
				bIsMovingInHistory = true;
				MySourcesPanel.SetSelectedPackages(History[HistoryIndex]);
				bIsMovingInHistory = false;
			}
		}

		public void HistoryGoBack()
		{
			MoveInHistory(-1);
		}

		public void HistoryGoForward()
		{
			MoveInHistory(1);
		}

		public void PlayWarning(string InMessage)
		{
			WarningText.Text = InMessage;
		}

		public void SetTagsCatalog(List<string> InTags)
		{
			FilterPanel.TagFilterTier.SetOptions(InTags);
		}

		public void RequestFilterRefresh(RefreshFlags InFlags)
		{
			AssetView.RequestFilterRefresh();
		}

		public void OnAssetPopulationStarted(bool bIsQuickUpdate)
		{
			AssetUpdateProgress.Value = 0;
			AssetUpdateProgress.Visibility = Visibility.Visible;
		}

		public void OnAssetPopulationComplete(bool bIsQuickUpdate)
		{
			AssetUpdateProgress.Visibility = Visibility.Collapsed;
			UpdateAssetCount();
		}

		public void SetAssetUpdateProgress(double InPercent)
		{
			AssetUpdateProgress.Value = InPercent;
		}

		/// <summary>Shows how many assets pass the filter, of how many there are.</summary>
		public void UpdateAssetCount()
		{
			AssetCountText.Text = AssetView.AssetListView.Items.Count + " / " + MyAssets.Count;
		}
	}
}
