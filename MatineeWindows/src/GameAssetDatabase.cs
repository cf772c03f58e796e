using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;

/// <summary>
/// The game asset database: the tag catalogue, which assets carry each tag, and the journals that
/// keep every change. With no journal attached it is read-only.
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 212)]
internal struct FGameAssetDatabase
{
	/// <summary>The text of the last failure.</summary>
	[FieldOffset(4)] public FString LastError;

	/// <summary>Tag name to the index of its asset set in TagAssets.</summary>
	[FieldOffset(196)] public MarshalSupport.NativeDictionaryHandle TagDictionary;

	[FieldOffset(200)] public MarshalSupport.GameAssetJournalClientHandle JournalClient;

	/// <summary>A List of HashSets: the assets of each tag (null for a destroyed tag).</summary>
	[FieldOffset(204)] public HandleSlot TagAssets;

	[FieldOffset(208)] public MarshalSupport.GameAssetJournalFileHandle JournalFile;
}

/// <summary>
/// The settings the database starts from. InitStartupConfig fills its twelve ints, so both
/// strings start empty.
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 48)]
internal struct FGameAssetDatabaseStartupConfig
{
	/// <summary>The journal file on this machine; none is attached when it can't be opened.</summary>
	[FieldOffset(24)] public FString JournalFileName;

	/// <summary>The connection string of the shared journal server; empty for none.</summary>
	[FieldOffset(36)] public FString JournalServer;
}

internal static class GADDefs
{
	/// <summary>The names of the system tag types, in ESystemTagType's order.</summary>
	public static readonly string[] SystemTagTypeNames = { "Invalid", "ObjectType", "OutermostPackage", "SharedCollection", "PrivateCollection", "LocalCollection", "Unverified", "Ghost", "Archetype", "DateAdded", "Quarantined" };

	/// <summary>Ends the user name that begins a private collection's tag value.</summary>
	public const char PrivateCollectionUserDelimiter = '|';

	public const int MaxTagLength = 255;
}

internal static class EGADCollection
{
	/// <summary>In the order of EBrowserCollectionType.</summary>
	internal enum Type
	{
		Shared,
		Private,
		Local
	}
}

internal static class ETagQueryOptions
{
	internal enum Type
	{
		TQO_AllTags,
		/// <summary>Unbracketed tags.</summary>
		TQO_UserDefined,
		/// <summary>Bracketed tags.</summary>
		TQO_System,
		/// <summary>System tags that describe the asset itself, not a collection it is in.</summary>
		TQO_Asset
	}
}

internal partial class Module1
{
	private static unsafe FGameAssetDatabase* GameAssetDatabase;

	/// <summary>
	/// The editor's database, created on first use from InitStartupConfig's settings. The
	/// GAD_JOURNAL_FILE environment variable names the journal file (default: GameAssetJournal.txt
	/// in the editor's user folder), GAD_JOURNAL_SERVER the shared journal's connection string.
	/// </summary>
	internal static unsafe FGameAssetDatabase* GAssetDB()
	{
		if (GameAssetDatabase == null)
		{
			FGameAssetDatabaseStartupConfig config;
			InitStartupConfig(&config);
			SetFString(&config.JournalFileName, Environment.GetEnvironmentVariable("GAD_JOURNAL_FILE") ?? Path.Combine(appEditorUserDir(), "GameAssetJournal.txt"));
			SetFString(&config.JournalServer, Environment.GetEnvironmentVariable("GAD_JOURNAL_SERVER"));
			GameAssetDatabase = CreateGameAssetDatabase(&config);
			DestroyFString(&config.JournalFileName);
			DestroyFString(&config.JournalServer);
		}
		return GameAssetDatabase;
	}

