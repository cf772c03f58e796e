// Stand-in for the control library's sources panel: the tree of packages (ObjectContainerNode,
// Package), the lists of collections (SourcesPanelModel) and the panel that shows them and keeps
// what is selected (SourcesPanel).
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;

namespace ContentBrowser
{
	/// <summary>A node of the packages tree: a package or a group inside one.</summary>
	public class ObjectContainerNode
	{
		public enum TreeNodeIconType
		{
			TNPT_Package,
			TNPT_SCC_NotInDepot,
			TNPT_SCC_CheckedOut,
			TNPT_SCC_CheckedIn,
			TNPT_SCC_CheckedOutByOtherUser,
			TNPT_SCC_NotCurrent,
			TNPT_SCC_New,
		}

		public ObjectContainerNode(string InName, ObjectContainerNode InParent)
		{
			Name = InName;
			Parent = InParent;
		}

		public string Name { get; private set; }
		public ObjectContainerNode Parent { get; private set; }
		public readonly ObservableCollection<ObjectContainerNode> Children = new ObservableCollection<ObjectContainerNode>();
		public TreeNodeIconType NodeIcon { get; set; }
		public bool IsLoaded { get; set; }
		public bool IsModified { get; set; }

		/// <summary>The dotted path from the outermost package, e.g. "Pkg.Group".</summary>
		public string PathName
		{
			get { return Parent == null ? Name : Parent.PathName + "." + Name; }
		}

		public override string ToString()
		{
			return Name;
		}
	}

	/// <summary>An outermost package.</summary>
	public class Package : ObjectContainerNode
	{
		public Package(string InName, ObjectContainerNode InParent) : base(InName, InParent)
		{
		}
	}

	/// <summary>What the sources panel lists: the packages tree and the collection names (the private list holds the local ones too).</summary>
	public class SourcesPanelModel
	{
		public readonly ObservableCollection<ObjectContainerNode> RootNodes = new ObservableCollection<ObjectContainerNode>();
		public readonly ObservableCollection<string> SharedCollectionNames = new ObservableCollection<string>();
		public readonly ObservableCollection<string> PrivateCollectionNames = new ObservableCollection<string>();
		public readonly ObservableCollection<string> LocalCollectionNames = new ObservableCollection<string>();

		/// <summary>Rebuilds the tree from dotted package names: as given in a flat list, else each group under its package.</summary>
		public void SetPackageNames(IEnumerable<string> InPackageNames, bool bInFlatList)
		{
			RootNodes.Clear();
			foreach (string PackageName in InPackageNames)
			{
				if (bInFlatList)
				{
					RootNodes.Add(new Package(PackageName, null));
					continue;
				}
				ObservableCollection<ObjectContainerNode> Level = RootNodes;
				ObjectContainerNode Parent = null;
				foreach (string Part in PackageName.Split('.'))
				{
					ObjectContainerNode Node = null;
					foreach (ObjectContainerNode Existing in Level)
					{
						if (Existing.Name == Part)
						{
							Node = Existing;
						}
					}
					if (Node == null)
					{
						Node = (Parent == null) ? new Package(Part, null) : new ObjectContainerNode(Part, Parent);
						Level.Add(Node);
					}
					Parent = Node;
					Level = Node.Children;
				}
			}
		}

		/// <summary>Adds every node of the tree that is a T to OutNodes.</summary>
		public void GetChildNodes<T>(List<T> OutNodes) where T : ObjectContainerNode
		{
			AddNodes(RootNodes, OutNodes);
		}

		static void AddNodes<T>(IEnumerable<ObjectContainerNode> InNodes, List<T> OutNodes) where T : ObjectContainerNode
		{
			foreach (ObjectContainerNode Node in InNodes)
			{
				if (Node is T)
				{
					OutNodes.Add((T)Node);
				}
				AddNodes(Node.Children, OutNodes);
			}
		}

		/// <summary>The node with the given dotted path, or null.</summary>
		public ObjectContainerNode FindNode(string InPathName)
		{
			List<ObjectContainerNode> Nodes = new List<ObjectContainerNode>();
			GetChildNodes(Nodes);
			return Nodes.Find(Node => string.Equals(Node.PathName, InPathName, StringComparison.OrdinalIgnoreCase));
		}

