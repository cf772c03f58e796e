/*
 * Opens a P4API connection from a server, user and workspace, taken either from a native provider
 * object or from strings passed in. Commands go through RunCommand, which returns a P4RecordSet
 * and collects errors into a native string array.
 */
using System;
using System.Runtime.InteropServices;
using P4API;

internal unsafe partial class FPerforceNET : IDisposable
{
	protected P4Connection Connection;
	protected FPerforceSourceControlProvider* SourceControlProvider;
	protected uint bEstablishedConnnection = 0;

	public FPerforceNET( FPerforceSourceControlProvider* InSourceControlProvider )
	{
		string Server, User, Workspace;
		SourceControlProvider = InSourceControlProvider;

		// The three FStrings are read at fixed byte offsets inside the native provider, so the
		// provider's layout must match these offsets.
		Server = Module1.ConvertFStringToString( (FString*)( ( (byte*)InSourceControlProvider ) + 8 ) );
		User = Module1.ConvertFStringToString( (FString*)( ( (byte*)InSourceControlProvider ) + 20 ) );
		Workspace = Module1.ConvertFStringToString( (FString*)( ( (byte*)InSourceControlProvider ) + 32 ) );
		EstablishConnection( Server, User, Workspace );

	}

	/// <summary>
	/// With no workspace, the connection is made with a null workspace and no provider pointer.
	/// </summary>
	public FPerforceNET( String InServerName, String InUserName )
	{
		String Workspace = null;
		SourceControlProvider = null;
		EstablishConnection( InServerName, InUserName, Workspace );
	}

	/// <summary>
	/// Shorthand overload that allows one connection attempt and one command retry before handing
	/// off to the full overload.
	/// </summary>
	protected P4API.P4RecordSet RunCommand( FString* InCommand, FStringArray* InParameters, FStringArray* OutErrorMessage )
	{
		uint InOutFailedToConnectCount = 1;
		uint InFailedToRunCommandRetryCount = 1;
		return RunCommand( InCommand, InParameters, OutErrorMessage, InOutFailedToConnectCount, InFailedToRunCommandRetryCount );
	}

#region IDisposable Members

	/// <summary>
	/// Only the managed path does anything. A call with false, such as one from a finalizer,
	/// releases nothing.
	/// </summary>
	protected virtual void Dispose( [MarshalAs( UnmanagedType.U1 )] bool bDisposing )
	{
		if( bDisposing == true )
		{
			// here we dispose of all managed members
			DisposeManaged();
		}
	}

	public void Dispose()
	{
		Dispose( true );
		GC.SuppressFinalize( this );
	}

#endregion IDisposable Members
}
