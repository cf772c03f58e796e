// The asset path checks behind IsValidAssetPath, IsEditableAssetPath and IsReadOnlyAssetPath.
using System.IO;

internal partial class Module1
{
	/// <summary>A path with no characters other than white space names no asset.</summary>
	internal static bool IsEmptyAssetPath(string AssetPathName)
	{
		return AssetPathName.Trim().Length == 0;
	}

	/// <summary>True when the path names an existing file that is marked read-only.</summary>
	internal static bool IsReadOnlyPath(string PathName)
	{
		return File.Exists(PathName) && (File.GetAttributes(PathName) & FileAttributes.ReadOnly) != 0;
	}
}
