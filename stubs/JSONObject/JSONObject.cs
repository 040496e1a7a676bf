// Stand-in for the JSONObject library, handed on to System.Text.Json.
using System.Text.Json;

public class JSONObject
{
	private JsonElement _value;

	private JSONObject(JsonElement value)
	{
		_value = value;
	}

	public static JSONObject Create(string text)
	{
		using (JsonDocument doc = JsonDocument.Parse(text))
		{
			return new JSONObject(doc.RootElement.Clone());
		}
	}

	public bool HasField(string name)
	{
		JsonElement field;
		return _value.ValueKind == JsonValueKind.Object && _value.TryGetProperty(name, out field);
	}

	public JSONObject GetField(string name)
	{
		return HasField(name) ? new JSONObject(_value.GetProperty(name)) : null;
	}

	/// <summary>
	/// The number of items of an array.
	/// </summary>
	public int Count
	{
		// An object gives 0 in this stub, unlike JSONObject, which counts its fields.
		get { return _value.ValueKind == JsonValueKind.Array ? _value.GetArrayLength() : 0; }
	}

	public JSONObject this[int index]
	{
		get { return new JSONObject(_value[index]); }
	}

	public override string ToString()
	{
		return _value.GetRawText();
	}
}
