/*
 * Holds an app icon, a name and a native handle; show, click and the finalizer have empty bodies.
 */
using System;

namespace ChartboostSDK
{
	public class CBInPlay
	{
		public UnityEngine.Texture2D appIcon;
		public string appName;
		private IntPtr inPlayUniqueId;

		#region API

		public void show()
		{

		}

		public void click()
		{
		}

		#endregion

		~CBInPlay()
		{
		}
	}
}
