using System;
using System.Runtime.InteropServices;

/// <summary>
/// The source control operations a command carries; the module acts on connect and disconnect.
/// </summary>
public enum ESourceControlOperation
{
	Source_Control_Operation_ConnectSCC,
	Source_Control_Operation_DisconnectSCC,
}

/// <summary>
/// The module's native Perforce provider. The flags word at offset 4: bit 0 is set while the
/// provider is connected (enabled), bit 2 turns every command into a no-op. The server (the
/// connection's port), user and workspace strings sit at 8, 20 and 32.
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 44)]
public unsafe struct FPerforceSourceControlProvider
{
	[FieldOffset(4)] public int Flags;
	[FieldOffset(8)] public FString ServerName;
	[FieldOffset(20)] public FString UserName;
	[FieldOffset(32)] public FString WorkspaceName;
}

/// <summary>
/// One source control command: its result at offset 12 (1 when it succeeded, 0 otherwise), its
/// operation at 16, and the error messages that running it left.
/// </summary>
[StructLayout(LayoutKind.Explicit, Size = 40)]
public unsafe struct FSourceControlCommand
{
	[FieldOffset(12)] public int Result;
	[FieldOffset(16)] public ESourceControlOperation Operation;
	[FieldOffset(24)] public FStringArray ErrorMessages;
}

/// <summary>
/// The editor's listener for source control results; the module only holds a pointer to it.
/// </summary>
public struct FSourceControlEventListener
{
	public int Unused;
}
