using System;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace UnrealEd.ContentBrowser
{
	#region Enums

	#region EJournalEntryType

	/// <summary>
	/// Enumerates the types of different tags.
	/// </summary>
	enum EJournalEntryType
	{
		/// <summary>
		/// Indicates an invalid tag.
		/// </summary>
		Invalid,

		/// <summary>
		/// Indicates that an entire tag was appended to an object.
		/// </summary>
		AddTag,

		/// <summary>
		/// Indicates that an entire tag was removed from an object.
		/// </summary>
		RemoveTag,

		/// <summary>
		/// Indicates that an entire tag was created.
		/// </summary>
		CreateTag,

		/// <summary>
		/// Indicates that an entire tag was destroyed.
		/// </summary>
		DestroyTag
	}

	#endregion EJournalEntryType

	#region ESystemTagType

	/// <summary>
	/// Enumerates the system tag types.
	/// </summary>
	/// <remarks>
	/// System tags are not stored on the object itself.
	/// </remarks>
	enum ESystemTagType
	{
		/// <summary>
		/// Indicates the tag is invalid, or not a system tag.
		/// </summary>
		Invalid = 0,

		/// <summary>
		/// Indicates the object type.
		/// </summary>
		ObjectType = 1,

		/// <summary>
		/// Indicates in which outermost package the object is located.
		/// </summary>
		OutermostPackage = 2,

		/// <summary>
		/// Indicates whether the object is part of a shared collection.
		/// </summary>
		SharedCollection = 3,

		/// <summary>
		/// Indicates whether the object is part of a private collection.
		/// </summary>
		PrivateCollection = 4,

		/// <summary>
		/// Indicates whether the object is part of a local collection.
		/// </summary>
		LocalCollection = 5,

		/// <summary>
		/// Indicates whether the object is un-verified.
		/// </summary>
		Unverified = 6,

		/// <summary>
		/// Indicates whether the object is a ghost copy.
		/// </summary>
		Ghost = 7,

		/// <summary>
		/// Indicates whether the object is an archetype.
		/// </summary>
		Archetype = 8,

		/// <summary>
		/// Indicates the date when the object was indexed by the asset tracker.
		/// </summary>
		DateAdded = 9,

		/// <summary>
		/// Indicates whether the object is quarantined.
		/// </summary>
		Quarantined = 10,
	}

	#endregion ESystemTagType

	#region EContentBrowserQueryState

	/// <summary>
	/// The states of one asset query, in the order a query moves through them. It starts at Idle,
	/// sends the query, gathers the results, then adds loaded assets, adds unloaded assets and
	/// removes assets that went missing. Idle is the default value, so a field of this type starts
	/// out with no query set up.
	/// </summary>
	internal enum EContentBrowserQueryState
	{
		/// <summary>
		/// No query has been set up.
		/// </summary>
		Idle,

		/// <summary>
		/// Query needs to be re-created and a new Asset Tracker query sent to the server.
		/// </summary>
		StartNewQuery,

		/// <summary>
		/// A query has been sent to the server, objects need to be compiled out of the query results.
		/// </summary>
		GatherObjects,

		/// <summary>
		/// Objects that were loaded and remained to add to the asset list should be added to the master object collection.
		/// </summary>
		AddLoadedAssets,

		/// <summary>
		/// Objects that were still unloaded and remained to add to the asset list should be added to the master object collection.
		/// </summary>
		AddNonLoadedAssets,

		/// <summary>
		/// Objects that were loaded previously but got unloaded before we could add them, and which remained to add to the asset list, should be removed.
		/// </summary>
		RemoveMissingAssets,
	}

	/// <summary>
	/// These are bit flags, but Amortizing and QuickUpdate contradict each other, so a value is
	/// expected to hold at most one of them. Any new member needs its own unused bit, for example 1
	/// &lt;&lt; 2, so it can combine without clashing.
	/// </summary>
	[System.Flags]
	internal enum QueryUpdateMode
	{
		/// <summary>
		/// Zero means neither flag is set, so no update mode has been chosen. A bit test against
		/// None is always false, so compare the whole value to None instead of using HasFlag.
		/// </summary>
		None = 0,

		/// <summary>
		/// Process the given query slowly in game so it doesn't impact(freeze) the editor
		/// </summary>
		Amortizing = 1 << 0,

		/// <summary>
		/// Process the whole query as quick as possible, no amortizing
		/// </summary>
		QuickUpdate = 1 << 1,
	}

	#endregion EContentBrowserQueryState

	#endregion Enums
}
