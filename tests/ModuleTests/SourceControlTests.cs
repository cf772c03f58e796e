/*
 * Runs Perforce provider commands through Module1 against a temp folder used as the depot,
 * checking the result, the error messages and bit 1 of the provider's Flags, which connecting sets
 * and disconnecting clears.
 */
using System;
using System.IO;
using Xunit;

public unsafe class SourceControlTests
{
	// Fills the provider's server, user and workspace strings; the server is a depot folder.
	private static void FillProvider(FPerforceSourceControlProvider* Provider, string Server)
	{
		Module1.SetFString(Module1.GetPrimaryStringField(Provider), Server);
		Module1.SetFString(Module1.GetSecondaryStringField(Provider), "tester");
		Module1.SetFString(Module1.GetTertiaryStringField(Provider), "tester_ws");
	}

	/// <summary>
	/// Runs one operation with an otherwise default command; the returned result must equal the one
	/// stored in the command, and only a nonzero result updates the enabled flag, so a failed run
	/// leaves Flags as they were.
	/// </summary>
	private static uint Run(FPerforceSourceControlProvider* Provider, ESourceControlOperation Operation, out string[] Errors)
	{
		FSourceControlCommand Command = default(FSourceControlCommand);
		Command.Operation = Operation;
		uint Result = Module1.ExecutePerforceCommand(Provider, &Command);
		Assert.Equal((int)Result, Command.Result);
		if (Result != 0)
		{
			Module1.UpdateProviderEnabledFlag(Provider, &Command);
		}
		// The error list is copied into managed strings and then freed.
		Errors = Module1.ConvertFStringArrayToList(&Command.ErrorMessages).ToArray();
		Module1.DestroyFStringArray(&Command.ErrorMessages);
		return Result;
	}

	[Fact]
	public void ConnectAndDisconnectSetAndClearTheEnabledBit()
	{
		string Depot = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "depot-" + Guid.NewGuid())).FullName;
		FPerforceSourceControlProvider Provider = default(FPerforceSourceControlProvider);
		FillProvider(&Provider, Depot);

		Assert.Equal(1u, Run(&Provider, ESourceControlOperation.Source_Control_Operation_ConnectSCC, out string[] ConnectErrors));
		Assert.Empty(ConnectErrors);
		Assert.Equal(1, Provider.Flags & 1);
		Assert.Equal(1u, Run(&Provider, ESourceControlOperation.Source_Control_Operation_DisconnectSCC, out string[] DisconnectErrors));
		Assert.Equal(0, Provider.Flags & 1);
		Directory.Delete(Depot);
	}

	[Fact]
	public void DisabledProviderRunsNoCommand()
	{
		string Depot = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "depot-" + Guid.NewGuid())).FullName;
		FPerforceSourceControlProvider Provider = default(FPerforceSourceControlProvider);
		FillProvider(&Provider, Depot);
		// With Flags set to 4, connecting returns 0, reports no errors and leaves Flags at 4.
		Provider.Flags = 4;

		Assert.Equal(0u, Run(&Provider, ESourceControlOperation.Source_Control_Operation_ConnectSCC, out string[] Errors));
		Assert.Empty(Errors);
		Assert.Equal(4, Provider.Flags);
		Directory.Delete(Depot);
	}

	[Fact]
	public void ConnectToMissingServerFailsWithItsMessage()
	{
		// This folder is never created, so there is nothing to delete afterwards.
		string Missing = Path.Combine(Path.GetTempPath(), "no-depot-" + Guid.NewGuid());
		FPerforceSourceControlProvider Provider = default(FPerforceSourceControlProvider);
		FillProvider(&Provider, Missing);

		Assert.Equal(0u, Run(&Provider, ESourceControlOperation.Source_Control_Operation_ConnectSCC, out string[] Errors));
		Assert.Contains("No depot at '" + Missing + "'.", Errors);
		// Bit 1 stays clear because Run skips the flag update on a 0 result.
		Assert.Equal(0, Provider.Flags & 1);
	}
}
