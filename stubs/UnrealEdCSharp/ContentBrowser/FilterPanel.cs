// Stand-in for the control library's filter panel: the search box and the tiers of options
// (object types, tags) that filter the content browser's asset view.
using System;
using System.Collections.Generic;
using System.Windows.Controls;

namespace ContentBrowser
{
	/// <summary>A list of options of which any may be selected.</summary>
	public class FilterTier : ListBox
	{
		public FilterTier()
		{
			SelectionMode = SelectionMode.Multiple;
		}

		public void SetOptions(List<string> InOptions)
		{
			ItemsSource = InOptions;
		}

		public List<string> GetSelectedOptions()
		{
			List<string> Options = new List<string>();
			foreach (string Option in SelectedItems)
			{
				Options.Add(Option);
			}
			return Options;
		}

		public void SetSelectedOptions(List<string> InOptions)
		{
			SelectedItems.Clear();
			foreach (string Option in InOptions)
			{
				SelectedItems.Add(Option);
			}
		}
	}

	public class FilterPanel : UserControl
	{
		public readonly TextBox SearchBox = new TextBox();
		public readonly FilterTier ObjectTypeFilterTier = new FilterTier();
		public readonly FilterTier TagFilterTier = new FilterTier();

		/// <summary>Raised when the search text or a selected option changes.</summary>
		public event EventHandler FilterChanged;

		public FilterPanel()
		{
			StackPanel Panel = new StackPanel();
			Panel.Children.Add(SearchBox);
			Panel.Children.Add(ObjectTypeFilterTier);
			Panel.Children.Add(TagFilterTier);
			Content = Panel;
			SearchBox.TextChanged += (Sender, Args) => FilterChanged?.Invoke(this, EventArgs.Empty);
			ObjectTypeFilterTier.SelectionChanged += (Sender, Args) => FilterChanged?.Invoke(this, EventArgs.Empty);
			TagFilterTier.SelectionChanged += (Sender, Args) => FilterChanged?.Invoke(this, EventArgs.Empty);
		}

		/// <summary>True if the asset's path holds the search text and the asset is of a selected type (any, when none is).</summary>
		public bool Passes(AssetItem InItem, IContentBrowserBackendInterface InBackend)
		{
			List<string> Types = ObjectTypeFilterTier.GetSelectedOptions();
			return InItem.FullyQualifiedPath.IndexOf(SearchBox.Text, StringComparison.OrdinalIgnoreCase) >= 0 &&
				(Types.Count == 0 || InBackend.IsAssetAnyOfBrowsableTypes(InItem, Types));
		}

		public void ClearFilter()
		{
			SearchBox.Text = "";
			ObjectTypeFilterTier.SelectedItems.Clear();
			TagFilterTier.SelectedItems.Clear();
		}

		public void GoToSearchBox()
		{
			SearchBox.Focus();
		}
	}
}
