// Stand-in for the editor host's user details: the user's name, and the editor's per-user folder
// where per-user files (such as the game asset journal) are kept.
using System;
using System.IO;

internal partial class Module1
{
	internal static string appUserName()
	{
		return Environment.UserName;
	}

	/// <summary>The editor's user folder, made when missing as the editor does at start-up.</summary>
	internal static string appEditorUserDir()
	{
		string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Editor");
		Directory.CreateDirectory(folder);
		return folder;
	}
}
