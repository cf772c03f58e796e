/// <summary>
/// One change to the game asset database as the journals keep it: its kind, the tag, and the
/// asset (empty for CreateTag and DestroyTag).
/// </summary>
internal class MGameAssetJournalEntry
{
	public EJournalEntryType Type;

	public string Tag;

	public string AssetFullName;

	public MGameAssetJournalEntry(EJournalEntryType InType, string InTag, string InAssetFullName)
	{
		Type = InType;
		Tag = InTag;
		AssetFullName = InAssetFullName;
	}
}
