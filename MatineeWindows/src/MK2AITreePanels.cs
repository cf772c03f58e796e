using System;
using System.Collections.Generic;

unsafe internal partial class MK2AITreeUtilityPanel
{
    /// <summary>
    /// Makes a new graph, shows it and stores it in the command node.
    /// </summary>
    protected void CreateDMC()
    {
        NodeGraph = (UK2GraphBase*)global::Module1.ConstructDMC();
        CommandNode->EdGraph = NodeGraph;
    }
}

unsafe internal partial class MK2AITreePanel
{
    /// <summary>
    /// Besides marking the selection, shows the graph of a single selected command node in the
    /// utility panel; any other selection clears it.
    /// </summary>
    public override void OnSelectionChanged(List<string> NewSelectedNodes)
    {
        base.OnSelectionChanged(NewSelectedNodes);
        UAICommandNodeBase* SelectedCommand = null;
        if (NewSelectedNodes.Count == 1)
        {
            UK2NodeBase* Node = FindNode(NewSelectedNodes[0]);
            if (Node != null)
            {
                SelectedCommand = global::Module1.CastToAICommandNode(Node);
            }
        }
        UtilityPanel.SetCommandNode(SelectedCommand);
    }
}

internal partial class Module1
{
    /// <summary>
    /// Creates the three panels of the AI tree editor in their host panels, joins the tree panel to
    /// the other two and stores each in its host panel's handle slot (allocated by the host panel's
    /// Construct* below, at the offsets the focus handlers read).
    /// </summary>
    internal static unsafe void InitializeAITreePanels(WxK2AITree_HostPanel* InHostPanel, WxK2AITree_UtilityPanel* InUtilityHost, WxK2AITree_GatherPanel* InGatherHost, UAITree* InTree)
    {
        var TreePanel = new MK2AITreePanel((wxWindow*)InHostPanel, InTree);
        TreePanel.UtilityPanel = new MK2AITreeUtilityPanel((wxWindow*)InUtilityHost, InTree);
        TreePanel.GatherPanel = new MK2AITreeGatherPanel((wxWindow*)InGatherHost, InTree);
        SetK2AITreePanel((K2AITreeHandle*)((byte*)InHostPanel + 336), TreePanel);
        SetUtilityPanelTarget((K2AITreeUtilityHandle*)((byte*)InUtilityHost + 340), TreePanel.UtilityPanel);
        SetGatherPanelTarget((NativeGatherPanelHandle*)((byte*)InGatherHost + 340), TreePanel.GatherPanel);
    }

    /// <summary>The host made the AI tree's host panel: its slot at 336 gets an empty handle.</summary>
    internal static unsafe void ConstructAITreeHostPanel(WxK2AITree_HostPanel* param_this)
    {
        CreateEmptyK2AITreeHandle((K2AITreeHandle*)((byte*)param_this + 336));
    }

    internal static unsafe void DestructAITreeHostPanel(WxK2AITree_HostPanel* param_this)
    {
        FreeK2AITreeHandle((K2AITreeHandle*)((byte*)param_this + 336));
    }

    /// <summary>The host made the AI tree's utility panel: its slot at 340 gets an empty handle.</summary>
    internal static unsafe void ConstructAITreeUtilityPanel(WxK2AITree_UtilityPanel* param_this)
    {
        CreateEmptyK2AITreeUtilityHandle((K2AITreeUtilityHandle*)((byte*)param_this + 340));
    }

    internal static unsafe void DestructAITreeUtilityPanel(WxK2AITree_UtilityPanel* param_this)
    {
        FreeK2AITreeUtilityHandle((K2AITreeUtilityHandle*)((byte*)param_this + 340));
    }

    /// <summary>The host made the AI tree's gather panel: its slot at 340 gets an empty handle.</summary>
    internal static unsafe void ConstructAITreeGatherPanel(WxK2AITree_GatherPanel* param_this)
    {
        AllocGatherPanelHandle((NativeGatherPanelHandle*)((byte*)param_this + 340));
    }

    internal static unsafe void DestructAITreeGatherPanel(WxK2AITree_GatherPanel* param_this)
    {
        FreeGatherPanelHandle((NativeGatherPanelHandle*)((byte*)param_this + 340));
    }
}
