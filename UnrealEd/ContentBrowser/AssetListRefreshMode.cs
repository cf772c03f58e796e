using System.Windows.Forms;
using System.Xml.Serialization;

namespace UnrealEd.ContentBrowser
{
	#region Enums

	// AssetListRefreshMode - what type of refresh should occur when we change filters on the asset list
	enum AssetListRefreshMode
	{
		// Only refresh the UI, don't repopulate the assets
		UIOnly,

		// Do a regular repopulation of the asset list
		Repopulate,

		// Do a quick repopulation of the asset list
		QuickRepopulate
	}

	#endregion Enums
}
