// Stand-in for the MiniJSON helper: JsonDecode hands the parsing to System.Text.Json and returns
// IDictionary, IList, string, double, bool or null, as the scripts expect.
using System.Collections;
using System.Linq;
using System.Text.Json;

public static class MiniJSON
{
	public static object JsonDecode(string json)
	{
		try
		{
			using (JsonDocument document = JsonDocument.Parse(json)) return Convert(document.RootElement);
		}
		catch (JsonException)
		{
			return null;
		}
	}

	static object Convert(JsonElement e)
	{
		switch (e.ValueKind)
		{
			case JsonValueKind.Object:
				Hashtable table = new Hashtable();
				foreach (JsonProperty p in e.EnumerateObject()) table[p.Name] = Convert(p.Value);
				return table;
			case JsonValueKind.Array: return new ArrayList(e.EnumerateArray().Select(Convert).ToList());
			case JsonValueKind.String: return e.GetString();
			case JsonValueKind.Number: return e.GetDouble();
			case JsonValueKind.True: return true;
			case JsonValueKind.False: return false;
			default: return null;
		}
	}
}
