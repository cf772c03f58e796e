// Stand-in for the control library's node-graph (K2) types: the connector types, the new-node
// options the graph control offers, the nodes it draws, and the interface through which the control
// calls the panel that hosts it.
using System.Collections.Generic;
using System.Windows;

namespace Wpf_K2
{
	/// <summary>The types of a node's connectors.</summary>
	public enum K2UIConnectorType
	{
		KUIC_Exec,
		KUIC_Bool,
		KUIC_Int,
		KUIC_Float,
		KUIC_Vector,
		KUIC_String,
		KUIC_Object,
	}

	/// <summary>One entry of the new-node menu: the category it is listed under, the class of the
	/// node it makes and the node's name.</summary>
	public class K2NewNodeOption
	{
		public string mCategoryName;
		public string mClassName;
		public string mNodeName;

		public K2NewNodeOption(string InCategoryName, string InClassName, string InNodeName)
		{
			mCategoryName = InCategoryName;
			mClassName = InClassName;
			mNodeName = InNodeName;
		}
	}

	/// <summary>A node as the graph control draws it.</summary>
	public class K2UINode
	{
		public string Name;
		public double X;
		public double Y;
		public bool bSelected;

		public K2UINode(string InName, double InX, double InY, bool bInSelected)
		{
			Name = InName;
			X = InX;
			Y = InY;
			bSelected = bInSelected;
		}
	}

	/// <summary>What the graph control asks of the panel hosting it.</summary>
	public interface IK2Host
	{
		/// <summary>Nonzero if one source connector of the given type may feed several connections.</summary>
		uint AllowMultipleConnectionsFrom(byte InUType);
		bool NodeHasInputOfType(K2NewNodeOption NodeOption, K2UIConnectorType Type);
		bool NodeHasOutputOfType(K2NewNodeOption NodeOption, K2UIConnectorType Type);
		void CreateNewNode(K2NewNodeOption NodeOption, Point Location);
		void SetInputDefaultValue(string NodeName, string InputName, string NewValue);
		void OnSelectionChanged(List<string> NewSelectedNodes);
	}
}
