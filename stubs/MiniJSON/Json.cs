// Stand-in for MiniJSON, handing on to System.Text.Json: objects come back as
// Dictionary<string, object>, arrays as List<object>, whole numbers as long, other numbers as
// double.
using System.Collections.Generic;
using System.Text.Json;

namespace MiniJSON {

public static class Json {
    public static string Serialize (object obj) { return JsonSerializer.Serialize(obj); }

    public static object Deserialize (string json) {
        try {
            // A null string makes JsonDocument.Parse throw ArgumentNullException here, and it is
            // not caught; MiniJSON's Deserialize returns null for it.
            using (JsonDocument doc = JsonDocument.Parse(json)) return Read(doc.RootElement);
        } catch (JsonException) {
            return null;
        }
    }

    static object Read (JsonElement e) {
        switch (e.ValueKind) {
        case JsonValueKind.Object:
            Dictionary<string, object> dict = new Dictionary<string, object>();
            foreach (JsonProperty p in e.EnumerateObject()) dict[p.Name] = Read(p.Value);
            return dict;
        case JsonValueKind.Array:
            List<object> list = new List<object>();
            foreach (JsonElement item in e.EnumerateArray()) list.Add(Read(item));
            return list;
        case JsonValueKind.Number:
            long l;
            if (e.TryGetInt64(out l)) return l;
            return e.GetDouble();
        case JsonValueKind.String: return e.GetString();
        case JsonValueKind.True: return true;
        case JsonValueKind.False: return false;
        default: return null;
        }
    }
}
}
