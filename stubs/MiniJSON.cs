// Stand-in for MiniJSON: Json.Deserialize hands the parsing on to System.Text.Json and gives
// MiniJSON's types: Dictionary<string, object>, List<object>, string, long, double, bool or null.
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;

namespace MiniJSON
{
	public static class Json
	{
		/// <summary>
		/// Null when the text is no JSON.
		/// </summary>
		public static object Deserialize(string json)
		{
			try
			{
				using (var document = JsonDocument.Parse(json))
					return Convert(document.RootElement);
			}
			catch (JsonException)
			{
				return null;
			}
		}

		static object Convert(JsonElement element)
		{
			switch (element.ValueKind)
			{
				case JsonValueKind.Object: return element.EnumerateObject().ToDictionary(p => p.Name, p => Convert(p.Value));
				case JsonValueKind.Array: return element.EnumerateArray().Select(Convert).ToList();
				case JsonValueKind.String: return element.GetString();
				case JsonValueKind.Number: return element.TryGetInt64(out var l) ? (object)l : element.GetDouble();
				case JsonValueKind.True: return true;
				case JsonValueKind.False: return false;
				default: return null;
			}
		}
	}
}
