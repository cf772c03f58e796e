// The game asset database's commands: each builds the native strings and lists as the host does,
// calls one Module1 entry point on the editor's database (Module1.GAssetDB()) and prints what came
// back. Tags and collections outlive the run in the database's journal file (GAD_JOURNAL_FILE).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;

internal static unsafe partial class Program
{
	/// <summary>
	/// Allocates the FString in unmanaged memory and zeroes it, so that SetFString starts from an
	/// empty string, then returns the pointer SetFString hands back.
	/// </summary>
	private static FString* GadString(string Value)
	{
		FString* result = (FString*)Marshal.AllocHGlobal(sizeof(FString));
		*result = default(FString);
		return Module1.SetFString(result, Value);
	}

	/// <summary>
	/// Builds a zeroed native list and appends the values in their given order; no values give an
	/// empty list, which GetAssetsInCollectionCommand uses as an output buffer.
	/// </summary>
	private static FStringArray* GadList(IEnumerable<string> Values)
	{
		FStringArray* result = (FStringArray*)Marshal.AllocHGlobal(sizeof(FStringArray));
		*result = default(FStringArray);
		foreach (string value in Values)
		{
			Module1.AddFStringArrayItem(result, value);
		}
		return result;
	}

	private static EGADCollection.Type GadCollectionType(string Name)
	{
		// Matches the name without case, so "shared" and "Shared" both parse; an unknown name
		// throws ArgumentException, which only MoveCollectionCommand catches.
		return (EGADCollection.Type)Enum.Parse(typeof(EGADCollection.Type), Name, true);
	}

	/// <summary>Prints the result, and the database's error text when the call failed.</summary>
	private static int PrintGadResult(string Call, bool bResult)
	{
		// On failure the database's error text follows, as "HasTag Foo -> false: <error>".
		Console.WriteLine(Call + " -> " + (bResult ? "true" : "false: " + Module1.GetNameString(Module1.GAssetDB())));
		// The command's result becomes the process exit code: 0 for true, 1 for false.
		return bResult ? 0 : 1;
	}

	private static int PrintGadList(string Call, ICollection<string> Names)
	{
		// Two names A and B print "Call -> 2: A, B"; an empty list prints just "Call -> 0".
		Console.WriteLine(Call + " -> " + Names.Count + (Names.Count > 0 ? ": " + string.Join(", ", Names) : ""));
		return 0;
	}

	private static int HasTagCommand(string[] Args)
	{
		return PrintGadResult("HasTag " + Args[0], Module1.HasTag(Module1.GAssetDB(), GadString(Args[0])) != 0);
	}

	private static int RemoveTagCommand(string[] Args)
	{
		return PrintGadResult("RemoveTag " + Args[0], Module1.RemoveTag(Module1.GAssetDB(), GadString(Args[0])) != 0);
	}

	private static int AddTagToAssetsCommand(string[] Args)
	{
		// The first argument is the tag; every later argument is an asset, so "AddTagToAssets T A
		// B" tags A and B.
		return PrintGadResult("AddTagToAssets " + Args[0], Module1.AddTagToAssetsNative(Module1.GAssetDB(), GadList(Args.Skip(1)), GadString(Args[0])) != 0);
	}

	private static int RemoveTagFromAssetsCommand(string[] Args)
	{
		return PrintGadResult("RemoveTagFromAssets " + Args[0], Module1.RemoveTagFromAssetsNative(Module1.GAssetDB(), GadList(Args.Skip(1)), GadString(Args[0])) != 0);
	}

	private static int FindAssetsWithTagsCommand(string[] Args)
	{
		List<string> assets;
		// Every argument is a tag to search for.
		Module1.FindAssetsWithTags(Module1.GAssetDB(), Args.ToList(), out assets);
		return PrintGadList("FindAssetsWithTags " + string.Join(" ", Args), assets);
	}

	/// <summary>MoveTag old new [copy]: renames the tag, or copies it with "copy".</summary>
	private static int MoveTagCommand(string[] Args)
	{
		try
		{
			// The last argument is true only with two arguments; any third argument, whatever its
			// text, passes false.
			return PrintGadResult("MoveTag " + Args[0] + " " + Args[1], Module1.MoveTag(Module1.GAssetDB(), Args[0], Args[1], Args.Length < 3));
		}
		catch (SystemException e)
		{
			Console.WriteLine("MoveTag " + Args[0] + " " + Args[1] + " -> refused: " + e.Message);
			return 1;
		}
	}

