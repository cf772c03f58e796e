// Stand-in for the SQL server that holds the shared game asset journal: it listens on 127.0.0.1
// and answers the part of the server's wire protocol (TDS 7.4) that System.Data.SqlClient uses to
// log in, run SQL batches and sp_executesql requests, and begin, commit and roll back
// transactions. Its one table is made from the CREATE TABLE file given on the command line.
// Usage: SqlServer <port> <create-table.sql>
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

/// <summary>
/// Listens on the loopback address only and serves a single in-memory table built from a CREATE
/// TABLE file, with each connection on its own background thread; unlike SQL Server, it has no
/// databases, users or other tables, and its rows are lost when it stops.
/// </summary>
internal static class Program
{
	private static int Main(string[] args)
	{
		if (args.Length != 2)
		{
			Console.WriteLine("usage: SqlServer <port> <create-table.sql>");
			return 2;
		}
		SqlTable table = new SqlTable(File.ReadAllText(args[1]));
		TcpListener listener = new TcpListener(IPAddress.Loopback, int.Parse(args[0]));
		listener.Start();
		Console.WriteLine("Listening on 127.0.0.1:" + args[0] + ", table " + table.Name);
		while (true)
		{
			Thread session = new Thread(new TdsSession(listener.AcceptTcpClient(), table).Run);
			session.IsBackground = true;
			session.Start();
		}
	}
}

/// <summary>One client connection: reads its requests and writes the server's answers.</summary>
internal class TdsSession
{
	private const byte DoneError = 0x02, DoneCount = 0x10;

	/// <summary>The collation sent with nvarchar columns (Latin1_General, case-insensitive).</summary>
	private static readonly byte[] Collation = { 0x09, 0x04, 0xD0, 0x00, 0x34 };

	private static long LastTransaction;

	private TcpClient Client;

	private NetworkStream Stream;

	private SqlTable Table;

	/// <summary>The open transaction's rows (null while none is open) and its descriptor.</summary>
	private List<object[]> TransactionRows;

	private long Transaction;

	public TdsSession(TcpClient InClient, SqlTable InTable)
	{
		Client = InClient;
		Stream = InClient.GetStream();
		Table = InTable;
	}

	public void Run()
	{
		try
		{
			byte type;
			byte[] message;
			while ((message = ReadMessage(out type)) != null)
			{
				MemoryStream reply = new MemoryStream();
				BinaryWriter writer = new BinaryWriter(reply, Encoding.Unicode);
				BinaryReader reader = new BinaryReader(new MemoryStream(message), Encoding.Unicode);
				try
				{
					switch (type)
					{
						case 0x12: PreLogin(writer); break;
						case 0x10: Login(writer); break;
						case 0x01: SkipAllHeaders(reader); Execute(new string(reader.ReadChars(message.Length)), new Dictionary<string, object>(), writer); break;
						case 0x03: SkipAllHeaders(reader); Rpc(reader, writer); break;
						case 0x0E: SkipAllHeaders(reader); TransactionRequest(reader, writer); break;
						default: throw new NotSupportedException("Request type " + type + " is not supported.");
					}
				}
				catch (Exception e) when (e is ArgumentException || e is NotSupportedException || e is FormatException || e is InvalidOperationException || e is EndOfStreamException)
				{
					reply.SetLength(0);
					WriteError(writer, e.Message);
					WriteDone(writer, DoneError, 0);
				}
				WriteMessage(reply.ToArray());
			}
		}
		catch (IOException)
		{
		}
		finally
		{
			Client.Close();
		}
	}

	/// <summary>A whole message (its packets joined), or null once the client closed the connection.</summary>
	private byte[] ReadMessage(out byte OutType)
	{
		MemoryStream message = new MemoryStream();
		byte[] header = new byte[8];
		OutType = 0;
		do
		{
			if (!ReadFully(header, header.Length))
			{
				return null;
			}
			OutType = header[0];
			byte[] body = new byte[((header[2] << 8) | header[3]) - 8];
			if (!ReadFully(body, body.Length))
			{
				return null;
			}
			message.Write(body, 0, body.Length);
		}
		while ((header[1] & 0x01) == 0);
		return message.ToArray();
	}

	private bool ReadFully(byte[] Buffer, int Count)
	{
		int done = 0;
		while (done < Count)
		{
			int read = Stream.Read(Buffer, done, Count - done);
			if (read == 0)
			{
				return false;
			}
			done += read;
		}
		return true;
	}

	/// <summary>Sends the answer as tabular result packets of at most 4096 bytes.</summary>
	private void WriteMessage(byte[] Message)
	{
		int offset = 0;
		byte packet = 1;
		do
		{
			int length = Math.Min(Message.Length - offset, 4096 - 8);
			bool bLast = offset + length == Message.Length;
			byte[] header = { 0x04, (byte)(bLast ? 0x01 : 0x00), (byte)((length + 8) >> 8), (byte)(length + 8), 0, 0, packet++, 0 };
			Stream.Write(header, 0, header.Length);
			Stream.Write(Message, offset, length);
			offset += length;
		}
		while (offset < Message.Length);
	}

