// Source control: fills a Perforce provider's server, user and workspace strings from the command
// line and runs connect, then disconnect, printing each result, the provider's flags and the
// command's error messages. The server is a folder (its path is the port): create it to start it.
using System;
using System.Runtime.InteropServices;

internal static partial class Program
{
	/// <summary>perforce SERVER USER WORKSPACE [FLAGS]: FLAGS is the provider's flags word to start with (4 disables every command).</summary>
	private static unsafe int RunPerforce(string[] args)
	{
		if (args.Length < 3)
		{
			Console.WriteLine("usage: EditorHost perforce <server (depot folder)> <user> <workspace> [flags]");
			return 2;
		}
		FPerforceSourceControlProvider* Provider = (FPerforceSourceControlProvider*)Marshal.AllocHGlobal(sizeof(FPerforceSourceControlProvider));
		*Provider = default(FPerforceSourceControlProvider);
		Provider->Flags = (args.Length > 3) ? int.Parse(args[3]) : 0;
		Module1.SetFString(Module1.GetPrimaryStringField(Provider), args[0]);
		Module1.SetFString(Module1.GetSecondaryStringField(Provider), args[1]);
		Module1.SetFString(Module1.GetTertiaryStringField(Provider), args[2]);
		int ExitCode = 0;
		foreach (ESourceControlOperation Operation in new[] { ESourceControlOperation.Source_Control_Operation_ConnectSCC, ESourceControlOperation.Source_Control_Operation_DisconnectSCC })
		{
			FSourceControlCommand Command = default(FSourceControlCommand);
			Command.Operation = Operation;
			uint Result = Module1.ExecutePerforceCommand(Provider, &Command);
			// The host updates the provider's enabled flag after a command that succeeded.
			if (Result != 0)
			{
				Module1.UpdateProviderEnabledFlag(Provider, &Command);
			}
			Console.WriteLine("{0}: result {1}, flags 0x{2:X}", Operation, Result, Provider->Flags);
			foreach (string Message in Module1.ConvertFStringArrayToList(&Command.ErrorMessages))
			{
				Console.WriteLine("  error: {0}", Message);
			}
			Module1.DestroyFStringArray(&Command.ErrorMessages);
			ExitCode = (Result != 0) ? ExitCode : 1;
		}
		Module1.DestroyFString(Module1.GetPrimaryStringField(Provider));
		Module1.DestroyFString(Module1.GetSecondaryStringField(Provider));
		Module1.DestroyFString(Module1.GetTertiaryStringField(Provider));
		Marshal.FreeHGlobal((IntPtr)Provider);
		return ExitCode;
	}
}