	private static int HasCollectionCommand(string[] Args)
	{
		// The type comes first on the command line but goes after the name in the call.
		return PrintGadResult("HasCollection " + Args[0] + " " + Args[1], Module1.HasCollectionNative(Module1.GAssetDB(), GadString(Args[1]), GadCollectionType(Args[0])) != 0);
	}

	private static int RemoveCollectionCommand(string[] Args)
	{
		return PrintGadResult("RemoveCollection " + Args[0] + " " + Args[1], Module1.RemoveCollectionNative(Module1.GAssetDB(), GadString(Args[1]), GadCollectionType(Args[0])) != 0);
	}

	/// <summary>MoveCollection type name newtype newname [copy].</summary>
	private static int MoveCollectionCommand(string[] Args)
	{
		try
		{
			// Arguments run type, name, new type, new name; any fifth argument passes false, and
			// an unknown type name is reported as refused.
			return PrintGadResult("MoveCollection " + string.Join(" ", Args), Module1.MoveCollection(Module1.GAssetDB(), Args[1], GadCollectionType(Args[0]), Args[3], GadCollectionType(Args[2]), Args.Length < 5));
		}
		catch (SystemException e)
		{
			Console.WriteLine("MoveCollection " + string.Join(" ", Args) + " -> refused: " + e.Message);
			return 1;
		}
	}

	private static int AddAssetsToCollectionCommand(string[] Args)
	{
		// Arguments after the type and the name are the assets.
		return PrintGadResult("AddAssetsToCollection " + Args[0] + " " + Args[1], Module1.AddAssetsToCollectionNative(Module1.GAssetDB(), GadString(Args[1]), GadCollectionType(Args[0]), GadList(Args.Skip(2))) != 0);
	}

	private static int RemoveAssetsFromCollectionCommand(string[] Args)
	{
		return PrintGadResult("RemoveAssetsFromCollection " + Args[0] + " " + Args[1], Module1.RemoveAssetsFromCollectionNative(Module1.GAssetDB(), GadString(Args[1]), GadCollectionType(Args[0]), GadList(Args.Skip(2))) != 0);
	}

	private static int GetAssetsInCollectionCommand(string[] Args)
	{
		// The empty list is filled by the call below and read back as a managed list.
		FStringArray* assets = GadList(new string[0]);
		Module1.GetAssetsInCollectionNative(Module1.GAssetDB(), GadString(Args[1]), GadCollectionType(Args[0]), assets);
		return PrintGadList("GetAssetsInCollection " + Args[0] + " " + Args[1], Module1.ConvertFStringArrayToList(assets));
	}

	private static int FindAssetsByCollectionNamesCommand(string[] Args)
	{
		List<string> assets;
		// The first argument is the collection type; the rest are collection names.
		Module1.FindAssetsByCollectionNames(Module1.GAssetDB(), Args.Skip(1).ToList(), GadCollectionType(Args[0]), out assets);
		return PrintGadList("FindAssetsByCollectionNames " + string.Join(" ", Args), assets);
	}

	private static int RemoveAssetFromAllTagsCommand(string[] Args)
	{
		Module1.RemoveAssetFromAllTags(Module1.GAssetDB(), Args[0]);
		// Prints the asset's remaining tags with TagsOfAssetCommand, so the output line reads
		// "TagsOfAsset", not "RemoveAssetFromAllTags".
		return TagsOfAssetCommand(Args);
	}

	/// <summary>ListTags [TQO_AllTags|TQO_UserDefined|TQO_System|TQO_Asset]: the tag catalogue.</summary>
	private static int ListTagsCommand(string[] Args)
	{
		// With no argument every tag is listed; the option name matches without case, and the
		// printed line shows the enum's own spelling.
		ETagQueryOptions.Type options = (Args.Length > 0) ? (ETagQueryOptions.Type)Enum.Parse(typeof(ETagQueryOptions.Type), Args[0], true) : ETagQueryOptions.Type.TQO_AllTags;
		List<string> tags;
		Module1.GetCollectionListForTagSearch(Module1.GAssetDB(), out tags, options);
		return PrintGadList("ListTags " + options, tags);
	}

	private static int TagsOfAssetCommand(string[] Args)
	{
		List<string> tags;
		// Always asks for all of the asset's tags, whatever their kind.
		Module1.GetTagListForAssetSearch(Module1.GAssetDB(), Args[0], ETagQueryOptions.Type.TQO_AllTags, out tags);
		return PrintGadList("TagsOfAsset " + Args[0], tags);
	}
}