	/// <summary>Version 0, encryption not supported, no instance, no MARS.</summary>
	private void PreLogin(BinaryWriter Writer)
	{
		byte[] options = { 0x00, 0, 21, 0, 6, 0x01, 0, 27, 0, 1, 0x02, 0, 28, 0, 1, 0x04, 0, 29, 0, 1, 0xFF };
		Writer.Write(options);
		Writer.Write(new byte[] { 16, 0, 0, 0, 0, 0, 2, 0, 0 });
	}

	/// <summary>Any login is taken: the collation (ENVCHANGE 7), LOGINACK with TDS 7.4, then DONE.</summary>
	private void Login(BinaryWriter Writer)
	{
		string name = "SqlServer stand-in";
		Writer.Write(new byte[] { 0xE3, 8, 0, 7, 5 });
		Writer.Write(Collation);
		Writer.Write((byte)0);
		Writer.Write((byte)0xAD);
		Writer.Write((ushort)(1 + 4 + 1 + name.Length * 2 + 4));
		Writer.Write(new byte[] { 1, 0x74, 0x00, 0x00, 0x04 });
		WriteBVarChar(Writer, name);
		Writer.Write(new byte[] { 16, 0, 0, 0 });
		WriteDone(Writer, 0, 0);
	}

	private static void SkipAllHeaders(BinaryReader Reader)
	{
		Reader.BaseStream.Position = Reader.ReadInt32();
	}

	/// <summary>sp_executesql (procedure 10, or by name): @stmt, @params, then the statement's parameters.</summary>
	private void Rpc(BinaryReader Reader, BinaryWriter Writer)
	{
		ushort nameLength = Reader.ReadUInt16();
		string procedure = (nameLength == 0xFFFF) ? ((Reader.ReadUInt16() == 10) ? "sp_executesql" : "") : new string(Reader.ReadChars(nameLength));
		if (!string.Equals(procedure, "sp_executesql", StringComparison.OrdinalIgnoreCase))
		{
			// Only sp_executesql is known here; SQL Server would run other stored procedures that
			// exist on it.
			throw new NotSupportedException("Could not find stored procedure '" + procedure + "'.");
		}
		Reader.ReadUInt16();
		List<object> values = new List<object>();
		Dictionary<string, object> parameters = new Dictionary<string, object>(StringComparer.OrdinalIgnoreCase);
		while (Reader.BaseStream.Position < Reader.BaseStream.Length)
		{
			string name = new string(Reader.ReadChars(Reader.ReadByte()));
			Reader.ReadByte();
			object value = ReadValue(Reader);
			values.Add(value);
			parameters[name] = value;
		}
		Execute((string)values[0], parameters, Writer);
	}

	/// <summary>A parameter's TYPE_INFO and value: int (INTN) and nvarchar, as the client sends them.</summary>
	private static object ReadValue(BinaryReader Reader)
	{
		byte type = Reader.ReadByte();
		if (type == 0x26)
		{
			Reader.ReadByte();
			byte length = Reader.ReadByte();
			return (length == 0) ? null : (length == 8) ? (object)Reader.ReadInt64() : (length == 4) ? (object)Reader.ReadInt32() : (length == 2) ? (object)Reader.ReadInt16() : Reader.ReadByte();
		}
		if (type == 0xE7)
		{
			Reader.ReadUInt16();
			Reader.ReadBytes(Collation.Length);
			ushort length = Reader.ReadUInt16();
			return (length == 0xFFFF) ? null : new string(Reader.ReadChars(length / 2));
		}
		// Only the INTN and nvarchar parameter types are read; SQL Server accepts every type the
		// protocol defines.
		throw new NotSupportedException("Parameter type 0x" + type.ToString("X2") + " is not supported.");
	}

