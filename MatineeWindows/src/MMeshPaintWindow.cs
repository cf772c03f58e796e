using System;
using System.Runtime.InteropServices;

/// <summary>
/// The mesh paint window's native half: the GCHandles of its frame (offset 4) and of its panel
/// (offset 8), then the brush settings that the editor's mesh paint mode paints with.
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 20)]
internal struct FMeshPaintWindow
{
	[FieldOffset(4)] public MarshalSupport.NativeWpfFrameHandle Frame;
	[FieldOffset(8)] public MarshalSupport.MeshPaintWindowHandle Panel;
	[FieldOffset(12)] public float BrushRadius;
	[FieldOffset(16)] public float Strength;
}

/// <summary>
/// The mesh paint panel: edits the brush settings of its native half. The panel slot disposes the
/// panel it lets go of (SetMeshPaintWindow).
/// </summary>
unsafe class MMeshPaintWindow : MWPFPanel, IDisposable
{
	FMeshPaintWindow* NativeWindow;

	public MMeshPaintWindow(FMeshPaintWindow* InNativeWindow)
		: base("MeshPaintWindow.xaml")
	{
		NativeWindow = InNativeWindow;
		// The view was bound (base constructor) before the native half was known: it reads it now.
		RefreshAllProperties();
	}

	/// <summary>The native half let go of the panel: the panel no longer reaches it.</summary>
	public void Dispose()
	{
		NativeWindow = null;
	}

	public float BrushRadius
	{
		get { return NativeWindow->BrushRadius; }
		set { NativeWindow->BrushRadius = value; }
	}

	public float Strength
	{
		get { return NativeWindow->Strength; }
		set { NativeWindow->Strength = value; }
	}
}

internal partial class Module1
{
	/// <summary>
	/// Creates the mesh paint frame and panel for their native half, stores them in its slots at
	/// offsets 4 and 8 (disposing any earlier ones) and shows the panel in the frame. Returns 1.
	/// </summary>
	internal static unsafe System.UInt32 InitializeMeshPaintWindow(FMeshPaintWindow* param_this, HWND__* InParentWindowHandle)
	{
		var Frame = new MWPFFrame(InParentWindowHandle, "Mesh Paint");
		var Panel = new MMeshPaintWindow(param_this);
		AssignWpfFrameHandle(&param_this->Frame, Frame);
		AssignMeshPaintHandle(&param_this->Panel, Panel);
		Frame.SetContentAndShow(Panel);
		return 1u;
	}

	/// <summary>The host made the mesh paint native half: its frame and panel slots get empty handles.</summary>
	internal static unsafe void ConstructMeshPaintWindow(FMeshPaintWindow* param_this)
	{
		CreateEmptyWpfFrameHandle((WpfFrameHandle*)&param_this->Frame);
		AllocMeshPaintHandle((NativeMeshPaintSlot*)&param_this->Panel, null);
	}

	/// <summary>The host destroys the mesh paint native half: panel and frame are disposed and both slots freed.</summary>
	internal static unsafe void DestructMeshPaintWindow(FMeshPaintWindow* param_this)
	{
		AssignMeshPaintHandle(&param_this->Panel, null);
		AssignWpfFrameHandle(&param_this->Frame, null);
		FreeMeshPaintHandle((NativeMeshPaintSlot*)&param_this->Panel);
		FreeWpfFrameHandle((WpfFrameHandle*)&param_this->Frame);
	}
}
