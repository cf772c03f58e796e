// Stand-in for the P4API client library's command results: the records a command returns, each a
// set of named fields, and the server's error messages.
using System.Collections.Generic;

namespace P4API
{
	public class P4Record
	{
		public readonly Dictionary<string, string> Fields = new Dictionary<string, string>();

		public string this[string Key]
		{
			get { return Fields[Key]; }
		}
	}

	public class P4RecordSet
	{
		internal readonly List<P4Record> RecordList = new List<P4Record>();
		internal readonly List<string> ErrorList = new List<string>();

		public P4Record[] Records
		{
			get { return RecordList.ToArray(); }
		}

		public string[] Errors
		{
			get { return ErrorList.ToArray(); }
		}

		public bool HasErrors()
		{
			return ErrorList.Count > 0;
		}
	}
}
