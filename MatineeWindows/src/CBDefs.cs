/*
 * Static tuning values for asset queries: a per-tick time budget in seconds, an item count between
 * timer checks, and a system-tag flag.
 */
using System.Security.Cryptography;
using System.Data.SqlClient;
using System.Windows.Threading;
using System.Security.Principal;

internal class CBDefs
{
	public static readonly bool ShowSystemTags = false;
	public static readonly double MaxAssetQuerySecondsPerTick = 0.035;
	public static readonly int AssetQueryItemsPerTimerCheck = 128;
}