	/// <summary>Runs an INSERT or SELECT of the forms the journal client sends; anything else is an error.</summary>
	private void Execute(string Sql, Dictionary<string, object> Parameters, BinaryWriter Writer)
	{
		Match insert = Regex.Match(Sql, @"^\s*INSERT\s+INTO\s+(\w+)\s*\(([^)]*)\)\s*VALUES\s*\(([^)]*)\)\s*;?\s*$", RegexOptions.IgnoreCase);
		Match select = Regex.Match(Sql, @"^\s*SELECT\s+(.+?)\s+FROM\s+(\w+)(?:\s+ORDER\s+BY\s+(\w+))?\s*;?\s*$", RegexOptions.IgnoreCase | RegexOptions.Singleline);
		if (insert.Success)
		{
			List<object[]> rows = new List<object[]> { Table.Insert(insert, Parameters) };
			if (TransactionRows != null)
			{
				TransactionRows.AddRange(rows);
			}
			else
			{
				Table.Store(rows);
			}
			WriteDone(Writer, DoneCount, 1);
		}
		else if (select.Success)
		{
			List<int> columns;
			List<object[]> rows = Table.Select(select, out columns);
			Writer.Write((byte)0x81);
			Writer.Write((ushort)columns.Count);
			foreach (int column in columns)
			{
				Writer.Write(0);
				Writer.Write((ushort)0x0001);
				if (Table.Columns[column].bInt)
				{
					Writer.Write(new byte[] { 0x26, 4 });
				}
				else
				{
					Writer.Write((byte)0xE7);
					Writer.Write((ushort)(Table.Columns[column].MaxLength * 2));
					Writer.Write(Collation);
				}
				WriteBVarChar(Writer, Table.Columns[column].Name);
			}
			foreach (object[] row in rows)
			{
				Writer.Write((byte)0xD1);
				foreach (int column in columns)
				{
					object value = row[column];
					if (Table.Columns[column].bInt)
					{
						Writer.Write((byte)((value == null) ? 0 : 4));
						if (value != null)
						{
							Writer.Write((int)value);
						}
					}
					else
					{
						byte[] text = (value == null) ? null : Encoding.Unicode.GetBytes((string)value);
						Writer.Write((ushort)((text == null) ? 0xFFFF : text.Length));
						if (text != null)
						{
							Writer.Write(text);
						}
					}
				}
			}
			WriteDone(Writer, DoneCount, rows.Count);
		}
		else
		{
			// SQL Server runs any T-SQL batch, but here only the INSERT and SELECT forms matched
			// above run. There is no WHERE, join, UPDATE or DELETE, and anything else comes back
			// as an error.
			throw new NotSupportedException("The SQL server stand-in does not run this statement: " + Sql);
		}
	}

	/// <summary>Begin (5), commit (7) and rollback (8): the rows of a transaction are stored once it commits.</summary>
	private void TransactionRequest(BinaryReader Reader, BinaryWriter Writer)
	{
		ushort request = Reader.ReadUInt16();
		if (request == 5 && TransactionRows == null)
		{
			TransactionRows = new List<object[]>();
			Transaction = Interlocked.Increment(ref LastTransaction);
			WriteTransactionChange(Writer, 8, Transaction, 0);
		}
		else if ((request == 7 || request == 8) && TransactionRows != null)
		{
			if (request == 7)
			{
				Table.Store(TransactionRows);
			}
			TransactionRows = null;
			WriteTransactionChange(Writer, (byte)((request == 7) ? 9 : 10), 0, Transaction);
		}
		else
		{
			throw new InvalidOperationException("Transaction request " + request + " does not match the connection's transaction.");
		}
		WriteDone(Writer, 0, 0);
	}

	/// <summary>ENVCHANGE of a transaction: the new and old 8-byte descriptors (0 for none).</summary>
	private static void WriteTransactionChange(BinaryWriter Writer, byte Type, long NewDescriptor, long OldDescriptor)
	{
		Writer.Write((byte)0xE3);
		Writer.Write((ushort)(1 + ((NewDescriptor != 0) ? 9 : 1) + ((OldDescriptor != 0) ? 9 : 1)));
		Writer.Write(Type);
		foreach (long descriptor in new long[] { NewDescriptor, OldDescriptor })
		{
			Writer.Write((byte)((descriptor != 0) ? 8 : 0));
			if (descriptor != 0)
			{
				Writer.Write(descriptor);
			}
		}
	}

	/// <summary>ERROR token: number 50000, class 16.</summary>
	private static void WriteError(BinaryWriter Writer, string Text)
	{
		// Every failure goes out under this one number and class, whereas SQL Server gives each
		// kind of error its own number, so a client telling errors apart by number sees them all
		// alike here.
		string server = "SqlServer stand-in";
		Writer.Write((byte)0xAA);
		Writer.Write((ushort)(4 + 1 + 1 + 2 + Text.Length * 2 + 1 + server.Length * 2 + 1 + 4));
		Writer.Write(50000);
		Writer.Write((byte)1);
		Writer.Write((byte)16);
		Writer.Write((ushort)Text.Length);
		Writer.Write(Encoding.Unicode.GetBytes(Text));
		WriteBVarChar(Writer, server);
		WriteBVarChar(Writer, "");
		Writer.Write(1);
	}

	private static void WriteDone(BinaryWriter Writer, ushort Status, long RowCount)
	{
		Writer.Write((byte)0xFD);
		Writer.Write(Status);
		Writer.Write((ushort)0);
		Writer.Write(RowCount);
	}

	private static void WriteBVarChar(BinaryWriter Writer, string Text)
	{
		Writer.Write((byte)Text.Length);
		Writer.Write(Encoding.Unicode.GetBytes(Text));
	}
}
