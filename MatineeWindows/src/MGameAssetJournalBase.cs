/*
 * Abstract journal for game asset entries. SendJournalEntry wraps a single entry in a one-element
 * list, so subclasses implement only batch sending and querying.
 */
using System.Collections.Generic;

internal abstract class MGameAssetJournalBase
{
	public bool SendJournalEntry(MGameAssetJournalEntry JournalEntry)
	{
		List<MGameAssetJournalEntry> JournalEntries = new List<MGameAssetJournalEntry>(1);
		JournalEntries.Add(JournalEntry);
		return SendJournalEntries(JournalEntries);
	}

	public abstract bool QueryJournalEntries(out List<MGameAssetJournalEntry> OutJournalEntries);

	public abstract bool SendJournalEntries(List<MGameAssetJournalEntry> JournalEntries);
}
