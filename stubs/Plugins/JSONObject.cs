// Replacement for the JSONObject plug-in, the members Shop calls: parse, keys and list, bool
// values, HasField, AddField, SetField and ToString. Parses and writes through
// System.Text.Json. Written from its callers.
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Nodes;

public class JSONObject
{
	public List<string> keys = new List<string>();
	public List<JSONObject> list = new List<JSONObject>();
	public bool b;
	JsonNode value;

	public JSONObject(string text) : this(JsonNode.Parse(string.IsNullOrEmpty(text) ? "{}" : text)) { }

	JSONObject(JsonNode node)
	{
		if (node is JsonObject obj)
			foreach (var pair in obj)
			{
				keys.Add(pair.Key);
				list.Add(new JSONObject(pair.Value));
			}
		else if (node is JsonArray array)
			list.AddRange(array.Select(item => new JSONObject(item)));
		else
		{
			value = node?.DeepClone();
			b = node?.GetValueKind() == JsonValueKind.True;
		}
	}

	JSONObject(bool value) : this(JsonValue.Create(value)) { }

	public bool HasField(string name) => keys.Contains(name);

	public void AddField(string name, bool value)
	{
		keys.Add(name);
		list.Add(new JSONObject(value));
	}

	public void SetField(string name, bool value)
	{
		if (HasField(name)) list[keys.IndexOf(name)] = new JSONObject(value);
		else AddField(name, value);
	}

	JsonNode ToNode()
	{
		if (keys.Count > 0 || value == null && list.Count == 0)
		{
			var obj = new JsonObject();
			for (int i = 0; i < keys.Count; i++) obj[keys[i]] = list[i].ToNode();
			return obj;
		}
		return value == null ? new JsonArray(list.Select(item => item.ToNode()).ToArray()) : value.DeepClone();
	}

	public override string ToString() => ToNode().ToJsonString();
}
