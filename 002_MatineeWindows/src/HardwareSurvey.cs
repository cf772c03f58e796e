using System;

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
	/// Asks WMI for the desktop monitor's Plug and Play device id (the first one WMI lists), of
	/// the form Enumerator\DeviceId\Instance; empty when WMI lists none.
	/// </summary>
	internal static String GetDesktopMonitorDeviceId()
	{
		using (var Searcher = new System.Management.ManagementObjectSearcher("SELECT PNPDeviceID FROM Win32_DesktopMonitor"))
		{
			foreach (var MonitorObject in Searcher.Get())
			{
				var DeviceId = (String)MonitorObject["PNPDeviceID"];
				if (DeviceId != null)
				{
					return DeviceId;
				}
			}
		}
		return String.Empty;
	}
}
