// Stand-in for the SQL server's storage: one table made from its CREATE TABLE statement, its
// IDENTITY column, the INSERT and SELECT forms that the game asset journal client sends, and the
// rows, kept in memory while the server runs.
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

internal class SqlColumn
{
	public string Name;

	/// <summary>True for int, false for nvarchar.</summary>
	public bool bInt;

	/// <summary>The nvarchar's length in characters.</summary>
	public int MaxLength;

	public bool bIdentity;
}

internal class SqlTable
{
	public string Name;

	public List<SqlColumn> Columns = new List<SqlColumn>();

	private List<object[]> Rows = new List<object[]>();

	private int NextIdentity;

	private int IdentityIncrement;

	/// <summary>Makes the table that a CREATE TABLE statement describes (int and nvarchar(n) columns, one IDENTITY).</summary>
	public SqlTable(string CreateStatement)
	{
		string text = Regex.Replace(CreateStatement, "--[^\n]*", "");
		Match create = Regex.Match(text, @"CREATE\s+TABLE\s+(\w+)\s*\((.*)\)\s*;?\s*$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
		if (!create.Success)
		{
			throw new FormatException("No CREATE TABLE statement.");
		}
		Name = create.Groups[1].Value;
		foreach (string definition in Regex.Split(create.Groups[2].Value, @",(?![^(]*\))"))
		{
			Match column = Regex.Match(definition.Trim(), @"^(\w+)\s+(int|nvarchar\s*\(\s*(\d+)\s*\))(.*)$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
			if (!column.Success)
			{
				throw new FormatException("Column type not known: " + definition.Trim());
			}
			SqlColumn result = new SqlColumn();
			result.Name = column.Groups[1].Value;
			result.bInt = column.Groups[3].Value.Length == 0;
			result.MaxLength = result.bInt ? 0 : int.Parse(column.Groups[3].Value);
			Match identity = Regex.Match(column.Groups[4].Value, @"IDENTITY\s*\(\s*(-?\d+)\s*,\s*(-?\d+)\s*\)", RegexOptions.IgnoreCase);
			if (identity.Success)
			{
				result.bIdentity = true;
				NextIdentity = int.Parse(identity.Groups[1].Value);
				IdentityIncrement = int.Parse(identity.Groups[2].Value);
			}
			Columns.Add(result);
		}
	}

	private int FindColumn(string ColumnName)
	{
		for (int index = 0; index < Columns.Count; index++)
		{
			if (string.Equals(Columns[index].Name, ColumnName.Trim(), StringComparison.OrdinalIgnoreCase))
			{
				return index;
			}
		}
		throw new ArgumentException("Invalid column name '" + ColumnName.Trim() + "'.");
	}

	private void CheckTableName(string TableName)
	{
		if (!string.Equals(TableName, Name, StringComparison.OrdinalIgnoreCase))
		{
			throw new ArgumentException("Invalid object name '" + TableName + "'.");
		}
	}

	/// <summary>
	/// INSERT INTO table (cols) VALUES (@params): the new row, its IDENTITY column assigned. The
	/// caller stores it now or once its transaction commits.
	/// </summary>
	public object[] Insert(Match Statement, Dictionary<string, object> Parameters)
	{
		CheckTableName(Statement.Groups[1].Value);
		string[] names = Statement.Groups[2].Value.Split(',');
		string[] values = Statement.Groups[3].Value.Split(',');
		if (names.Length != values.Length)
		{
			throw new ArgumentException("The INSERT statement has not as many columns as values.");
		}
		object[] row = new object[Columns.Count];
		for (int index = 0; index < names.Length; index++)
		{
			object value;
			if (!Parameters.TryGetValue(values[index].Trim(), out value))
			{
				throw new ArgumentException("Must declare the scalar variable \"" + values[index].Trim() + "\".");
			}
			int column = FindColumn(names[index]);
			row[column] = (value == null) ? null : Columns[column].bInt ? (object)Convert.ToInt32(value) : Convert.ToString(value);
		}
		lock (Rows)
		{
			for (int index = 0; index < Columns.Count; index++)
			{
				if (Columns[index].bIdentity)
				{
					row[index] = NextIdentity;
					NextIdentity += IdentityIncrement;
				}
			}
		}
		return row;
	}

	public void Store(List<object[]> NewRows)
	{
		lock (Rows)
		{
			Rows.AddRange(NewRows);
		}
	}

	/// <summary>SELECT cols FROM table [ORDER BY col]: the column indexes and the stored rows, in order.</summary>
	public List<object[]> Select(Match Statement, out List<int> OutColumns)
	{
		CheckTableName(Statement.Groups[2].Value);
		OutColumns = new List<int>();
		foreach (string name in Statement.Groups[1].Value.Split(','))
		{
			OutColumns.Add(FindColumn(name));
		}
		List<object[]> result;
		lock (Rows)
		{
			result = new List<object[]>(Rows);
		}
		if (Statement.Groups[3].Success)
		{
			int order = FindColumn(Statement.Groups[3].Value);
			// A stable sort: rows with the same key keep the order they were stored in.
			List<KeyValuePair<IComparable, int>> keys = new List<KeyValuePair<IComparable, int>>();
			for (int index = 0; index < result.Count; index++)
			{
				keys.Add(new KeyValuePair<IComparable, int>((IComparable)result[index][order], index));
			}
			keys.Sort(CompareKeys);
			List<object[]> sorted = new List<object[]>();
			foreach (KeyValuePair<IComparable, int> key in keys)
			{
				sorted.Add(result[key.Value]);
			}
			result = sorted;
		}
		return result;
	}

	private static int CompareKeys(KeyValuePair<IComparable, int> A, KeyValuePair<IComparable, int> B)
	{
		int result = (A.Key == null) ? ((B.Key == null) ? 0 : -1) : ((B.Key == null) ? 1 : A.Key.CompareTo(B.Key));
		return (result != 0) ? result : A.Value.CompareTo(B.Value);
	}
}
