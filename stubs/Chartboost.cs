// Stands in for the Chartboost ad network's Unity plugin: CBSettings and the Chartboost calls of
// Ads_Script. No ad is shown and nothing goes to the network. A cached location stays cached until
// it is shown; a shown one is recorded in shownInterstitials / shownMoreApps; an uncached one is
// not shown.
using System.Collections.Generic;

namespace ChartboostSDK
{
	public class CBSettings
	{
		// Logging is off.
		public static bool isLogging()
		{
			return false;
		}
	}

	public class Chartboost
	{
		public static HashSet<string> cachedInterstitials = new HashSet<string>();
		public static HashSet<string> cachedMoreApps = new HashSet<string>();
		public static List<string> shownInterstitials = new List<string>();
		public static List<string> shownMoreApps = new List<string>();

		public static void cacheInterstitial(string location)
		{
			cachedInterstitials.Add(location);
		}

		public static bool hasInterstitial(string location)
		{
			return cachedInterstitials.Contains(location);
		}

		public static void showInterstitial(string location)
		{
			if (cachedInterstitials.Remove(location))
				shownInterstitials.Add(location);
		}

		public static void cacheMoreApps(string location)
		{
			cachedMoreApps.Add(location);
		}

		public static bool hasMoreApps(string location)
		{
			return cachedMoreApps.Contains(location);
		}

		public static void showMoreApps(string location)
		{
			if (cachedMoreApps.Remove(location))
				shownMoreApps.Add(location);
		}
	}
}
