// Stand-in for Unity's WWW and its Android bridge (AndroidJavaObject, AndroidJavaClass).
// WWW: a real HTTP GET in the background, sent to a host on this machine (GAME_WWW_HOST, or WWW.host) in place of
// the host the script names, keeping the path and query. With nothing served there the request ends in an error.
// AndroidJavaObject: calls dispatch by method name to the Android side's stand-in, AndroidDevice.
using System;
using System.Net.Http;
using System.Reflection;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW : IDisposable
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		public static string host = Environment.GetEnvironmentVariable("GAME_WWW_HOST") ?? "http://127.0.0.1:8765";
		readonly Task<byte[]> request;
		Texture2D image;

		public WWW(string url)
		{
			this.url = url;
			Uri named = new Uri(url);
			request = client.GetByteArrayAsync(host.TrimEnd('/') + named.PathAndQuery);
		}

		public string url { get; private set; }
		public bool isDone { get { return request.IsCompleted; } }
		public string error { get { return isDone && !request.IsCompletedSuccessfully ? request.Exception.GetBaseException().Message : null; } }
		public byte[] bytes { get { return error == null && isDone ? request.Result : new byte[0]; } }
		public string text { get { return System.Text.Encoding.UTF8.GetString(bytes); } }

		public Texture2D texture
		{
			get
			{
				if (image == null) image = new Texture2D(0, 0);
				image.LoadImage(bytes);
				return image;
			}
		}

		public void Dispose() { }
	}

	public class AndroidJavaObject : IDisposable
	{
		public AndroidJavaObject(string className, params object[] args) { }

		public void Call(string method, params object[] args) { Dispatch(method, args); }
		public T GetStatic<T>(string field) { return (T)(object)new AndroidJavaObject(field); }
		public void Dispose() { }

		static void Dispatch(string method, object[] args)
		{
			Type device = typeof(AndroidJavaObject).Assembly.GetType("AndroidDevice");
			object target = device.GetField("instance", BindingFlags.Public | BindingFlags.Static).GetValue(null);
			foreach (MethodInfo m in device.GetMethods(BindingFlags.Public | BindingFlags.Instance))
				if (m.Name == method && m.GetParameters().Length == args.Length)
				{
					m.Invoke(target, args);
					return;
				}
			Debug.Log("Android: no method " + method);
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}
