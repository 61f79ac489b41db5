/*
 * Keeps the app's settings in one name-to-value map, parsed from config.json in the
 * streaming-assets folder, and serves them as strings through the properties and GetHttpServer.
 * OverrideFromServer writes into that same map, so later reads see the server's value, while names
 * it leaves out keep the local one.
 */
using System;
using System.Collections.Generic;
using System.IO;
using MiniJSON;
using UnityEngine;

namespace Core
{
	/// <summary>
	/// Local values from StreamingAssets/config.json; the server's config overrides what it names.
	/// </summary>
	public static class Config
	{
		/// <summary>
		/// Loaded once, when Config is first used; the file's top level must be a JSON object for
		/// this cast to succeed.
		/// </summary>
		static readonly Dictionary<string, object> _values = (Dictionary<string, object>)Json.Deserialize(File.ReadAllText(Path.Combine(Application.streamingAssetsPath, "config.json")));

		public static string Env { get { return Get("env"); } }
		public static string ResVersion { get { return Get("resVersion"); } }
		public static string LocalVersion { get { return Get("localVersion"); } }
		public static string ChannelId { get { return Get("channelId"); } }
		public static string WeChatAppId { get { return Get("weChatAppId"); } }
		public static string UrlConfig { get { return Get("urlConfig"); } }
		public static string UrlAuditStatus { get { return Get("urlAuditStatus"); } }
		public static bool IsInAudit { get; set; }

		public static string GetHttpServer(string name)
		{
			return Get(name);
		}

		public static void OverrideFromServer(Dictionary<string, object> data)
		{
			foreach (var pair in data)
				_values[pair.Key] = pair.Value;
		}

		static string Get(string name)
		{
			object value;
			return _values.TryGetValue(name, out value) ? Convert.ToString(value) : null;
		}
	}
}
