// Stand-in for the control library's node-graph (K2) control: draws the nodes it is given, reports
// a clicked node as the new selection and offers its new-node options on a right click.
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace Wpf_K2
{
	public class K2GraphControl : UserControl
	{
		readonly IK2Host Host;
		readonly Canvas GraphCanvas;
		Point MenuLocation;

		/// <summary>The nodes to draw; UpdateGraph redraws them.</summary>
		public List<K2UINode> Nodes = new List<K2UINode>();

		/// <summary>The options listed by the right-click menu.</summary>
		public List<K2NewNodeOption> NewNodeOptions = new List<K2NewNodeOption>();

		public K2GraphControl(IK2Host InHost)
		{
			Host = InHost;
			GraphCanvas = new Canvas();
			GraphCanvas.Background = Brushes.DimGray;
			GraphCanvas.ContextMenu = new ContextMenu();
			GraphCanvas.MouseRightButtonDown += OnRightButtonDown;
			Content = GraphCanvas;
			Focusable = true;
		}

		/// <summary>Draws Nodes afresh.</summary>
		public void UpdateGraph()
		{
			GraphCanvas.Children.Clear();
			foreach (K2UINode Node in Nodes)
			{
				Border NodeBox = new Border();
				NodeBox.Background = Brushes.SlateGray;
				NodeBox.BorderBrush = Node.bSelected ? Brushes.Yellow : Brushes.Black;
				NodeBox.BorderThickness = new Thickness(2);
				NodeBox.Padding = new Thickness(6);
				NodeBox.Child = new TextBlock { Text = Node.Name, Foreground = Brushes.White };
				string NodeName = Node.Name;
				NodeBox.MouseLeftButtonDown += (Sender, Args) => Host.OnSelectionChanged(new List<string> { NodeName });
				Canvas.SetLeft(NodeBox, Node.X);
				Canvas.SetTop(NodeBox, Node.Y);
				GraphCanvas.Children.Add(NodeBox);
			}
		}

		void OnRightButtonDown(object Sender, MouseButtonEventArgs Args)
		{
			MenuLocation = Args.GetPosition(GraphCanvas);
			GraphCanvas.ContextMenu.Items.Clear();
			foreach (K2NewNodeOption Option in NewNodeOptions)
			{
				MenuItem Item = new MenuItem { Header = Option.mCategoryName + ": " + Option.mNodeName };
				K2NewNodeOption ItemOption = Option;
				Item.Click += (ClickSender, ClickArgs) => Host.CreateNewNode(ItemOption, MenuLocation);
				GraphCanvas.ContextMenu.Items.Add(Item);
			}
		}
	}
}
