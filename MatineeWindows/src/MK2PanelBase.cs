using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Interop;
using Wpf_K2;

/// <summary>
/// A node-graph panel: shows a native graph in a K2GraphControl, hosted in a child window of the wx
/// panel, and makes in that graph the nodes the control asks for.
/// </summary>
unsafe internal abstract class MK2PanelBase : IK2Host
{
    /// <summary>The graph shown; null shows no nodes.</summary>
    public UK2GraphBase* NodeGraph;
    public K2GraphControl K2Control;
    private HwndSource InteropWindow;

    public MK2PanelBase(wxWindow* InHost, UK2GraphBase* InGraph)
    {
        NodeGraph = InGraph;
        K2Control = new K2GraphControl(this);
        // A visible child window filling the wx panel.
        InteropWindow = global::Module1.CreateHwndSource(InHost->m_hWnd, K2Control, "K2Panel", 0, 0, InHost->Width, InHost->Height,
            (int)(WS.WS_CHILD) | (int)(WS.WS_VISIBLE), 0, 0, false, false);
        UpdateUINodeGraph();
        K2Control.UpdateGraph();
    }

    /// <summary>
    /// Sets keyboard focus to the graph control
    /// </summary>
    public void SetFocus()
    {
        K2Control.Focus();
    }

    /// <summary>
    /// Rebuilds the control's nodes from NodeGraph; K2Control.UpdateGraph then draws them.
    /// </summary>
    public void UpdateUINodeGraph()
    {
        K2Control.Nodes.Clear();
        if (NodeGraph != null)
        {
            for (int NodeIndex = 0; NodeIndex < NodeGraph->NumNodes; NodeIndex++)
            {
                UK2NodeBase* Node = NodeGraph->Nodes[NodeIndex];
                K2Control.Nodes.Add(new K2UINode(global::Module1.ConvertFStringToString(&Node->NodeName), Node->X, Node->Y, Node->bSelected != 0));
            }
        }
    }

    /// <summary>The node of NodeGraph with that name, or null.</summary>
    protected UK2NodeBase* FindNode(string NodeName)
    {
        if (NodeGraph != null)
        {
            for (int NodeIndex = 0; NodeIndex < NodeGraph->NumNodes; NodeIndex++)
            {
                if (global::Module1.ConvertFStringToString(&NodeGraph->Nodes[NodeIndex]->NodeName) == NodeName)
                {
                    return NodeGraph->Nodes[NodeIndex];
                }
            }
        }
        return null;
    }

    public abstract uint AllowMultipleConnectionsFrom(byte InUType);

    /// <summary>
    /// True: every node option is offered whatever the connector type.
    /// </summary>
    public virtual bool NodeHasInputOfType(K2NewNodeOption NodeOption, K2UIConnectorType Type)
    {
        return true;
    }

    public virtual bool NodeHasOutputOfType(K2NewNodeOption NodeOption, K2UIConnectorType Type)
    {
        return true;
    }

    /// <summary>
    /// Makes a node of the option's class.
    /// </summary>
    public virtual void CreateNewNode(K2NewNodeOption NodeOption, Point Location)
    {
        CreateNodeInGraph(NodeOption.mClassName, NodeOption.mNodeName, Location);
    }

    public virtual void SetInputDefaultValue(string NodeName, string InputName, string NewValue)
    {
        UK2NodeBase* Node = FindNode(NodeName);
        if (Node != null)
        {
            fixed (char* InputChars = InputName, ValueChars = NewValue)
            {
                global::Module1.SetK2NodeInputDefault(Node, InputChars, ValueChars);
            }
        }
    }

    /// <summary>
    /// Marks the named nodes of the graph selected and the others not, and redraws.
    /// </summary>
    public virtual void OnSelectionChanged(List<string> NewSelectedNodes)
    {
        if (NodeGraph != null)
        {
            for (int NodeIndex = 0; NodeIndex < NodeGraph->NumNodes; NodeIndex++)
            {
                UK2NodeBase* Node = NodeGraph->Nodes[NodeIndex];
                Node->bSelected = NewSelectedNodes.Contains(global::Module1.ConvertFStringToString(&Node->NodeName)) ? 1 : 0;
            }
        }
        UpdateUINodeGraph();
        K2Control.UpdateGraph();
    }

