// Stand-in for the GameSparks SDK's JSON handling: turns JSON text into the plain values GSData
// holds and back, with System.Text.Json. Not an SDK type (internal helper).
using System;
using System.Collections.Generic;
using System.Text.Encodings.Web;
using System.Text.Json;

namespace GameSparks.Core
{
    internal static class GSJson
    {
        internal static readonly JsonSerializerOptions Options = new JsonSerializerOptions
        {
            Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping
        };

        internal static string Write(object value)
        {
            return JsonSerializer.Serialize(value, Options);
        }

        /// <summary>Parses JSON text whose top is an object; throws on anything else.</summary>
        internal static Dictionary<string, object> ParseObject(string json)
        {
            using (JsonDocument document = JsonDocument.Parse(json))
            {
                Dictionary<string, object> map = ToPlain(document.RootElement) as Dictionary<string, object>;
                if (map == null)
                {
                    throw new ArgumentException("GSData needs a JSON object, got: " + json);
                }
                return map;
            }
        }

        internal static object ToPlain(JsonElement element)
        {
            switch (element.ValueKind)
            {
                case JsonValueKind.Object:
                    Dictionary<string, object> map = new Dictionary<string, object>();
                    foreach (JsonProperty property in element.EnumerateObject())
                    {
                        map[property.Name] = ToPlain(property.Value);
                    }
                    return map;
                case JsonValueKind.Array:
                    List<object> list = new List<object>();
                    foreach (JsonElement item in element.EnumerateArray())
                    {
                        list.Add(ToPlain(item));
                    }
                    return list;
                case JsonValueKind.String:
                    return element.GetString();
                case JsonValueKind.Number:
                    long whole;
                    if (element.TryGetInt64(out whole))
                    {
                        return whole;
                    }
                    return element.GetDouble();
                case JsonValueKind.True:
                    return true;
                case JsonValueKind.False:
                    return false;
                default:
                    return null;
            }
        }
    }
}
