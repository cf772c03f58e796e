// The example host: does the native host's part (allocates the native objects through stubs/Engine)
// and runs one feature's Module1 entry point per run, with the arguments given, printing what came back.
using System;
using System.Linq;

internal static partial class Program
{
	private static int Main(string[] args)
	{
		string command = (args.Length > 0) ? args[0] : "help";
		string[] rest = args.Skip(1).ToArray();
		switch (command)
		{
			// One case per feature; each feature's commands live in their own file beside this one.
			case "perforce": return RunPerforce(rest);
			case "survey": return RunSurvey(rest);
			case "HasTag": return HasTagCommand(rest);
			case "RemoveTag": return RemoveTagCommand(rest);
			case "AddTagToAssets": return AddTagToAssetsCommand(rest);
			case "RemoveTagFromAssets": return RemoveTagFromAssetsCommand(rest);
			case "FindAssetsWithTags": return FindAssetsWithTagsCommand(rest);
			case "MoveTag": return MoveTagCommand(rest);
			case "HasCollection": return HasCollectionCommand(rest);
			case "RemoveCollection": return RemoveCollectionCommand(rest);
			case "MoveCollection": return MoveCollectionCommand(rest);
			case "AddAssetsToCollection": return AddAssetsToCollectionCommand(rest);
			case "RemoveAssetsFromCollection": return RemoveAssetsFromCollectionCommand(rest);
			case "GetAssetsInCollection": return GetAssetsInCollectionCommand(rest);
			case "FindAssetsByCollectionNames": return FindAssetsByCollectionNamesCommand(rest);
			case "RemoveAssetFromAllTags": return RemoveAssetFromAllTagsCommand(rest);
			case "ListTags": return ListTagsCommand(rest);
			case "TagsOfAsset": return TagsOfAssetCommand(rest);
			default:
				Console.WriteLine("usage: EditorHost <command> [arguments]");
				return (command == "help") ? 0 : 2;
		}
	}
}
