// Stand-in for the P4API client library's exceptions.
using System;

namespace P4API.Exceptions
{
	/// <summary>Base of the library's exceptions; a command that can't reach the server throws it.</summary>
	public class P4APIExceptions : Exception
	{
		public P4APIExceptions(string Message) : base(Message)
		{
		}
	}

	/// <summary>Connect found no server at the port.</summary>
	public class PerforceInitializationError : P4APIExceptions
	{
		public PerforceInitializationError(string Message) : base(Message)
		{
		}
	}

	/// <summary>A command was run on a connection that isn't open.</summary>
	public class ServerNotConnected : P4APIExceptions
	{
		public ServerNotConnected(string Message) : base(Message)
		{
		}
	}
}
