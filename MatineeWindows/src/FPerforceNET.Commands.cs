using System;
using P4API;
using P4API.Exceptions;

internal unsafe partial class FPerforceNET
{
	/// <summary>
	/// Runs one command of the provider: ConnectSCC asks the server for its info through the
	/// connection and succeeds when it answers without errors; DisconnectSCC closes the connection.
	/// Returns 1 on success and 0 otherwise; the messages of what failed go to the command's error
	/// list.
	/// </summary>
	public uint ExecuteCommand( FSourceControlCommand* InCommand )
	{
		uint Result = 0;
		switch( InCommand->Operation )
		{
			case ESourceControlOperation.Source_Control_Operation_ConnectSCC:
			{
				FString Command = default( FString );
				FStringArray Parameters = default( FStringArray );
				Module1.SetFString( &Command, "info" );
				P4RecordSet Records = RunCommand( &Command, &Parameters, &InCommand->ErrorMessages );
				Module1.DestroyFString( &Command );
				Result = ( Records != null && !Records.HasErrors() ) ? 1u : 0u;
				break;
			}
			case ESourceControlOperation.Source_Control_Operation_DisconnectSCC:
			{
				Connection.Disconnect();
				bEstablishedConnnection = 0;
				Result = 1;
				break;
			}
		}
		return Result;
	}

	/// <summary>
	/// Makes the connection from the server (port), user and workspace, and connects. A failed
	/// connect leaves bEstablishedConnnection at 0; RunCommand then reconnects as its count allows.
	/// </summary>
	protected void EstablishConnection( String InServerName, String InUserName, String InWorkspace )
	{
		Connection = new P4Connection();
		Connection.Port = InServerName;
		Connection.User = InUserName;
		Connection.Client = InWorkspace;
		bEstablishedConnnection = Connect( null ) ? 1u : 0u;
	}

	/// <summary>
	/// Connects; on failure adds the server's messages, one per line, to OutErrorMessage when it is
	/// given.
	/// </summary>
	protected bool Connect( FStringArray* OutErrorMessage )
	{
		try
		{
			Connection.Connect();
			return true;
		}
		catch( P4APIExceptions Ex )
		{
			if( OutErrorMessage != null )
			{
				AddErrorMessages( OutErrorMessage, Ex.Message.Split( '\n' ) );
			}
			return false;
		}
	}

	/// <summary>
	/// Runs a command and returns its records, or null when it couldn't be run. While the connection
	/// is down it reconnects, at most InOutFailedToConnectCount times in all; a run that throws drops
	/// the connection and is tried again, at most InFailedToRunCommandRetryCount times. Every failure
	/// and the server's errors for the command are added to OutErrorMessage.
	/// </summary>
	protected P4RecordSet RunCommand( FString* InCommand, FStringArray* InParameters, FStringArray* OutErrorMessage, uint InOutFailedToConnectCount, uint InFailedToRunCommandRetryCount )
	{
		P4RecordSet Records = null;
		String Command = Module1.ConvertFStringToString( InCommand );
		String[] Parameters = Module1.ConvertFStringArrayToList( InParameters ).ToArray();
		uint RunRetryCount = 0;
		while( Records == null )
		{
			if( bEstablishedConnnection == 0 )
			{
				if( InOutFailedToConnectCount == 0 )
				{
					break;
				}
				InOutFailedToConnectCount--;
				bEstablishedConnnection = Connect( OutErrorMessage ) ? 1u : 0u;
				continue;
			}
			try
			{
				Records = Connection.Run( Command, Parameters );
			}
			catch( P4APIExceptions Ex )
			{
				AddErrorMessages( OutErrorMessage, Ex.Message.Split( '\n' ) );
				Connection.Disconnect();
				bEstablishedConnnection = 0;
				if( RunRetryCount == InFailedToRunCommandRetryCount )
				{
					break;
				}
				RunRetryCount++;
			}
		}
		if( Records != null )
		{
			AddErrorMessages( OutErrorMessage, Records.Errors );
		}
		return Records;
	}

	protected static void AddErrorMessages( FStringArray* OutErrorMessage, String[] Messages )
	{
		foreach( String Message in Messages )
		{
			Module1.AddFStringArrayItem( OutErrorMessage, Message );
		}
	}

	protected void DisposeManaged()
	{
		if( Connection != null )
		{
			Connection.Dispose();
			Connection = null;
		}
		bEstablishedConnnection = 0;
	}
}
