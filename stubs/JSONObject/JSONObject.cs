// Stand-in for the JSONObject library (a small JSON tree for Unity), on System.Text.Json:
// parse a text, read fields, string values and array items, write it back.
using System.Collections.Generic;
using System.Text.Json;
using System.Text.Json.Nodes;

public class JSONObject
{
    /// <summary>
    /// The items of an array, or the values of an object (in the order of keys).
    /// </summary>
    public List<JSONObject> list = new List<JSONObject>();
    public List<string> keys = new List<string>();

    /// <summary>
    /// The value when this is a string, else null.
    /// </summary>
    public string str;

    private JsonNode _leaf;
    private bool _isObject;
    private bool _isArray;

    public JSONObject(string json)
    {
        JsonNode node = null;
        if (!string.IsNullOrWhiteSpace(json))
        {
            try
            {
                node = JsonNode.Parse(json);
            }
            catch (JsonException)
            {
                node = null;
            }
        }
        Load(node);
    }

    private JSONObject(JsonNode node)
    {
        Load(node);
    }

    private void Load(JsonNode node)
    {
        if (node is JsonObject obj)
        {
            _isObject = true;
            foreach (var field in obj)
            {
                keys.Add(field.Key);
                list.Add(new JSONObject(field.Value));
            }
        }
        else if (node is JsonArray array)
        {
            _isArray = true;
            foreach (var item in array)
                list.Add(new JSONObject(item));
        }
        else if (node != null)
        {
            _leaf = node.DeepClone();
            if (node.GetValueKind() == JsonValueKind.String)
                str = node.GetValue<string>();
        }
    }

    public JSONObject GetField(string name)
    {
        var index = keys.IndexOf(name);
        return index < 0 ? null : list[index];
    }

    public override string ToString()
    {
        var node = ToNode();
        return node == null ? "null" : node.ToJsonString();
    }

    private JsonNode ToNode()
    {
        if (_isObject)
        {
            var obj = new JsonObject();
            for (int i = 0; i < keys.Count && i < list.Count; i++)
                obj[keys[i]] = list[i].ToNode();
            return obj;
        }
        if (_isArray)
        {
            var array = new JsonArray();
            foreach (var item in list)
                array.Add(item.ToNode());
            return array;
        }
        return _leaf == null ? null : _leaf.DeepClone();
    }
}
