using System;
using System.Runtime.InteropServices;

internal partial class Module1
{
	/// <summary>
	/// Builds the survey that PerformHardwareSurveyCLR hands the editor. A part that fails to be
	/// collected leaves its values at their defaults and adds its exception's type and message to
	/// DataCollectionErrorString; the survey itself never fails.
	/// </summary>
	internal static UDKSurveyPostProcessor.UDKSurvey CollectHardwareSurvey()
	{
		var SurveyData = new UDKSurveyPostProcessor.UDKSurvey();
		try
		{
			ReadPrimaryMonitorEdid(SurveyData);
		}
		catch (Exception Ex)
		{
			SurveyData.DataCollectionErrorString += String.Format("PrimaryMonitor: {0}: {1}\n", Ex.GetType().FullName, Ex.Message);
		}
		return SurveyData;
	}

	/// <summary>
	/// The device id of the primary display adapter's first monitor as user32's EnumDisplayDevices
	/// reports it, of the form MONITOR\Model\{class guid}\Index; empty when there is none.
	/// </summary>
	internal static String GetDesktopMonitorDeviceId()
	{
		var Adapter = new DISPLAY_DEVICE();
		Adapter.cb = Marshal.SizeOf(typeof(DISPLAY_DEVICE));
		for (uint AdapterIndex = 0; EnumDisplayDevices(null, AdapterIndex, ref Adapter, 0); AdapterIndex++)
		{
			if ((Adapter.StateFlags & DISPLAY_DEVICE_PRIMARY_DEVICE) == 0)
			{
				continue;
			}
			var Monitor = new DISPLAY_DEVICE();
			Monitor.cb = Marshal.SizeOf(typeof(DISPLAY_DEVICE));
			if (EnumDisplayDevices(Adapter.DeviceName, 0, ref Monitor, 0))
			{
				return Monitor.DeviceID;
			}
			break;
		}
		return String.Empty;
	}

	const int DISPLAY_DEVICE_PRIMARY_DEVICE = 0x4;

	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
	internal struct DISPLAY_DEVICE
	{
		public int cb;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)] public String DeviceName;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)] public String DeviceString;
		public int StateFlags;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)] public String DeviceID;
		[MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)] public String DeviceKey;
	}

	[DllImport("user32.dll", CharSet = CharSet.Ansi)]
	static extern bool EnumDisplayDevices(String lpDevice, uint iDevNum, ref DISPLAY_DEVICE lpDisplayDevice, uint dwFlags);
}
