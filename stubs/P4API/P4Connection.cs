// Stand-in for the P4API client library's connection: holds the settings (port, user, client),
// connects to the server that the port names and runs commands on it. The server here is
// P4Server: a folder on this machine whose path is the port.
using System;
using P4API.Exceptions;

namespace P4API
{
	public class P4Connection : IDisposable
	{
		private bool bConnected;

		/// <summary>The server's port (P4PORT): here, the path of the folder that stands for the depot.</summary>
		public string Port { get; set; }

		public string User { get; set; }

		/// <summary>The client workspace (P4CLIENT).</summary>
		public string Client { get; set; }

		/// <summary>Connects to the server that Port names; throws PerforceInitializationError with the reasons when it isn't there.</summary>
		public void Connect()
		{
			if (!P4Server.IsRunning(Port))
			{
				throw new PerforceInitializationError(string.Format("Connect to server failed; check $P4PORT.\nNo depot at '{0}'.", Port));
			}
			bConnected = true;
		}

		public void Disconnect()
		{
			bConnected = false;
		}

		/// <summary>
		/// Runs a command on the server. The server's complaints about the command come back in the
		/// record set's Errors; a connection that isn't open, or a server that has gone, throws.
		/// </summary>
		public P4RecordSet Run(string Command, params string[] Args)
		{
			if (!bConnected)
			{
				throw new ServerNotConnected("Not connected to the server.");
			}
			if (!P4Server.IsRunning(Port))
			{
				bConnected = false;
				throw new P4APIExceptions(string.Format("Lost the connection to the server at '{0}'.", Port));
			}
			return P4Server.Run(this, Command, Args);
		}

		public void Dispose()
		{
			Disconnect();
		}
	}
}
