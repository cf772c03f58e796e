// Stand-in for the editor's native host: the wx windows that host the node-graph (K2) panels and
// their focus events, the K2 graphs and nodes (UK2GraphBase, UDMC_Prototype, UAITree and its command
// nodes), what each graph can make nodes of, and the host functions that make and cast them. Just
// the layout and behaviour the module's code reads. Memory comes from Marshal.AllocHGlobal.
using System;
using System.Runtime.InteropServices;

/// <summary>A wx window: its native window and client size.</summary>
[StructLayout(LayoutKind.Explicit, Size = 16)]
public unsafe struct wxWindow
{
	[FieldOffset(0)] public HWND__* m_hWnd;
	[FieldOffset(8)] public int Width;
	[FieldOffset(12)] public int Height;
}

/// <summary>The focus event the host panels pass to their focus handlers.</summary>
public struct wxFocusEvent
{
	public int Unused;
}

/// <summary>The wx panel hosting an MK2Panel; the handle of the panel sits at offset 336.</summary>
[StructLayout(LayoutKind.Explicit, Size = 340)]
public struct WxK2HostPanel
{
	[FieldOffset(0)] public wxWindow Window;
}

/// <summary>The wx panel hosting an MK2AITreePanel; the handle of the panel sits at offset 336.</summary>
[StructLayout(LayoutKind.Explicit, Size = 340)]
public struct WxK2AITree_HostPanel
{
	[FieldOffset(0)] public wxWindow Window;
}

/// <summary>The wx panel hosting an MK2AITreeUtilityPanel; the handle of the panel sits at offset 340.</summary>
[StructLayout(LayoutKind.Explicit, Size = 344)]
public struct WxK2AITree_UtilityPanel
{
	[FieldOffset(0)] public wxWindow Window;
}

/// <summary>The wx panel hosting an MK2AITreeGatherPanel; the handle of the panel sits at offset 340.</summary>
[StructLayout(LayoutKind.Explicit, Size = 344)]
public struct WxK2AITree_GatherPanel
{
	[FieldOffset(0)] public wxWindow Window;
}

/// <summary>The kinds of thing a graph can make nodes of: AI tree node classes, functions to call
/// (pure or not) or to implement, components and variables.</summary>
public enum EK2NodeOffer
{
	RootClass,
	CommandClass,
	ActionClass,
	Function,
	PureFunction,
	ImplementableFunction,
	Component,
	Variable,
}

/// <summary>One thing a graph can make a node of: its kind, its class (the node's class, or the class
/// that owns the function, component or variable) and its name.</summary>
[StructLayout(LayoutKind.Explicit, Size = 40)]
public struct FK2NodeOffer
{
	[FieldOffset(0)] public EK2NodeOffer Kind;
	[FieldOffset(8)] public FString ClassName;
	[FieldOffset(24)] public FString Name;
}

/// <summary>A node graph: its nodes (element data, count, capacity) and what it can make nodes of
/// (filled by the host).</summary>
[StructLayout(LayoutKind.Explicit, Size = 32)]
public unsafe struct UK2GraphBase
{
	[FieldOffset(0)] public UK2NodeBase** Nodes;
	[FieldOffset(8)] public int NumNodes;
	[FieldOffset(12)] public int MaxNodes;
	[FieldOffset(16)] public FK2NodeOffer* Offers;
	[FieldOffset(24)] public int NumOffers;
}

/// <summary>A node of a graph: its class, name, position, selection, whether it is an AI command
/// node, and the default values of its inputs as "Input=Value" strings.</summary>
[StructLayout(LayoutKind.Explicit, Size = 64)]
public struct UK2NodeBase
{
	[FieldOffset(0)] public FString ClassName;
	[FieldOffset(16)] public FString NodeName;
	[FieldOffset(28)] public int X;
	[FieldOffset(32)] public int Y;
	[FieldOffset(36)] public int bSelected;
	[FieldOffset(40)] public int bIsAICommand;
	[FieldOffset(48)] public FStringArray InputDefaults;
}

/// <summary>A graph of nodes made in the K2 editor (a UK2GraphBase).</summary>
[StructLayout(LayoutKind.Explicit, Size = 32)]
public struct UDMC_Prototype
{
	[FieldOffset(0)] public UK2GraphBase Graph;
}

/// <summary>An AI tree: the graph of its root, command and action nodes (a UK2GraphBase), and the
/// graph its gather panel edits.</summary>
[StructLayout(LayoutKind.Explicit, Size = 40)]
public unsafe struct UAITree
{
	[FieldOffset(0)] public UK2GraphBase Graph;
	[FieldOffset(32)] public UK2GraphBase* EdGraph;
}

