// Stand-in for the JSONObject asset: the fields of a JSON object, parsed by System.Text.Json.
using System.Text.Json;

public class JSONObject
{
	JsonElement root;

	public JSONObject(string text)
	{
		try {
			root = JsonDocument.Parse(text).RootElement;
		} catch (JsonException) {
		}
	}

	// The fallback where the text is no JSON object or lacks the field.
	public bool GetField(out string field, string name, string fallback)
	{
		JsonElement value;
		if (root.ValueKind == JsonValueKind.Object && root.TryGetProperty(name, out value)) {
			field = value.ToString();
			return true;
		}
		field = fallback;
		return false;
	}
}
