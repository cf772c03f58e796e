using System;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// The game asset journal kept in a file on this machine, oldest change first, one a line:
/// the entry type's name, the tag and the asset, separated by tabs.
/// </summary>
internal class MGameAssetJournalFile : MGameAssetJournalBase
{
	private string FileName;

	/// <summary>Why the last operation on the file failed.</summary>
	public string LastError;

	public MGameAssetJournalFile(string InFileName)
	{
		FileName = InFileName;
	}

	/// <summary>Opens the file, creating it when missing, to find whether changes can be kept in it.</summary>
	public bool Open()
	{
		try
		{
			using (File.Open(FileName, FileMode.OpenOrCreate, FileAccess.ReadWrite))
			{
			}
			return true;
		}
		catch (Exception e) when (e is IOException || e is UnauthorizedAccessException || e is ArgumentException)
		{
			LastError = e.Message;
			return false;
		}
	}

	public override bool QueryJournalEntries(out List<MGameAssetJournalEntry> OutJournalEntries)
	{
		OutJournalEntries = new List<MGameAssetJournalEntry>();
		try
		{
			foreach (string line in File.ReadAllLines(FileName))
			{
				string[] fields = line.Split('\t');
				OutJournalEntries.Add(new MGameAssetJournalEntry((EJournalEntryType)Enum.Parse(typeof(EJournalEntryType), fields[0]), fields[1], fields[2]));
			}
			return true;
		}
		catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
		{
			LastError = e.Message;
			return false;
		}
	}

	public override bool SendJournalEntries(List<MGameAssetJournalEntry> JournalEntries)
	{
		try
		{
			List<string> lines = new List<string>();
			foreach (MGameAssetJournalEntry entry in JournalEntries)
			{
				lines.Add(entry.Type + "\t" + entry.Tag + "\t" + entry.AssetFullName);
			}
			File.AppendAllLines(FileName, lines);
			return true;
		}
		catch (Exception e) when (e is IOException || e is UnauthorizedAccessException)
		{
			LastError = e.Message;
			return false;
		}
	}
}
