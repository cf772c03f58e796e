/*
 * Defines graph-editor panels on top of MK2PanelBase. Each panel differs in the node-creation
 * categories it registers and in how CreateNewNode routes a chosen option to a node-creating call.
 * The category strings passed to AddNewNodeOptions must match the strings CreateNewNode compares
 * against mCategoryName; an option whose category or name matches no branch creates nothing. The
 * utility panel starts with no graph and gets one when SetCommandNode is given a command node. The
 * other panels receive their graph when they are constructed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Wpf_K2;

unsafe internal partial class MK2AITreeUtilityPanel : MK2PanelBase
{
    public UAITree* Tree;
    public UAICommandNodeBase* CommandNode;

    /// <summary>
    /// The base receives a null graph, so nothing is shown until SetCommandNode supplies a command
    /// node.
    /// </summary>
    public MK2AITreeUtilityPanel(wxWindow* InHost,UAITree* InTree)
        : base(InHost, null)
    {
        Tree = InTree;
        CommandNode = null;

    }

    public override uint AllowMultipleConnectionsFrom( byte InUType )
    {
        return 1;//connection from the same source pin as many as we want
    }

    /// <summary>
    /// The options are cleared first, so moving between command nodes does not pile up the previous
    /// node's options. The UI node graph is then rebuilt before K2Control redraws it.
    /// </summary>
    public virtual void SetCommandNode(UAICommandNodeBase* InNode)
    {
        CommandNode = InNode;

        // A null node clears the displayed graph and the new-node options.
        K2Control.NewNodeOptions.Clear();
        if(CommandNode != null)
        {
            // This can still be null when the command node has no EdGraph yet; CreateNewNode
            // handles that case.
            NodeGraph = CommandNode->EdGraph;
            AddConstructOptions();
            // Implementable functions are offered from the tree's own Graph, not from the command
            // node's graph.
            AddNewNodeOptions(&Tree->Graph, EK2NodeOffer.ImplementableFunction, "New Implement");
        }
        else
        {
            NodeGraph = null;
        }

        UpdateUINodeGraph();
        K2Control.UpdateGraph();
    }

    public override bool NodeHasInputOfType(K2NewNodeOption NodeOption, K2UIConnectorType Type)
    {
        return false;
    }

    public override bool NodeHasOutputOfType(K2NewNodeOption NodeOption, K2UIConnectorType Type)
    {
        return false;
    }

    /// <summary>
    /// create a new SequenceObject of type specified by NodeOption
    /// </summary>
    /// <param name="NodeOption">Node option that contains class name</param>
    public override void CreateNewNode(K2NewNodeOption NodeOption, System.Windows.Point Location)
    {
        // Expects SetCommandNode to have been called with a non-null node, because CommandNode is
        // dereferenced without a check.
        if(CommandNode->EdGraph == null)
        {
            //Create a new graph for this node - we need to create it because there is no other way
            //to store data inside the node.
            CreateDMC();
        }

        // Construct options are matched by their display name; any construct other than "For Loop"
        // or "If/Else" creates no node.
        if (NodeOption.mCategoryName == "New Construct")
        {

            if (NodeOption.mNodeName == "For Loop")
            {
                CreateNewForLoopNode(Location);
            }
            else if (NodeOption.mNodeName == "If/Else")
            {
                CreateNewIfElseNode(Location);
            }
        }
        else if (NodeOption.mCategoryName == "New Implement")
        {
            // The option's node name is passed on as the function to implement.
            CreateNewImplementFuncNode(NodeOption.mNodeName, Location);
        }
    }


    public override void SetInputDefaultValue(string NodeName, string InputName, string NewValue)
    {

    }

    public override void OnSelectionChanged(List<string> NewSelectedNodes)
    {

    }
};

unsafe internal class MK2AITreeGatherPanel : MK2PanelBase
{
    public UAITree* Tree;

    /// <summary>
    /// InTree is dereferenced before the constructor body runs, so it must be non-null. The panel
    /// shows the tree's EdGraph from the start.
    /// </summary>
    public MK2AITreeGatherPanel(wxWindow* InHost, UAITree* InTree)
        : base(InHost, InTree->EdGraph)
    {
        Tree = InTree;
    }

    public override uint AllowMultipleConnectionsFrom( byte InUType )
    {
        return 1;//connection from the same source pin as many as we want
    }

    public override bool NodeHasInputOfType(K2NewNodeOption NodeOption, K2UIConnectorType Type)
    {
        return false;
    }

    public override bool NodeHasOutputOfType(K2NewNodeOption NodeOption, K2UIConnectorType Type)
    {
        return false;
    }

    public override void SetInputDefaultValue(string NodeName, string InputName, string NewValue)
    {

    }

    public override void OnSelectionChanged(List<string> NewSelectedNodes)
    {

    }
};

unsafe internal partial class MK2AITreePanel : MK2PanelBase
{
    /// <summary>Graph this panel is displaying.</summary>
    public UAITree* Tree;
    public MK2AITreeUtilityPanel UtilityPanel;
    public MK2AITreeGatherPanel GatherPanel;

    /// <summary>
    /// Constructor.
    /// </summary>
    public MK2AITreePanel(wxWindow* InHost, UAITree* InTree)
        : base(InHost, (UK2GraphBase*)InTree)
    {
        // Tree is taken from Module1.CastToAITree, while the base receives InTree cast to
        // UK2GraphBase.
        Tree = global::Module1.CastToAITree(InTree);
        // These three categories are the ones CreateNewNode dispatches on.
        AddNewNodeOptions(NodeGraph, EK2NodeOffer.RootClass, "Root");
        AddNewNodeOptions(NodeGraph, EK2NodeOffer.CommandClass, "Command");
        AddNewNodeOptions(NodeGraph, EK2NodeOffer.ActionClass, "Action");
    }

    /// <summary>
    /// True to allow multiple connections from one input pin (like events).
    /// </summary>
    public override uint AllowMultipleConnectionsFrom( byte InUType )
    {
        return 1;
    }

    public override bool NodeHasInputOfType(K2NewNodeOption NodeOption, K2UIConnectorType Type)
    {
        return false;
    }

    public override bool NodeHasOutputOfType(K2NewNodeOption NodeOption, K2UIConnectorType Type)
    {
        return false;
    }

    public override void CreateNewNode(K2NewNodeOption NodeOption, System.Windows.Point Location)
    {
        // Each branch passes both the option's class name and its display name, plus the drop
        // location.
        if (NodeOption.mCategoryName == "Root")
        {
            CreateNewRootNode(NodeOption.mClassName, NodeOption.mNodeName, Location);
        }
        else if (NodeOption.mCategoryName == "Command")
        {
            CreateNewCommandNode(NodeOption.mClassName, NodeOption.mNodeName, Location);
        }
        else if (NodeOption.mCategoryName == "Action")
        {
            CreateNewActionNode( NodeOption.mClassName, NodeOption.mNodeName, Location );
        }
    }

    public override void SetInputDefaultValue(string NodeName, string InputName, string NewValue)
    {

    }
};

unsafe partial class MK2Panel : MK2PanelBase
{
    public UDMC_Prototype* EditDMC;
    public FK2OwnerInterface* OwnerInterface;

    public MK2Panel(wxWindow* InHost, UDMC_Prototype* InDMC, FK2OwnerInterface* InOwnerInt)
        : base(InHost, (UK2GraphBase*)InDMC)
    {
         EditDMC = InDMC;
        this.OwnerInterface = InOwnerInt;
        // The category strings registered here must match the branches in CreateNewNode.
        AddNewNodeOptions(NodeGraph, EK2NodeOffer.Function, "New Function");
        AddNewNodeOptions(NodeGraph, EK2NodeOffer.PureFunction, "New Pure");
        AddNewNodeOptions(NodeGraph, EK2NodeOffer.Component, "New Component");
        AddConstructOptions();
        AddNewNodeOptions(NodeGraph, EK2NodeOffer.ImplementableFunction, "New Implement");
        AddNewNodeOptions(NodeGraph, EK2NodeOffer.Variable, "New Variable");
    }

    public override uint AllowMultipleConnectionsFrom(byte InUType)
    {
        // Object connectors get 0 and every other type gets 1. For example,
        // (byte)K2UIConnectorType.KUIC_Object returns 0, so an object pin allows only one
        // connection.
        return (uint)(InUType != (byte)K2UIConnectorType.KUIC_Object ? 1 : 0);
    }

    public override void CreateNewNode(K2NewNodeOption NodeOption, System.Windows.Point Location)
    {
        // Pure and impure function options are created the same way; the two differ only in the
        // category they are listed under.
        if (NodeOption.mCategoryName == "New Pure" ||
            NodeOption.mCategoryName == "New Function")
        {
            CreateNewCallFuncNode(NodeOption.mClassName, NodeOption.mNodeName, Location);
        }
        else if (NodeOption.mCategoryName == "New Component")
        {
            // Component and variable nodes are created from the node name alone, without a class
            // name.
            CreateNewComponentNode(NodeOption.mNodeName, Location);
        }
        else if (NodeOption.mCategoryName == "New Construct")
        {

            if (NodeOption.mNodeName == "For Loop")
            {
                CreateNewForLoopNode(Location);
            }
            else if (NodeOption.mNodeName == "If/Else")
            {
                CreateNewIfElseNode(Location);
            }
        }
        else if (NodeOption.mCategoryName == "New Implement")
        {
            CreateNewImplementFuncNode(NodeOption.mNodeName, Location);
        }
        else if (NodeOption.mCategoryName == "New Variable")
        {
            CreateNewVarNode(NodeOption.mNodeName, Location);
        }
    }
}
