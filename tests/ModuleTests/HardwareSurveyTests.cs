using System.IO;
using System.Xml;
using System.Xml.Serialization;
using Microsoft.Win32;
using Xunit;

public unsafe class HardwareSurveyTests
{
	[Fact]
	public void PayloadIsOneSurveyDocumentEndingInNul()
	{
		PayloadBuffer Payload = default(PayloadBuffer);
		Module1.PerformHardwareSurveyCLR(&Payload);
		byte[] Bytes = new byte[Payload.ArrayNum];
		System.Runtime.InteropServices.Marshal.Copy((System.IntPtr)Payload.Data, Bytes, 0, Bytes.Length);
		Module1.DestroyPayload(&Payload);

		Assert.Equal(0, Bytes[Bytes.Length - 1]);
		Assert.Equal(Bytes.Length - 1, System.Array.IndexOf(Bytes, (byte)0));
		var Document = new XmlDocument();
		Document.Load(new MemoryStream(Bytes, 0, Bytes.Length - 1));
		Assert.Equal("Survey", Document.DocumentElement.Name);
	}

	// The monitor that the user32 stand-in reports: its model's key under the displays, and the class
	// guid and index that end its device id, which Windows keeps as the monitor's Driver value.
	const string MonitorKeyName = @"SYSTEM\CurrentControlSet\Enum\Display\STB0001";
	const string MonitorDriver = @"{4d36e96e-e325-11ce-bfc1-08002be10318}\0000";

	[Fact]
	public void PayloadCarriesTheMonitorsEdidSizes()
	{
		byte[] Edid = new byte[128];
		Edid[21] = 60;
		Edid[22] = 34;
		UDKSurveyPostProcessor.UDKSurvey Survey = SurveyWithDisplay(MonitorDriver, Edid);
		Assert.Equal(60, Survey.Hardware.PrimaryMonitor.MaxHorizontalImageSizeCm);
		Assert.Equal(34, Survey.Hardware.PrimaryMonitor.MaxVerticalImageSizeCm);
		Assert.Equal("", Survey.DataCollectionErrorString);
	}

	[Fact]
	public void NoMatchingDisplayLandsInDataCollectionErrorString()
	{
		byte[] Edid = new byte[128];
		Edid[21] = 60;
		UDKSurveyPostProcessor.UDKSurvey Survey = SurveyWithDisplay(@"{4d36e96e-e325-11ce-bfc1-08002be10318}\0001", Edid);
		Assert.Contains("Could not find matching PNPID", Survey.DataCollectionErrorString);
		Assert.Equal(0, Survey.Hardware.PrimaryMonitor.MaxHorizontalImageSizeCm);
	}

	/// <summary>Writes one display's registry entries (Driver value and EDID) as Windows keeps them, runs the survey into a payload, removes the entries and reads the payload back.</summary>
	static UDKSurveyPostProcessor.UDKSurvey SurveyWithDisplay(string Driver, byte[] Edid)
	{
		using (RegistryKey DeviceKey = Registry.LocalMachine.CreateSubKey(MonitorKeyName + @"\1&0&UID0"))
		using (RegistryKey ParametersKey = DeviceKey.CreateSubKey("Device Parameters"))
		{
			DeviceKey.SetValue("Driver", Driver);
			ParametersKey.SetValue("EDID", Edid, RegistryValueKind.Binary);
		}
		byte[] Bytes;
		try
		{
			PayloadBuffer Payload = default(PayloadBuffer);
			Module1.PerformHardwareSurveyCLR(&Payload);
			Bytes = new byte[Payload.ArrayNum - 1];
			System.Runtime.InteropServices.Marshal.Copy((System.IntPtr)Payload.Data, Bytes, 0, Bytes.Length);
			Module1.DestroyPayload(&Payload);
		}
		finally
		{
			Registry.LocalMachine.DeleteSubKeyTree(MonitorKeyName);
		}
		return (UDKSurveyPostProcessor.UDKSurvey)new XmlSerializer(typeof(UDKSurveyPostProcessor.UDKSurvey)).Deserialize(new MemoryStream(Bytes));
	}
}
