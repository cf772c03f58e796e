using System.IO;
using System.Xml;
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

	[Fact]
	public void FailedMonitorQueryLandsInDataCollectionErrorString()
	{
		// Under Mono, WMI (System.Management) throws NotImplementedException.
		UDKSurveyPostProcessor.UDKSurvey Survey = Module1.CollectHardwareSurvey();
		Assert.Contains("System.NotImplementedException", Survey.DataCollectionErrorString);
		Assert.Equal(0, Survey.Hardware.PrimaryMonitor.MaxHorizontalImageSizeCm);
	}
}