    /// <summary>
    /// Offers, under the category, a new node of each thing of that kind the graph can make nodes of.
    /// </summary>
    protected void AddNewNodeOptions(UK2GraphBase* Graph, EK2NodeOffer Kind, string Category)
    {
        for (int OfferIndex = 0; OfferIndex < Graph->NumOffers; OfferIndex++)
        {
            FK2NodeOffer* Offer = Graph->Offers + OfferIndex;
            if (Offer->Kind == Kind)
            {
                K2Control.NewNodeOptions.Add(new K2NewNodeOption(Category, global::Module1.ConvertFStringToString(&Offer->ClassName), global::Module1.ConvertFStringToString(&Offer->Name)));
            }
        }
    }

    /// <summary>
    /// Offers the constructs that CreateNewForLoopNode and CreateNewIfElseNode make.
    /// </summary>
    protected void AddConstructOptions()
    {
        K2Control.NewNodeOptions.Add(new K2NewNodeOption("New Construct", "K2Node_ForLoop", "For Loop"));
        K2Control.NewNodeOptions.Add(new K2NewNodeOption("New Construct", "K2Node_IfElse", "If/Else"));
    }

    protected void CreateNewForLoopNode(Point Location)
    {
        CreateNodeInGraph("K2Node_ForLoop", "For Loop", Location);
    }

    protected void CreateNewIfElseNode(Point Location)
    {
        CreateNodeInGraph("K2Node_IfElse", "If/Else", Location);
    }

    protected void CreateNewImplementFuncNode(string InFuncName, Point Location)
    {
        CreateNodeInGraph("K2Node_Event", InFuncName, Location);
    }

    protected void CreateNewCallFuncNode(string InClassName, string InFuncName, Point Location)
    {
        CreateNodeInGraph(InClassName, InFuncName, Location);
    }

    protected void CreateNewComponentNode(string InComponentName, Point Location)
    {
        CreateNodeInGraph("K2Node_Component", InComponentName, Location);
    }

    protected void CreateNewVarNode(string InVarName, Point Location)
    {
        CreateNodeInGraph("K2Node_Var", InVarName, Location);
    }

    protected void CreateNewRootNode(string InClassName, string InNodeName, Point Location)
    {
        CreateNodeInGraph(InClassName, InNodeName, Location);
    }

    protected void CreateNewActionNode(string InClassName, string InNodeName, Point Location)
    {
        CreateNodeInGraph(InClassName, InNodeName, Location);
    }

    /// <summary>
    /// Command nodes get a graph of their own later (see MK2AITreeUtilityPanel.CreateDMC).
    /// </summary>
    protected void CreateNewCommandNode(string InClassName, string InNodeName, Point Location)
    {
        fixed (char* ClassChars = InClassName, NameChars = InNodeName)
        {
            global::Module1.CreateAICommandNode(NodeGraph, ClassChars, NameChars, (int)Location.X, (int)Location.Y);
        }
        UpdateUINodeGraph();
        K2Control.UpdateGraph();
    }

    private void CreateNodeInGraph(string InClassName, string InNodeName, Point Location)
    {
        fixed (char* ClassChars = InClassName, NameChars = InNodeName)
        {
            global::Module1.CreateK2Node(NodeGraph, ClassChars, NameChars, (int)Location.X, (int)Location.Y);
        }
        UpdateUINodeGraph();
        K2Control.UpdateGraph();
    }
}

internal partial class Module1
{
    /// <summary>
    /// Creates the MK2Panel showing InDMC in the host panel and stores it in the panel's handle
    /// slot at offset 336 (allocated by ConstructK2HostPanel, as the focus handler reads it).
    /// </summary>
    internal static unsafe void InitializeK2Panel(WxK2HostPanel* param_this, UDMC_Prototype* InDMC, FK2OwnerInterface* InOwnerInt)
    {
        var NewPanel = new MK2Panel((wxWindow*)param_this, InDMC, InOwnerInt);
        SetPanelTarget((NativePanelHandle*)((byte*)param_this + 336), NewPanel);
    }

    /// <summary>The host made the K2 host panel: its slot at 336 gets an empty handle.</summary>
    internal static unsafe void ConstructK2HostPanel(WxK2HostPanel* param_this)
    {
        AllocPanelHandle((NativePanelHandle*)((byte*)param_this + 336));
    }

    /// <summary>The host destroys the K2 host panel: its slot is freed and the panel let go.</summary>
    internal static unsafe void DestructK2HostPanel(WxK2HostPanel* param_this)
    {
        FreePanelHandle((NativePanelHandle*)((byte*)param_this + 336));
    }
}
