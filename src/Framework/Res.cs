/*
 * Fetches a text resource with a WWW GET run as a coroutine on the shared Scheduler, and passes
 * its text and error to the callback in one YResource.
 */
using System;
using System.Collections;
using Core;
using UnityEngine;

namespace Framework
{
	public enum ResStorageType { Remote }

	public class YResource
	{
		public string error;
		public string text;

		public string GetText()
		{
			return text;
		}
	}

	public class ResManager
	{
		/// <summary>
		/// Remote: a GET of the URL.
		/// </summary>
		public void Load(string url, ResStorageType storageType, Action<YResource> callback)
		{
			Scheduler.instance.StartCoroutine(LoadRemote(url, callback));
		}

		IEnumerator LoadRemote(string url, Action<YResource> callback)
		{
			using (var w = new WWW(url))
			{
				yield return w;
				callback(new YResource { text = w.text, error = w.error });
			}
		}
	}
}
