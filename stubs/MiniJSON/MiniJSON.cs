// Stand-in for MiniJSON, the small JSON reader: objects come back as Hashtable, arrays as ArrayList,
// numbers as double. The parsing is handed on to System.Text.Json.
using System.Collections;
using System.Text.Json;

public class MiniJSON
{
    // The decoded value, or null when the text is not JSON.
    public static object jsonDecode(string json)
    {
        try
        {
            using (JsonDocument document = JsonDocument.Parse(json))
            {
                return Convert(document.RootElement);
            }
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
            case JsonValueKind.Object:
                Hashtable table = new Hashtable();
                foreach (JsonProperty property in element.EnumerateObject())
                {
                    table[property.Name] = Convert(property.Value);
                }
                return table;
            case JsonValueKind.Array:
                ArrayList list = new ArrayList();
                foreach (JsonElement item in element.EnumerateArray())
                {
                    list.Add(Convert(item));
                }
                return list;
            case JsonValueKind.String:
                return element.GetString();
            case JsonValueKind.Number:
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
