// Stand-in for the editor's native host: its string and string-list types (FString, FStringArray),
// native memory, logging (GWarn, Logf) and the small engine helpers the module calls. Not the engine:
// just enough of the host for the module's own code to run. Memory comes from Marshal.AllocHGlobal,
// which Module1.delete (libc free) can release.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

/// <summary>The host's string: character data (NUL-terminated), and the count of characters with the NUL. 12 bytes.</summary>
[StructLayout(LayoutKind.Explicit, Size = 12)]
public unsafe struct FString
{
	[FieldOffset(0)] public char* Data;
	[FieldOffset(8)] public int Num;
}

/// <summary>An FString whose constructor doesn't run; same layout.</summary>
[StructLayout(LayoutKind.Explicit, Size = 12)]
public unsafe struct FStringNoInit
{
	[FieldOffset(0)] public char* Data;
	[FieldOffset(8)] public int Num;
}

/// <summary>A file name: an FString.</summary>
[StructLayout(LayoutKind.Explicit, Size = 12)]
public unsafe struct FFilename
{
	[FieldOffset(0)] public char* Data;
	[FieldOffset(8)] public int Num;
}

/// <summary>The host's array of strings: element data, count and capacity.</summary>
[StructLayout(LayoutKind.Explicit, Size = 16)]
public unsafe struct FStringArray
{
	[FieldOffset(0)] public FString* Data;
	[FieldOffset(8)] public int Num;
	[FieldOffset(12)] public int Max;
}

/// <summary>The host's output device; GWarn is one.</summary>
public struct FOutputDevice
{
	public int Unused;
}

internal partial class Module1
{
	private static readonly unsafe char* EmptyTChar = (char*)Marshal.AllocHGlobal(2);

	/// <summary>The host's warning device.</summary>
	internal static unsafe FOutputDevice* GWarn = (FOutputDevice*)Marshal.AllocHGlobal(sizeof(FOutputDevice));

	/// <summary>What the host has logged through Logf, newest last.</summary>
	internal static readonly List<string> LogLines = new List<string>();

	internal static unsafe void Logf(FOutputDevice* Device, char* Text)
	{
		string line = new string(Text);
		LogLines.Add(line);
		Console.Error.WriteLine(line);
	}

	internal static unsafe char* GetFStringData(FString* InString)
	{
		*EmptyTChar = '\0';
		return (InString->Data != null) ? InString->Data : EmptyTChar;
	}

	internal static unsafe int GetFStringLength(FString* InString)
	{
		return (InString->Num > 0) ? InString->Num - 1 : 0;
	}

	internal static unsafe char* GetFStringChars(FString* InString)
	{
		return GetFStringData(InString);
	}

	internal static unsafe char* FStringToTChar(FString* InString)
	{
		return GetFStringData(InString);
	}

	/// <summary>Sets the string to a copy of Value (the host's FString = TCHAR*).</summary>
	internal static unsafe FString* SetFString(FString* InString, string Value)
	{
		DestroyFString(InString);
		if (!string.IsNullOrEmpty(Value))
		{
			InString->Data = (char*)Marshal.AllocHGlobal((Value.Length + 1) * 2);
			for (int Index = 0; Index < Value.Length; Index++)
			{
				InString->Data[Index] = Value[Index];
			}
			InString->Data[Value.Length] = '\0';
			InString->Num = Value.Length + 1;
		}
		return InString;
	}

	internal static unsafe FString* AssignFString(FString* Target, FString* Source)
	{
		if (Target != Source)
		{
			SetFString(Target, new string(GetFStringData(Source), 0, GetFStringLength(Source)));
		}
		return Target;
	}

	internal static unsafe void DestroyFString(FString* InString)
	{
		if (InString->Data != null)
		{
			Marshal.FreeHGlobal((IntPtr)InString->Data);
		}
		InString->Data = null;
		InString->Num = 0;
	}

	internal static unsafe int GetFStringArrayNum(FStringArray* InArray)
	{
		return InArray->Num;
	}

	internal static unsafe FString* GetFStringArrayElement(FStringArray* InArray, int Index)
	{
		if (Index < 0 || Index >= InArray->Num)
		{
			throw new IndexOutOfRangeException();
		}
		return InArray->Data + Index;
	}

	/// <summary>Appends a copy of Value (the host's TArray::AddItem).</summary>
	internal static unsafe int AddFStringArrayItem(FStringArray* InArray, string Value)
	{
		if (InArray->Num == InArray->Max)
		{
			int NewMax = InArray->Max * 2 + 4;
			FString* NewData = (FString*)Marshal.AllocHGlobal(NewMax * sizeof(FString));
			for (int Index = 0; Index < InArray->Num; Index++)
			{
				NewData[Index] = InArray->Data[Index];
			}
			if (InArray->Data != null)
			{
				Marshal.FreeHGlobal((IntPtr)InArray->Data);
			}
			InArray->Data = NewData;
			InArray->Max = NewMax;
		}
		FString* Item = InArray->Data + InArray->Num;
		Item->Data = null;
		Item->Num = 0;
		SetFString(Item, Value);
		return InArray->Num++;
	}

	/// <summary>Empties the array and frees its storage (the host's TArray destructor).</summary>
	internal static unsafe void DestroyFStringArray(FStringArray* InArray)
	{
		for (int Index = 0; Index < InArray->Num; Index++)
		{
			DestroyFString(InArray->Data + Index);
		}
		if (InArray->Data != null)
		{
			Marshal.FreeHGlobal((IntPtr)InArray->Data);
		}
		InArray->Data = null;
		InArray->Num = 0;
		InArray->Max = 0;
	}

	/// <summary>Replaces the array's contents with copies of the list's strings.</summary>
	internal static unsafe void CopyListToFStringArray(ICollection<string> InList, FStringArray* OutArray)
	{
		DestroyFStringArray(OutArray);
		foreach (string Item in InList)
		{
			AddFStringArrayItem(OutArray, Item);
		}
	}

	/// <summary>Case-insensitive compare of two NUL-terminated strings.</summary>
	internal static unsafe int appStricmp(char* A, char* B)
	{
		return string.Compare(new string(A), new string(B), StringComparison.OrdinalIgnoreCase);
	}

	/// <summary>Seconds since the host started.</summary>
	internal static double appSeconds()
	{
		return System.Diagnostics.Stopwatch.GetTimestamp() / (double)System.Diagnostics.Stopwatch.Frequency;
	}
}