		public void SetCollectionNames(List<string> InShared, List<string> InPrivate, List<string> InLocal)
		{
			SetNames(SharedCollectionNames, InShared);
			SetNames(PrivateCollectionNames, InPrivate);
			SetNames(LocalCollectionNames, InLocal);
		}

		static void SetNames(ObservableCollection<string> Target, List<string> Names)
		{
			Target.Clear();
			foreach (string Name in Names)
			{
				Target.Add(Name);
			}
		}
	}

	/// <summary>Shows the packages tree and the collections, and keeps which of them are selected.</summary>
	public class SourcesPanel : UserControl
	{
		public readonly TreeView PackageTree = new TreeView();
		/// <summary>The name the user gives for a rename or a copy of the selected collection.</summary>
		public readonly TextBox NewCollectionNameBox = new TextBox();
		readonly SourcesPanelModel Model;
		readonly Dictionary<EBrowserCollectionType, ListBox> CollectionLists = new Dictionary<EBrowserCollectionType, ListBox>();
		List<ObjectContainerNode> SelectedPackages = new List<ObjectContainerNode>();

		/// <summary>Raised when the selected packages or collections change.</summary>
		public event EventHandler SourcesChanged;

		public bool UsingFlatList { get; set; }

		public SourcesPanel(SourcesPanelModel InModel)
		{
			Model = InModel;
			StackPanel Panel = new StackPanel();
			PackageTree.ItemsSource = InModel.RootNodes;
			PackageTree.SelectedItemChanged += (Sender, Args) => SetSelectedPackages(new List<ObjectContainerNode> { (ObjectContainerNode)PackageTree.SelectedItem });
			Panel.Children.Add(PackageTree);
			Panel.Children.Add(NewCollectionNameBox);
			AddCollectionList(Panel, EBrowserCollectionType.CT_SharedCollection, InModel.SharedCollectionNames);
			AddCollectionList(Panel, EBrowserCollectionType.CT_PrivateCollection, InModel.PrivateCollectionNames);
			// Local collections are shown in the private list; the model's local names say which they are
			CollectionLists[EBrowserCollectionType.CT_LocalCollection] = CollectionLists[EBrowserCollectionType.CT_PrivateCollection];
			Content = Panel;
		}

		void AddCollectionList(StackPanel Panel, EBrowserCollectionType InType, ObservableCollection<string> InNames)
		{
			ListBox List = new ListBox { ItemsSource = InNames, SelectionMode = SelectionMode.Extended };
			List.SelectionChanged += (Sender, Args) => SourcesChanged?.Invoke(this, EventArgs.Empty);
			// The collection commands; the new name box's text is their parameter
			List.ContextMenu = new ContextMenu();
			foreach (RoutedUICommand Command in new[] { CollectionCommands.Rename, CollectionCommands.CreateSharedCopy, CollectionCommands.CreatePrivateCopy, CollectionCommands.Destroy })
			{
				MenuItem Item = new MenuItem { Command = Command };
				Item.SetBinding(MenuItem.CommandParameterProperty, new Binding("Text") { Source = NewCollectionNameBox });
				List.ContextMenu.Items.Add(Item);
			}
			CollectionLists[InType] = List;
			Panel.Children.Add(List);
		}

		public List<string> GetSelectedCollectionNames(EBrowserCollectionType InType)
		{
			List<string> Names = new List<string>();
			foreach (string Name in CollectionLists[InType].SelectedItems)
			{
				if (InType == EBrowserCollectionType.CT_SharedCollection || Model.LocalCollectionNames.Contains(Name) == (InType == EBrowserCollectionType.CT_LocalCollection))
				{
					Names.Add(Name);
				}
			}
			return Names;
		}

		public void SelectCollection(string InCollectionName, EBrowserCollectionType InType)
		{
			CollectionLists[InType].SelectedItem = InCollectionName;
		}

		public List<ObjectContainerNode> GetSelectedPackages()
		{
			return new List<ObjectContainerNode>(SelectedPackages);
		}

		public void SetSelectedPackages(List<ObjectContainerNode> InPackages)
		{
			SelectedPackages = InPackages.FindAll(Node => Node != null);
			SourcesChanged?.Invoke(this, EventArgs.Empty);
		}

		/// <summary>Shows the tree again under the current package filter.</summary>
		public void RefreshPackageFilter()
		{
			PackageTree.Items.Refresh();
		}
	}
}