/// <summary>A command node of an AI tree (a UK2NodeBase) with the graph that holds its data.</summary>
[StructLayout(LayoutKind.Explicit, Size = 72)]
public unsafe struct UAICommandNodeBase
{
	[FieldOffset(0)] public UK2NodeBase Node;
	[FieldOffset(64)] public UK2GraphBase* EdGraph;
}

/// <summary>The owner of an MK2Panel (the tool that edits the graph).</summary>
public struct FK2OwnerInterface
{
	public int Unused;
}

internal partial class Module1
{
	static unsafe void* AllocZeroed(int Size)
	{
		byte* Memory = (byte*)Marshal.AllocHGlobal(Size);
		for (int Index = 0; Index < Size; Index++)
		{
			Memory[Index] = 0;
		}
		return Memory;
	}

	/// <summary>The object as an AI tree (every object passed here is one).</summary>
	internal static unsafe UAITree* CastToAITree(UAITree* InObject)
	{
		return InObject;
	}

	/// <summary>The node as an AI command node, or null if it is none.</summary>
	internal static unsafe UAICommandNodeBase* CastToAICommandNode(UK2NodeBase* InNode)
	{
		return (InNode->bIsAICommand != 0) ? (UAICommandNodeBase*)InNode : null;
	}

	/// <summary>Makes a new, empty graph.</summary>
	internal static unsafe UDMC_Prototype* ConstructDMC()
	{
		return (UDMC_Prototype*)AllocZeroed(sizeof(UDMC_Prototype));
	}

	/// <summary>Makes a node of the class, adds it to the graph and returns it.</summary>
	internal static unsafe UK2NodeBase* CreateK2Node(UK2GraphBase* Graph, char* ClassName, char* NodeName, int X, int Y)
	{
		return AddK2Node(Graph, (UK2NodeBase*)AllocZeroed(sizeof(UK2NodeBase)), ClassName, NodeName, X, Y);
	}

	/// <summary>Makes an AI command node of the class (with no graph yet), adds it to the graph and returns it.</summary>
	internal static unsafe UAICommandNodeBase* CreateAICommandNode(UK2GraphBase* Graph, char* ClassName, char* NodeName, int X, int Y)
	{
		UAICommandNodeBase* NewNode = (UAICommandNodeBase*)AllocZeroed(sizeof(UAICommandNodeBase));
		NewNode->Node.bIsAICommand = 1;
		AddK2Node(Graph, &NewNode->Node, ClassName, NodeName, X, Y);
		return NewNode;
	}

	static unsafe UK2NodeBase* AddK2Node(UK2GraphBase* Graph, UK2NodeBase* NewNode, char* ClassName, char* NodeName, int X, int Y)
	{
		SetFString(&NewNode->ClassName, new string(ClassName));
		// Names are made unique in the graph by the node's index.
		SetFString(&NewNode->NodeName, new string(NodeName) + "_" + Graph->NumNodes);
		NewNode->X = X;
		NewNode->Y = Y;
		if (Graph->NumNodes == Graph->MaxNodes)
		{
			Graph->MaxNodes = Graph->MaxNodes * 2 + 4;
			UK2NodeBase** NewNodes = (UK2NodeBase**)Marshal.AllocHGlobal(Graph->MaxNodes * sizeof(UK2NodeBase*));
			for (int Index = 0; Index < Graph->NumNodes; Index++)
			{
				NewNodes[Index] = Graph->Nodes[Index];
			}
			if (Graph->Nodes != null)
			{
				Marshal.FreeHGlobal((IntPtr)Graph->Nodes);
			}
			Graph->Nodes = NewNodes;
		}
		Graph->Nodes[Graph->NumNodes++] = NewNode;
		return NewNode;
	}

	/// <summary>Sets the default value of one input of the node.</summary>
	internal static unsafe void SetK2NodeInputDefault(UK2NodeBase* InNode, char* InputName, char* NewValue)
	{
		string Prefix = new string(InputName) + "=";
		for (int Index = 0; Index < InNode->InputDefaults.Num; Index++)
		{
			FString* Entry = GetFStringArrayElement(&InNode->InputDefaults, Index);
			if (new string(GetFStringData(Entry)).StartsWith(Prefix, StringComparison.Ordinal))
			{
				SetFString(Entry, Prefix + new string(NewValue));
				return;
			}
		}
		AddFStringArrayItem(&InNode->InputDefaults, Prefix + new string(NewValue));
	}
}
