// Stand-in for the control library's editor utilities: the lookup of localized text. The stand-in
// has no localization tables, so a key is its own text.
namespace UnrealEd
{
	public static class Utils
	{
		public static string Localize(string InKey)
		{
			return InKey;
		}
	}
}
