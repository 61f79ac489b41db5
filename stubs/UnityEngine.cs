// Stand-in for the Unity engine and the Android device: only the members the app calls. Coroutines
// run through at once; AddComponent calls Awake and Start; WWW (a GET or form POST) has its answer
// or error when made and never throws; AndroidJavaClass logs "class.method(args)", returns default.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Reflection;
using System.Runtime.InteropServices;

namespace UnityEngine
{
	public enum LogType { Error, Log, Exception }

	public enum NetworkReachability { NotReachable, ReachableViaLocalAreaNetwork }

	public class MonoBehaviour
	{
		public void StartCoroutine(IEnumerator routine)
		{
			// Yields are not waited on, whereas Unity resumes a coroutine on later frames, and
			// after a yielded WWW only once it has finished.
			while (routine.MoveNext()) { }
		}
	}

	public class GameObject
	{
		public readonly string name;

		public GameObject(string name) { this.name = name; }

		public T AddComponent<T>() where T : MonoBehaviour
		{
			var component = Activator.CreateInstance<T>();
			// Unity calls Start only before the component's first frame update, not inside
			// AddComponent; here Start runs before AddComponent returns.
			foreach (var message in new[] { "Awake", "Start" })
				typeof(T).GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(component, null);
			return component;
		}
	}

	public static class Application
	{
		public static event Action<string, string, LogType> logMessageReceived;

		/// <summary>
		/// A settable field here, unlike Unity's read-only property.
		/// </summary>
		public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;

		public static string streamingAssetsPath { get { return Path.Combine(AppContext.BaseDirectory, "StreamingAssets"); } }

		internal static void Raise(object message, LogType type)
		{
			Console.WriteLine(type + ": " + message);
			logMessageReceived?.Invoke(Convert.ToString(message), Environment.StackTrace, type);
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Application.Raise(message, LogType.Log); }

		public static void LogError(object message) { Application.Raise(message, LogType.Error); }
	}

	public static class SystemInfo
	{
		public static string deviceModel { get { return Environment.MachineName; } }

		public static string operatingSystem { get { return RuntimeInformation.OSDescription; } }
	}

	public class WWWForm
	{
		internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

		public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value)); }
	}

	public class WWW : IDisposable
	{
		static readonly HttpClient client = new HttpClient();
		public readonly string text;
		public readonly string error;

		public WWW(string url) : this(url, null) { }

		public WWW(string url, WWWForm form)
		{
			try
			{
				var answer = form == null ? client.GetAsync(url).Result : client.PostAsync(url, new FormUrlEncodedContent(form.fields)).Result;
				text = answer.Content.ReadAsStringAsync().Result;
				if (!answer.IsSuccessStatusCode)
					error = (int)answer.StatusCode + " " + answer.ReasonPhrase;
			}
			catch (Exception e)
			{
				error = e.GetBaseException().Message;
			}
		}

		// The answer is read whole when made, so there is nothing left to release.
		public void Dispose() { }
	}

	public class AndroidJavaClass
	{
		readonly string className;

		public AndroidJavaClass(string className) { this.className = className; }

		public void CallStatic(string methodName, params object[] args)
		{
			Debug.Log(className + "." + methodName + "(" + string.Join(", ", args) + ")");
		}

		public T CallStatic<T>(string methodName, params object[] args)
		{
			CallStatic(methodName, args);
			return default(T);
		}
	}
}