	/// <summary>
	/// Attaches the journals the config names that can be reached and replays their entries
	/// into the tags: the server's first, then the file's local changes on top of them.
	/// </summary>
	internal static unsafe FGameAssetDatabase* CreateGameAssetDatabase(FGameAssetDatabaseStartupConfig* config)
	{
		FGameAssetDatabase* database = (FGameAssetDatabase*)Marshal.AllocHGlobal(sizeof(FGameAssetDatabase));
		*database = default(FGameAssetDatabase);
		CreateStringIntDictionaryHandle(&database->TagDictionary, new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase));
		database->TagAssets.Handle = GCHandle.ToIntPtr(GCHandle.Alloc(new List<HashSet<string>>())).ToInt32();
		MGameAssetJournalFile file = new MGameAssetJournalFile(ConvertFStringToString(&config->JournalFileName));
		if (file.Open())
		{
			CreateGameAssetJournalFileHandle(&database->JournalFile, file);
		}
		else
		{
			SetLastError(database, "Journal file not opened (" + file.LastError + "): the database is read-only.");
		}
		string server = ConvertFStringToString(&config->JournalServer);
		if (server.Length > 0)
		{
			MGameAssetJournalClient client = new MGameAssetJournalClient();
			if (client.Connect(server))
			{
				CreateGameAssetJournalClientHandle(&database->JournalClient, client);
			}
			else
			{
				SetLastError(database, "Journal server not reached: " + client.LastError);
			}
		}
		List<MGameAssetJournalEntry> entries;
		foreach (MGameAssetJournalBase journal in new MGameAssetJournalBase[] { AttachedJournalClient(database), AttachedJournalFile(database) })
		{
			if (journal != null && journal.QueryJournalEntries(out entries))
			{
				foreach (MGameAssetJournalEntry entry in entries)
				{
					ApplyJournalEntry(database, entry);
				}
			}
		}
		return database;
	}

	private static unsafe MGameAssetJournalClient AttachedJournalClient(FGameAssetDatabase* database)
	{
		return (database->JournalClient.Handle != 0) ? GetGameAssetJournalClient(&database->JournalClient) : null;
	}

	private static unsafe MGameAssetJournalFile AttachedJournalFile(FGameAssetDatabase* database)
	{
		return (database->JournalFile.Handle != 0) ? GetGameAssetJournalFile(&database->JournalFile) : null;
	}

	private static unsafe List<HashSet<string>> GetTagAssets(FGameAssetDatabase* database)
	{
		return (List<HashSet<string>>)GCHandle.FromIntPtr(new IntPtr(database->TagAssets.Handle)).Target;
	}

	/// <summary>Sets the database's error text and returns false.</summary>
	private static unsafe bool SetLastError(FGameAssetDatabase* database, string Text)
	{
		SetFString(&database->LastError, Text);
		return false;
	}

	/// <summary>Applies one change to the tags in memory (a replayed entry, or a change its journal took).</summary>
	internal static unsafe void ApplyJournalEntry(FGameAssetDatabase* database, MGameAssetJournalEntry Entry)
	{
		Dictionary<string, int> tags = GetTagDictionary(database);
		List<HashSet<string>> tagAssets = GetTagAssets(database);
		int index;
		if (!tags.TryGetValue(Entry.Tag, out index))
		{
			if (Entry.Type != EJournalEntryType.CreateTag && Entry.Type != EJournalEntryType.AddTag)
			{
				return;
			}
			index = tagAssets.Count;
			tags.Add(Entry.Tag, index);
			tagAssets.Add(new HashSet<string>(StringComparer.OrdinalIgnoreCase));
		}
		if (Entry.Type == EJournalEntryType.AddTag)
		{
			tagAssets[index].Add(Entry.AssetFullName);
		}
		else if (Entry.Type == EJournalEntryType.RemoveTag)
		{
			tagAssets[index].Remove(Entry.AssetFullName);
		}
		else if (Entry.Type == EJournalEntryType.DestroyTag)
		{
			tags.Remove(Entry.Tag);
			tagAssets[index] = null;
		}
	}

	/// <summary>
	/// Sends shared changes through the attached journal (the server's when there is one, else
	/// the file) and applies them once it took them. Refused while no journal is attached.
	/// </summary>
	private static unsafe bool CommitChanges(FGameAssetDatabase* database, string What, List<MGameAssetJournalEntry> Entries)
	{
		if (IsDatabaseEmpty(database))
		{
			return SetLastError(database, What + ": the game asset database is read-only (no journal attached).");
		}
		MGameAssetJournalClient client = AttachedJournalClient(database);
		MGameAssetJournalFile file = AttachedJournalFile(database);
		if ((client != null) ? !client.SendJournalEntries(Entries) : !file.SendJournalEntries(Entries))
		{
			return SetLastError(database, What + ": the journal did not take the change (" + ((client != null) ? client.LastError : file.LastError) + ").");
		}
		foreach (MGameAssetJournalEntry entry in Entries)
		{
			ApplyJournalEntry(database, entry);
		}
		return true;
	}

	/// <summary>
	/// Local changes (local collections, ghost and unverified marks) stay on this machine: kept in
	/// the journal file, if one is attached, unless unsaved.
	/// </summary>
	private static unsafe void CommitLocalChange(FGameAssetDatabase* database, MGameAssetJournalEntry Entry, bool bUnsaved)
	{
		MGameAssetJournalFile file = AttachedJournalFile(database);
		if (!bUnsaved && file != null)
		{
			file.SendJournalEntry(Entry);
		}
		ApplyJournalEntry(database, Entry);
	}

	/// <summary>Creates the tag when it is new; true when the database holds it afterwards.</summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool HasTag(FGameAssetDatabase* database, string InTag)
	{
		if (GetTagDictionary(database).ContainsKey(InTag))
		{
			return true;
		}
		if (InTag.Length == 0 || InTag.Length > GADDefs.MaxTagLength)
		{
			return SetLastError(database, "Can't create tag '" + InTag + "': a tag has 1 to " + GADDefs.MaxTagLength + " characters.");
		}
		return CommitChanges(database, "Can't create tag '" + InTag + "'", new List<MGameAssetJournalEntry> { new MGameAssetJournalEntry(EJournalEntryType.CreateTag, InTag, "") });
	}

	/// <summary>Destroys the tag and its links to assets.</summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool RemoveTag(FGameAssetDatabase* database, string InTag)
	{
		if (!GetTagDictionary(database).ContainsKey(InTag))
		{
			return SetLastError(database, "Can't remove tag '" + InTag + "': there is no such tag.");
		}
		return CommitChanges(database, "Can't remove tag '" + InTag + "'", new List<MGameAssetJournalEntry> { new MGameAssetJournalEntry(EJournalEntryType.DestroyTag, InTag, "") });
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool AddTagToAssets(FGameAssetDatabase* database, ICollection<string> InAssetFullNames, string InTag)
	{
		return HasTag(database, InTag) && CommitChanges(database, "Can't add tag '" + InTag + "' to assets", AssetJournalEntries(EJournalEntryType.AddTag, InTag, InAssetFullNames));
	}

	[return: MarshalAs(UnmanagedType.U1)]
	internal static unsafe bool RemoveTagFromAssets(FGameAssetDatabase* database, ICollection<string> InAssetFullNames, string InTag)
	{
		if (!GetTagDictionary(database).ContainsKey(InTag))
		{
			return SetLastError(database, "Can't remove tag '" + InTag + "' from assets: there is no such tag.");
		}
		return CommitChanges(database, "Can't remove tag '" + InTag + "' from assets", AssetJournalEntries(EJournalEntryType.RemoveTag, InTag, InAssetFullNames));
	}

	/// <summary>One entry of the given type for each asset.</summary>
	private static List<MGameAssetJournalEntry> AssetJournalEntries(EJournalEntryType Type, string InTag, ICollection<string> InAssetFullNames)
	{
		List<MGameAssetJournalEntry> entries = new List<MGameAssetJournalEntry>();
		foreach (string name in InAssetFullNames)
		{
			entries.Add(new MGameAssetJournalEntry(Type, InTag, name));
		}
		return entries;
	}

	internal static unsafe void GetAssetsWithTag(FGameAssetDatabase* database, string InTag, out List<string> OutAssetFullNames)
	{
		OutAssetFullNames = GetTagDictionary(database).TryGetValue(InTag, out int index) ? new List<string>(GetTagAssets(database)[index]) : new List<string>();
	}

	/// <summary>The assets that carry every tag of InAllTags and, when InAnyTags isn't empty, one of InAnyTags.</summary>
	internal static unsafe void QueryAssetsByTags(FGameAssetDatabase* database, ICollection<string> InAllTags, ICollection<string> InAnyTags, out List<string> OutAssetFullNames)
	{
		HashSet<string> assets = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
		foreach (HashSet<string> tagged in GetTagAssets(database))
		{
			if (tagged != null)
			{
				assets.UnionWith(tagged);
			}
		}
		OutAssetFullNames = new List<string>();
		foreach (string asset in assets)
		{
			bool bHasAllTags = true;
			foreach (string tag in InAllTags)
			{
				bHasAllTags = bHasAllTags && IsAssetTagged(database, asset, tag);
			}
			bool bHasAnyTag = (InAnyTags.Count == 0);
			foreach (string tag in InAnyTags)
			{
				bHasAnyTag = bHasAnyTag || IsAssetTagged(database, asset, tag);
			}
			if (bHasAllTags && bHasAnyTag)
			{
				OutAssetFullNames.Add(asset);
			}
		}
	}

	[return: MarshalAs(UnmanagedType.U1)]
	private static unsafe bool IsAssetTagged(FGameAssetDatabase* database, string InAssetFullName, string InTag)
	{
		int index;
		return GetTagDictionary(database).TryGetValue(InTag, out index) && GetTagAssets(database)[index].Contains(InAssetFullName);
	}

	[return: MarshalAs(UnmanagedType.U1)]
	private static bool MatchesTagQuery(string Tag, ETagQueryOptions.Type InOptions)
	{
		switch (InOptions)
		{
			case ETagQueryOptions.Type.TQO_UserDefined:
				return !IsBracketedTag(Tag);
			case ETagQueryOptions.Type.TQO_System:
				return IsBracketedTag(Tag);
			case ETagQueryOptions.Type.TQO_Asset:
				ESystemTagType type = ParseSystemTagType(Tag);
				return type != ESystemTagType.Invalid && type != ESystemTagType.SharedCollection && type != ESystemTagType.PrivateCollection && type != ESystemTagType.LocalCollection;
		}
		return true;
	}

	/// <summary>The tags of one asset that match the options.</summary>
	internal static unsafe void GetTagListForAssetSearch(FGameAssetDatabase* database, string InAssetFullName, ETagQueryOptions.Type InOptions, out List<string> OutTags)
	{
		List<HashSet<string>> tagAssets = GetTagAssets(database);
		OutTags = new List<string>();
		foreach (KeyValuePair<string, int> tag in GetTagDictionary(database))
		{
			if (tagAssets[tag.Value].Contains(InAssetFullName) && MatchesTagQuery(tag.Key, InOptions))
			{
				OutTags.Add(tag.Key);
			}
		}
	}

	/// <summary>The tags of the catalogue that match the options (collections are system tags).</summary>
	internal static unsafe void GetCollectionListForTagSearch(FGameAssetDatabase* database, out List<string> OutTags, ETagQueryOptions.Type InOptions)
	{
		OutTags = new List<string>();
		foreach (string tag in GetTagDictionary(database).Keys)
		{
			if (MatchesTagQuery(tag, InOptions))
			{
				OutTags.Add(tag);
			}
		}
	}

	internal static ESystemTagType ToSystemTagType(EGADCollection.Type InType)
	{
		switch (InType)
		{
			case EGADCollection.Type.Shared:
				return ESystemTagType.SharedCollection;
			case EGADCollection.Type.Private:
				return ESystemTagType.PrivateCollection;
		}
		return ESystemTagType.LocalCollection;
	}

	/// <summary>A private collection's tag value begins with its owner's user name.</summary>
	internal static string AddPrivateCollectionUserPrefix(string TagValue)
	{
		return appUserName() + GADDefs.PrivateCollectionUserDelimiter + TagValue;
	}

	/// <summary>True for a private collection tag of this host's user.</summary>
	[return: MarshalAs(UnmanagedType.U1)]
	internal static bool IsMyUserCollection(string Tag)
	{
		return IsTagOfType(Tag, EGADCollection.Type.Private) && Tag.Substring(Tag.IndexOf(']') + 1).StartsWith(AddPrivateCollectionUserPrefix(""), StringComparison.OrdinalIgnoreCase);
	}

	internal static unsafe void CreateLocalCollectionTag(FGameAssetDatabase* database, string InTag)
	{
		if (!GetTagDictionary(database).ContainsKey(InTag))
		{
			CommitLocalChange(database, new MGameAssetJournalEntry(EJournalEntryType.CreateTag, InTag, ""), false);
		}
	}

	internal static unsafe void DestroyLocalCollectionTag(FGameAssetDatabase* database, string InTag)
	{
		if (GetTagDictionary(database).ContainsKey(InTag))
		{
			CommitLocalChange(database, new MGameAssetJournalEntry(EJournalEntryType.DestroyTag, InTag, ""), false);
		}
	}

	internal static unsafe void AddAssetToLocalTag(FGameAssetDatabase* database, string InAssetFullName, string InTag, [MarshalAs(UnmanagedType.U1)] bool bUnsaved)
	{
		CommitLocalChange(database, new MGameAssetJournalEntry(EJournalEntryType.AddTag, InTag, InAssetFullName), bUnsaved);
	}

	internal static unsafe void RemoveAssetFromLocalTag(FGameAssetDatabase* database, string InAssetFullName, string InTag)
	{
		CommitLocalChange(database, new MGameAssetJournalEntry(EJournalEntryType.RemoveTag, InTag, InAssetFullName), false);
	}

	/// <summary>Gives the asset InTag in place of its other tags of the same system type (a new ghost mark).</summary>
	internal static unsafe void ReTagAsset(FGameAssetDatabase* database, string InAssetFullName, string InTag, [MarshalAs(UnmanagedType.U1)] bool bUnsaved)
	{
		List<string> tags;
		GetTagListForAssetSearch(database, InAssetFullName, ETagQueryOptions.Type.TQO_System, out tags);
		foreach (string tag in tags)
		{
			if (ParseSystemTagType(tag) == ParseSystemTagType(InTag))
			{
				CommitLocalChange(database, new MGameAssetJournalEntry(EJournalEntryType.RemoveTag, tag, InAssetFullName), bUnsaved);
			}
		}
		AddAssetToLocalTag(database, InAssetFullName, InTag, bUnsaved);
	}

	/// <summary>Takes a mark off the asset for this run only (it is not journaled).</summary>
	internal static unsafe void UnTagAsset(FGameAssetDatabase* database, string InAssetFullName, string InTag)
	{
		CommitLocalChange(database, new MGameAssetJournalEntry(EJournalEntryType.RemoveTag, InTag, InAssetFullName), true);
	}
}
