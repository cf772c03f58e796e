// Hardware survey: runs the survey into a host payload and prints the payload's size, its last
// byte and the XML document it holds. Given an EDID file, the host first writes the registry entries
// Windows keeps for the monitor that the user32 stand-in (stubs/user32) reports, and removes them after.
using System;
using System.IO;
using System.Text;
using Microsoft.Win32;

internal static partial class Program
{
	/// <summary>The stand-in monitor's key (its model) under the displays, and its Driver value: the class guid and index that end its device id.</summary>
	private const string MonitorKeyName = @"SYSTEM\CurrentControlSet\Enum\Display\STB0001";
	private const string MonitorDriver = @"{4d36e96e-e325-11ce-bfc1-08002be10318}\0000";

	/// <summary>survey [EDIDFILE]: with no file, the registry is left alone.</summary>
	private static unsafe int RunSurvey(string[] args)
	{
		if (args.Length > 0)
		{
			using (RegistryKey DeviceKey = Registry.LocalMachine.CreateSubKey(MonitorKeyName + @"\1&0&UID0"))
			using (RegistryKey ParametersKey = DeviceKey.CreateSubKey("Device Parameters"))
			{
				DeviceKey.SetValue("Driver", MonitorDriver);
				ParametersKey.SetValue("EDID", File.ReadAllBytes(args[0]), RegistryValueKind.Binary);
			}
		}
		PayloadBuffer Payload = default(PayloadBuffer);
		Module1.PerformHardwareSurveyCLR(&Payload);
		Console.WriteLine("payload: {0} bytes, last byte {1}", Payload.ArrayNum, Payload.Data[Payload.ArrayNum - 1]);
		Console.WriteLine(new UTF8Encoding(false).GetString(Payload.Data, Payload.ArrayNum - 1).TrimStart('\uFEFF'));
		Module1.DestroyPayload(&Payload);
		if (args.Length > 0)
		{
			Registry.LocalMachine.DeleteSubKeyTree(MonitorKeyName);
		}
		return 0;
	}
}
