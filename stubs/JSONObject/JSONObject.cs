// Stand-in for JSONObject (Defective Studios): parses JSON text with System.Text.Json.
using System.Collections.Generic;
using System.Text.Json;

public class JSONObject
{
    public List<JSONObject> list = new List<JSONObject>();
    public float n;
    public string str;

    private readonly List<string> keys = new List<string>();

    public JSONObject(string str)
    {
        JsonDocumentOptions options = new JsonDocumentOptions { AllowTrailingCommas = true, CommentHandling = JsonCommentHandling.Skip };
        using (JsonDocument document = JsonDocument.Parse(str, options))
        {
            Read(document.RootElement);
        }
    }

    private JSONObject(JsonElement element)
    {
        Read(element);
    }

    public int Count
    {
        // A string or number gives 0 here. The library leaves its list null for those and gives
        // -1.
        get { return list.Count; }
    }

    public JSONObject this[string index]
    {
        get
        {
            int i = keys.IndexOf(index);
            return i < 0 ? null : list[i];
        }
    }

    private void Read(JsonElement element)
    {
        // true, false and null set nothing in this stub. The library keeps booleans in a b field.
        switch (element.ValueKind)
        {
            case JsonValueKind.Object:
                foreach (JsonProperty property in element.EnumerateObject())
                {
                    keys.Add(property.Name);
                    list.Add(new JSONObject(property.Value));
                }
                break;
            case JsonValueKind.Array:
                foreach (JsonElement item in element.EnumerateArray())
                {
                    list.Add(new JSONObject(item));
                }
                break;
            case JsonValueKind.String:
                str = element.GetString();
                break;
            case JsonValueKind.Number:
                n = (float)element.GetDouble();
                break;
        }
    }
}
