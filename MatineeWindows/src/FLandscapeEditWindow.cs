// The landscape edit window's native half, held by the host's landscape edit mode. Module1's
// landscape functions (InitializeLandscapeEditWindow ... OnLandscapeEditCallback,
// NotifyLandscapeToolChanged) reach the managed window through the GCHandle at offset 4.
using System.Runtime.InteropServices;

[StructLayout(LayoutKind.Explicit, Size = 8)]
internal struct FLandscapeEditWindow
{
	/// <summary>The GCHandle of the MLandscapeEditWindow.</summary>
	[FieldOffset(4)] public MarshalSupport.ManagedLandscapeHandle ManagedWindow;
}
