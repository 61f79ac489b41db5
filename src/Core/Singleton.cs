using UnityEngine;

namespace Core
{
	/// <summary>
	/// One plain object, made on first use.
	/// </summary>
	public class Singleton<T> where T : class, new()
	{
		static T _instance;
		public static T instance { get { return _instance ?? (_instance = new T()); } }
	}

	/// <summary>
	/// The first use makes a GameObject named after T and adds T to it; later uses get the same one.
	/// </summary>
	public class MonoSingleton<T> : MonoBehaviour where T : MonoSingleton<T>
	{
		static T _instance;
		public static T instance
		{
			get
			{
				if (_instance == null)
					_instance = new GameObject(typeof(T).Name).AddComponent<T>();
				return _instance;
			}
		}
	}

	/// <summary>
	/// Runs coroutines for code that is no MonoBehaviour.
	/// </summary>
	public class Scheduler : MonoSingleton<Scheduler>
	{
	}
}
