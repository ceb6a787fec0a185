/*
 * Writes Chartboost log lines tagged "ChartboostSDK/" only in debug builds with logging on, and
 * reports whether the SDK was initialized, logging an error when it was not.
 */
using UnityEngine;

namespace ChartboostSDK
{
	public class CBExternal
	{
		private static bool initialized;
		private static string _logTag = "ChartboostSDK";

		
		public static void Log(string message)
		{
			if (CBSettings.isLogging() && Debug.isDebugBuild)
			{
				Debug.Log(_logTag + "/" + message);
			}
		}
		
		
		private static bool checkInitialized()
		{
			if (initialized)
			{
				return true;
			}
			else
			{
				Debug.LogError("The Chartboost SDK needs to be initialized before we can show any ads");
				return false;
			}
		}
	}
	
	
}
