// Stand-in for the editor's native host: what the consolidate window asks of it, an object's class.
internal partial class Module1
{
	/// <summary>An object's class: the pointer at offset 48, between its flags (32) and its name (68).</summary>
	internal static unsafe UClass* GetObjectClass(UObject* Object)
	{
		return *(UClass**)((byte*)Object + 48);
	}
}
