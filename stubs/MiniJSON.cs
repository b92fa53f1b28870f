// Stand-in for the MiniJSON decoder: hands on to System.Text.Json and returns what the callers read.
using System.Collections;
using System.Text.Json;

public class MiniJSON
{
	// Objects -> Hashtable (string keys), arrays -> ArrayList, strings, numbers as double, bools,
	// null; null for text that is not JSON.
	public static object jsonDecode(string iJson)
	{
		if (string.IsNullOrEmpty(iJson)) return null;
		try
		{
			using (JsonDocument doc = JsonDocument.Parse(iJson))
			{
				return Convert(doc.RootElement);
			}
		}
		catch (JsonException)
		{
			return null;
		}
	}

	private static object Convert(JsonElement iElement)
	{
		switch (iElement.ValueKind)
		{
			case JsonValueKind.Object:
				Hashtable table = new Hashtable();
				foreach (JsonProperty property in iElement.EnumerateObject()) table[property.Name] = Convert(property.Value);
				return table;
			case JsonValueKind.Array:
				ArrayList list = new ArrayList();
				foreach (JsonElement item in iElement.EnumerateArray()) list.Add(Convert(item));
				return list;
			case JsonValueKind.String: return iElement.GetString();
			case JsonValueKind.Number: return iElement.GetDouble();
			case JsonValueKind.True: return true;
			case JsonValueKind.False: return false;
			default: return null;
		}
	}
}
