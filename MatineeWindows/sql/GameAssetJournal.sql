-- The shared game asset journal that MGameAssetJournalClient reads and appends to: one row a change.
-- EntryType is EJournalEntryType: 1 AddTag, 2 RemoveTag, 3 CreateTag, 4 DestroyTag.
-- AssetFullName is empty for CreateTag and DestroyTag.
CREATE TABLE GameAssetJournal
(
	EntryId int IDENTITY(1, 1) PRIMARY KEY,
	EntryType int NOT NULL,
	Tag nvarchar(255) NOT NULL,
	AssetFullName nvarchar(1024) NOT NULL
);
