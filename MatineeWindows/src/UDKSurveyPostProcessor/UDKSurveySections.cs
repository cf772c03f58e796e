namespace UDKSurveyPostProcessor
{
	/// <summary>
	/// The survey's header section. Nothing fills it yet; it serializes as an empty element.
	/// </summary>
	public class UDKHeader
	{
	}

	/// <summary>
	/// The survey's locale section. Nothing fills it yet; it serializes as an empty element.
	/// </summary>
	public class Locale
	{
	}

	/// <summary>
	/// The survey's operating system section (not System.OperatingSystem). Nothing fills it yet;
	/// it serializes as an empty element.
	/// </summary>
	public class OperatingSystem
	{
	}

	/// <summary>
	/// The survey's hardware section; the primary monitor is always present.
	/// </summary>
	public class Hardware
	{
		public Monitor PrimaryMonitor;

		public Hardware()
		{
			PrimaryMonitor = new Monitor();
		}
	}

	/// <summary>
	/// A monitor's maximum image size from its EDID, in whole centimetres; 0 when unknown.
	/// </summary>
	public class Monitor
	{
		public int MaxHorizontalImageSizeCm;
		public int MaxVerticalImageSizeCm;
	}
}
