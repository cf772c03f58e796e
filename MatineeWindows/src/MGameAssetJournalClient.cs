/*
 * Keeps the game asset journal in a SQL Server table through the one connection held in
 * Connection. QueryJournalEntries and SendJournalEntries run their commands on the connection that
 * Connect opened. Each method reports failure by returning false and leaving the exception message
 * in LastError. Entries come back in EntryId order and are written as parameterized inserts inside
 * one transaction.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;

/// <summary>
/// The game asset journal shared through a SQL server: the GameAssetJournal table
/// (MatineeWindows/sql/GameAssetJournal.sql), one row a change, in the order of EntryId.
/// </summary>
internal class MGameAssetJournalClient : MGameAssetJournalBase
{
	private MarshalSupport.SqlConnectionHandle Connection = new MarshalSupport.SqlConnectionHandle();

	/// <summary>Why the last operation on the server failed.</summary>
	public string LastError;

	public bool Connect(string InConnectionString)
	{
		try
		{
			Connection.reset(new SqlConnection(InConnectionString));
			Connection.GetConnection().Open();
			return true;
		}
		catch (Exception e) when (e is SqlException || e is ArgumentException || e is InvalidOperationException)
		{
			LastError = e.Message;
			// Clears the handle after the connection failed to open, so no failed connection is
			// kept.
			Connection.reset();
			return false;
		}
	}

	public override bool QueryJournalEntries(out List<MGameAssetJournalEntry> OutJournalEntries)
	{
		OutJournalEntries = new List<MGameAssetJournalEntry>();
		try
		{
			using (SqlCommand command = new SqlCommand("SELECT EntryType, Tag, AssetFullName FROM GameAssetJournal ORDER BY EntryId", Connection.GetConnection()))
			using (SqlDataReader reader = command.ExecuteReader())
			{
				while (reader.Read())
				{
					// Column indexes follow the SELECT list: 0 is EntryType, cast back to the
					// enum, 1 is Tag and 2 is AssetFullName.
					OutJournalEntries.Add(new MGameAssetJournalEntry((EJournalEntryType)reader.GetInt32(0), reader.GetString(1), reader.GetString(2)));
				}
			}
			return true;
		}
		catch (SqlException e)
		{
			LastError = e.Message;
			return false;
		}
	}

	/// <summary>Adds the entries in one transaction: all of them or none.</summary>
	public override bool SendJournalEntries(List<MGameAssetJournalEntry> JournalEntries)
	{
		try
		{
			using (SqlTransaction transaction = Connection.GetConnection().BeginTransaction())
			{
				foreach (MGameAssetJournalEntry entry in JournalEntries)
				{
					using (SqlCommand command = new SqlCommand("INSERT INTO GameAssetJournal (EntryType, Tag, AssetFullName) VALUES (@EntryType, @Tag, @AssetFullName)", Connection.GetConnection(), transaction))
					{
						// Stored as the enum's integer value, which QueryJournalEntries casts
						// back.
						command.Parameters.AddWithValue("@EntryType", (int)entry.Type);
						command.Parameters.AddWithValue("@Tag", entry.Tag);
						command.Parameters.AddWithValue("@AssetFullName", entry.AssetFullName);
						command.ExecuteNonQuery();
					}
				}
				// Reached only when every insert succeeded. If an insert throws, leaving the using
				// block disposes the uncommitted transaction, which rolls back the earlier
				// inserts.
				transaction.Commit();
			}
			return true;
		}
		catch (SqlException e)
		{
			LastError = e.Message;
			return false;
		}
	}
}
