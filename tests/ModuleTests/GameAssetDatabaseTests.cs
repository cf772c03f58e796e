/*
 * Exercises the game asset database through Module1's entry points: each test opens a database on
 * a journal file, changes tags, assets and collections, and checks what the queries return. xUnit
 * builds a new instance of the class for each test, so every test gets its own random temp journal
 * name, and Dispose deletes that file afterwards. Collections appear among the tags as system tags
 * with a bracketed type prefix, so the tag queries list and search them too. A second Open on the
 * same file replays that file's journal, which is how a restart is tested.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnrealEd.ContentBrowser;
using Xunit;

public unsafe class GameAssetDatabaseTests : IDisposable
{
	/// <summary>
	/// Path.GetRandomFileName only makes a name and creates no file; File.Delete in Dispose does
	/// not throw if none was ever written.
	/// </summary>
	private readonly string JournalFileName = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

	public void Dispose()
	{
		File.Delete(JournalFileName);
	}

	/// <summary>
	/// InitStartupConfig runs first, so the journal name is set on top of its defaults before the
	/// database is created from the config.
	/// </summary>
	private static FGameAssetDatabase* Open(string InJournalFileName)
	{
		FGameAssetDatabaseStartupConfig config;
		Module1.InitStartupConfig(&config);
		Module1.SetFString(&config.JournalFileName, InJournalFileName);
		return Module1.CreateGameAssetDatabase(&config);
	}

	private static List<string> Tags(FGameAssetDatabase* database, ETagQueryOptions.Type InOptions)
	{
		List<string> tags;
		Module1.GetCollectionListForTagSearch(database, out tags, InOptions);
		return tags;
	}

	private static List<string> AssetsWithTag(FGameAssetDatabase* database, string InTag)
	{
		List<string> assets;
		Module1.GetAssetsWithTag(database, InTag, out assets);
		// Sorted so the tests can compare against a fixed order whatever order the database
		// returns.
		assets.Sort();
		return assets;
	}

	[Fact]
	public void TagsAreCreatedListedByKindAndRemoved()
	{
		FGameAssetDatabase* database = Open(JournalFileName);
		// HasTag creates a missing tag and returns true; the lowercase query matches the existing
		// "Props" instead of making a second tag, as the user-defined list below shows.
		Assert.True(Module1.HasTag(database, "Props"));
		Assert.True(Module1.HasTag(database, "props"));
		Assert.True(Module1.HasTag(database, "[SharedCollection]Level"));
		// TQO_UserDefined lists only the plain names and TQO_System only the bracketed ones,
		// though one database holds both kinds.
		Assert.Equal(new[] { "Props" }, Tags(database, ETagQueryOptions.Type.TQO_UserDefined));
		Assert.Equal(new[] { "[SharedCollection]Level" }, Tags(database, ETagQueryOptions.Type.TQO_System));
		Assert.True(Module1.RemoveTag(database, "Props"));
		// After the removal, the all-tags listing holds only the system tag.
		Assert.Equal(new[] { "[SharedCollection]Level" }, Tags(database, ETagQueryOptions.Type.TQO_AllTags));
	}

	[Fact]
	public void TaggingAddsAndRemovesTagsOnAssets()
	{
		// Through the host's entry points, with its strings and string lists.
		FGameAssetDatabase* database = Open(JournalFileName);
		FString tag = default(FString);
		FStringArray names = default(FStringArray);
		Module1.SetFString(&tag, "Props");
		Module1.CopyListToFStringArray(new[] { "A", "B" }, &names);
		// The native entry points return 1u on success.
		Assert.Equal(1u, Module1.AddTagToAssetsNative(database, &names, &tag));
		Assert.Equal(new[] { "A", "B" }, AssetsWithTag(database, "Props"));
		// CopyListToFStringArray replaces what names held: had it appended, names would be A, B, A
		// and the removal would strip the tag from B too, yet B keeps "Props" below.
		Module1.CopyListToFStringArray(new[] { "A" }, &names);
		Assert.Equal(1u, Module1.RemoveTagFromAssetsNative(database, &names, &tag));
		// The host strings are freed once the native calls are done; the later queries take
		// managed strings.
		Module1.DestroyFString(&tag);
		Module1.DestroyFStringArray(&names);
		List<string> tagsOfA, tagsOfB;
		Module1.GetTagListForAssetSearch(database, "A", ETagQueryOptions.Type.TQO_AllTags, out tagsOfA);
		Module1.GetTagListForAssetSearch(database, "B", ETagQueryOptions.Type.TQO_AllTags, out tagsOfB);
		Assert.Empty(tagsOfA);
		Assert.Equal(new[] { "Props" }, tagsOfB);
	}

	[Fact]
	public void QueriesFindEveryOrAnyTagAndFollowARename()
	{
		FGameAssetDatabase* database = Open(JournalFileName);
		Module1.AddTagToAssets(database, new[] { "A", "B" }, "Props");
		Module1.AddTagToAssets(database, new[] { "A" }, "Red");
		Module1.AddTagToAssets(database, new[] { "C" }, "Blue");
		List<string> assets;
		// FindAssetsWithTags needs every listed tag: only A has both Props and Red.
		Module1.FindAssetsWithTags(database, new List<string> { "Props", "Red" }, out assets);
		Assert.Equal(new[] { "A" }, assets);
		// FindAssetsWithTagCollection needs any one of them: A and B match through Props, A
		// counted once although it also has Red, and C with only Blue does not, giving 2.
		Module1.FindAssetsWithTagCollection(database, new List<string> { "Red", "Props" }, out assets);
		Assert.Equal(2, assets.Count);
		// Moving Props to Scenery carries its assets A and B along and drops Props from the tag
		// list.
		Assert.True(Module1.MoveTag(database, "Props", "Scenery", true));
		Assert.Equal(new[] { "A", "B" }, AssetsWithTag(database, "Scenery"));
		Assert.DoesNotContain("Props", Tags(database, ETagQueryOptions.Type.TQO_AllTags));
		// Renaming Red to red, which differs only in case, with false as the last argument is
		// expected to throw SystemException.
		Assert.Throws<SystemException>(() => Module1.MoveTag(database, "Red", "red", false));
	}

	[Fact]
	public void CollectionsOfEachTypeHoldAssets()
	{
		FGameAssetDatabase* database = Open(JournalFileName);
		// The same name "Mine" is used for each of the three collection types, giving three
		// separate collections.
		foreach (EGADCollection.Type type in new[] { EGADCollection.Type.Shared, EGADCollection.Type.Private, EGADCollection.Type.Local })
		{
			// HasCollection makes the collection if it is missing and returns true.
			Assert.True(Module1.HasCollection(database, "Mine", type));
			Assert.True(Module1.AddAssetsToCollection(database, "Mine", type, new[] { "A", "B" }));
			Assert.True(Module1.RemoveAssetsFromCollection(database, "Mine", type, new[] { "B" }));
			List<string> assets;
			Module1.GetAssetsInCollection(database, "Mine", type, out assets);
			Assert.Equal(new[] { "A" }, assets);
			Module1.FindAssetsByCollectionNames(database, new[] { "Mine" }, type, out assets);
			Assert.Equal(new[] { "A" }, assets);
		}
		// The private collection's system tag carries the user prefix; the check is a substring
		// search in the joined system tags.
		Assert.Contains(Module1.AddPrivateCollectionUserPrefix("Mine"), string.Join(",", Tags(database, ETagQueryOptions.Type.TQO_System)));
		Assert.True(Module1.MoveCollection(database, "Mine", EGADCollection.Type.Local, "There", EGADCollection.Type.Local, true));
		List<string> moved;
		Module1.GetAssetsInCollection(database, "There", EGADCollection.Type.Local, out moved);
		Assert.Equal(new[] { "A" }, moved);
		// After the local Mine became There and the shared Mine is removed, two collection tags
		// remain: the private Mine and the local There.
		Assert.True(Module1.RemoveCollection(database, "Mine", EGADCollection.Type.Shared));
		Assert.Equal(2, Tags(database, ETagQueryOptions.Type.TQO_System).Count);
	}

	[Fact]
	public void JournalReplaysChangesAfterARestart()
	{
		FGameAssetDatabase* database = Open(JournalFileName);
		Module1.AddTagToAssets(database, new[] { "A", "B" }, "Props");
		Module1.RemoveTagFromAssets(database, new[] { "B" }, "Props");
		// HasCollection and HasTag create what they ask about, so the journal records this
		// collection and the tags below.
		Module1.HasCollection(database, "Here", EGADCollection.Type.Local);
		Module1.AddAssetsToCollection(database, "Here", EGADCollection.Type.Local, new[] { "C" });
		Module1.ReTagAsset(database, "C", "[Ghost]1", true);
		Module1.HasTag(database, "Empty");
		Module1.HasTag(database, "Gone");
		// Gone is created and then removed, so the replay must apply both steps to leave it out.
		Module1.RemoveTag(database, "Gone");
		// A second database opened on the same journal file rebuilds its state from that file.
		FGameAssetDatabase* restarted = Open(JournalFileName);
		List<string> userTags = Tags(restarted, ETagQueryOptions.Type.TQO_UserDefined);
		userTags.Sort();
		// Empty comes back although it never held an asset; Gone does not.
		Assert.Equal(new[] { "Empty", "Props" }, userTags);
		Assert.Equal(new[] { "A" }, AssetsWithTag(restarted, "Props"));
		// The local collection is found through its system tag "[LocalCollection]Here".
		Assert.Equal(new[] { "C" }, AssetsWithTag(restarted, "[LocalCollection]Here"));
		// The "[Ghost]1" tag given to C is expected to hold no assets after the replay.
		Assert.Empty(AssetsWithTag(restarted, "[Ghost]1"));
	}

	[Fact]
	public void SystemTagsParseAndBuild()
	{
		string mine = Module1.BuildSystemTag(ESystemTagType.PrivateCollection, "Mine");
		// A private-collection tag is built from the type in brackets, the current user name, the
		// delimiter and the collection name.
		Assert.Equal("[PrivateCollection]" + Module1.appUserName() + GADDefs.PrivateCollectionUserDelimiter + "Mine", mine);
		Assert.Equal(ESystemTagType.PrivateCollection, Module1.ParseSystemTagType(mine));
		// GetTagValue strips the type and the user part, leaving "Mine".
		Assert.Equal("Mine", Module1.GetTagValue(mine));
		Assert.True(Module1.IsMyUserCollection(mine));
		Assert.False(Module1.IsMyUserCollection("[PrivateCollection]someone" + GADDefs.PrivateCollectionUserDelimiter + "Mine"));
		Assert.Equal(ESystemTagType.Invalid, Module1.ParseSystemTagType("Props"));
		// Without the closing bracket the string is no system tag and its value is empty.
		Assert.Equal(ESystemTagType.Invalid, Module1.ParseSystemTagType("[SharedCollection"));
		Assert.Equal("", Module1.GetTagValue("[SharedCollection"));
	}

	[Fact]
	public void FailuresAreRefusedAndSetTheErrorText()
	{
		// JournalFileName is only a file name, so this path lies in a folder that does not exist,
		// and the database opens read-only.
		FGameAssetDatabase* readOnly = Open(Path.Combine(JournalFileName, "missing", "journal.txt"));
		// A read-only database reports empty, creates no tags and refuses changes; each failure
		// leaves its reason in GetNameString.
		Assert.True(Module1.IsDatabaseEmpty(readOnly));
		Assert.False(Module1.HasTag(readOnly, "Props"));
		Assert.Contains("read-only", Module1.GetNameString(readOnly));
		Assert.False(Module1.AddTagToAssets(readOnly, new[] { "A" }, "Props"));
		FGameAssetDatabase* database = Open(JournalFileName);
		// The writable database on the fresh journal reports not empty.
		Assert.False(Module1.IsDatabaseEmpty(database));
		Assert.False(Module1.RemoveTag(database, "Nothing"));
		Assert.Contains("no such tag", Module1.GetNameString(database));
		// MaxTagLength + 1 characters is the shortest name that is too long; HasTag refuses it
		// instead of creating it.
		Assert.False(Module1.HasTag(database, new string('x', GADDefs.MaxTagLength + 1)));
		Assert.Contains("characters", Module1.GetNameString(database));
	}
}
