// Stand-in for the editor's native host: what the tool windows ask of it, an object's class (the
// consolidate window) and the notice that an object was edited (the color picker).
internal partial class Module1
{
	/// <summary>An object's class: the pointer at offset 48, between its flags (32) and its name (68).</summary>
	internal static unsafe UClass* GetObjectClass(UObject* Object)
	{
		return *(UClass**)((byte*)Object + 48);
	}

	/// <summary>The objects the host was told were edited, oldest first.</summary>
	internal static readonly System.Collections.Generic.List<System.IntPtr> EditedObjects = new System.Collections.Generic.List<System.IntPtr>();

	/// <summary>Tells the host an object was edited; the host stand-in keeps the notice.</summary>
	internal static unsafe void PostEditChange(UObject* Object)
	{
		EditedObjects.Add((System.IntPtr)Object);
	}
}
