// Stand-in for the SimpleJSON plug-in (not served by NuGet): JSON.Parse and JSONNode with [int], [string], Value and
// Count. The parsing is System.Text.Json's; a missing key or index reads as a node with an empty Value.
using System.Text.Json;

namespace SimpleJSON
{
	public class JSONNode
	{
		readonly JsonElement? element;
		internal JSONNode(JsonElement? element) { this.element = element; }

		public JSONNode this[int index]
		{
			get { return new JSONNode(element?.ValueKind == JsonValueKind.Array && index >= 0 && index < element.Value.GetArrayLength() ? element.Value[index] : (JsonElement?)null); }
		}

		public JSONNode this[string key]
		{
			get { return new JSONNode(element?.ValueKind == JsonValueKind.Object && element.Value.TryGetProperty(key, out JsonElement v) ? v : (JsonElement?)null); }
		}

		public string Value
		{
			get
			{
				if (element == null) return "";
				JsonElement e = element.Value;
				switch (e.ValueKind)
				{
					case JsonValueKind.String: return e.GetString();
					case JsonValueKind.Number: case JsonValueKind.True: case JsonValueKind.False: return e.GetRawText();
					default: return "";
				}
			}
		}

		public int Count
		{
			get
			{
				if (element?.ValueKind == JsonValueKind.Array) return element.Value.GetArrayLength();
				int n = 0;
				if (element?.ValueKind == JsonValueKind.Object) foreach (JsonProperty p in element.Value.EnumerateObject()) n++;
				return n;
			}
		}
	}

	public static class JSON
	{
		public static JSONNode Parse(string text)
		{
			using (JsonDocument doc = JsonDocument.Parse(text)) return new JSONNode(doc.RootElement.Clone());
		}
	}
}
