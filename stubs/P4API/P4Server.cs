// Stand-in for the Perforce server the client library talks to: a folder on this machine stands
// for the depot, and the folder's path is the server's port. The server is "running" while the
// folder exists (create it to start the server, remove it to stop it). It answers commands from
// the folder and the connection's settings.
using System;
using System.IO;

namespace P4API
{
	internal static class P4Server
	{
		public static bool IsRunning(string Port)
		{
			return !string.IsNullOrEmpty(Port) && Directory.Exists(Port);
		}

		/// <summary>
		/// Answers "info" with the connection's user and client and the server's root and date;
		/// any other command gets the server's "unknown command" error.
		/// </summary>
		public static P4RecordSet Run(P4Connection Connection, string Command, string[] Args)
		{
			var Result = new P4RecordSet();
			if (Command == "info")
			{
				var Info = new P4Record();
				Info.Fields["userName"] = Connection.User;
				Info.Fields["clientName"] = string.IsNullOrEmpty(Connection.Client) ? "*unknown*" : Connection.Client;
				Info.Fields["serverAddress"] = Connection.Port;
				Info.Fields["serverRoot"] = Path.GetFullPath(Connection.Port);
				Info.Fields["serverDate"] = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss zzz");
				Result.RecordList.Add(Info);
			}
			else
			{
				Result.ErrorList.Add(string.Format("Unknown command '{0}'.  Try 'p4 help' for info.", Command));
			}
			return Result;
		}
	}
}
