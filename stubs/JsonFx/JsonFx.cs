// Stand-in for JsonFx.Json (the JSON library the game reads and writes with), handing on to System.Text.Json.
// Read: objects -> Dictionary<string, object>; arrays -> T[] when every item has the same type T (nulls
// allowed for reference types), else object[] (also when empty); numbers -> int when they fit, else long,
// else double (a fraction or exponent gives double); true/false -> bool; null -> null.
// Write: dictionaries, arrays/lists, strings, numbers, bools, enums (by name), null.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Text.Json;

namespace JsonFx.Json
{
    public static class JsonReader
    {
        public static object Deserialize(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return null;
            }
            JsonDocumentOptions options = new JsonDocumentOptions { AllowTrailingCommas = true, CommentHandling = JsonCommentHandling.Skip };
            using (JsonDocument document = JsonDocument.Parse(value, options))
            {
                return Read(document.RootElement);
            }
        }

        private static object Read(JsonElement e)
        {
            switch (e.ValueKind)
            {
                case JsonValueKind.Object:
                    Dictionary<string, object> dictionary = new Dictionary<string, object>();
                    foreach (JsonProperty p in e.EnumerateObject())
                    {
                        dictionary[p.Name] = Read(p.Value);
                    }
                    return dictionary;
                case JsonValueKind.Array:
                    List<object> items = new List<object>();
                    foreach (JsonElement item in e.EnumerateArray())
                    {
                        items.Add(Read(item));
                    }
                    return ToTypedArray(items);
                case JsonValueKind.String:
                    return e.GetString();
                case JsonValueKind.Number:
                    string raw = e.GetRawText();
                    if (raw.IndexOfAny(new[] { '.', 'e', 'E' }) < 0)
                    {
                        int i;
                        if (int.TryParse(raw, NumberStyles.Integer, CultureInfo.InvariantCulture, out i))
                        {
                            return i;
                        }
                        long l;
                        if (long.TryParse(raw, NumberStyles.Integer, CultureInfo.InvariantCulture, out l))
                        {
                            return l;
                        }
                    }
                    return double.Parse(raw, NumberStyles.Float, CultureInfo.InvariantCulture);
                case JsonValueKind.True:
                    return true;
                case JsonValueKind.False:
                    return false;
                default:
                    return null;
            }
        }

        private static Array ToTypedArray(List<object> items)
        {
            Type common = null;
            bool hasNull = false;
            foreach (object item in items)
            {
                if (item == null)
                {
                    hasNull = true;
                }
                else if (common == null)
                {
                    common = item.GetType();
                }
                else if (common != item.GetType())
                {
                    common = typeof(object);
                }
            }
            if (common == null || (hasNull && common.IsValueType))
            {
                common = typeof(object);
            }
            Array array = Array.CreateInstance(common, items.Count);
            for (int i = 0; i < items.Count; i++)
            {
                array.SetValue(items[i], i);
            }
            return array;
        }
    }

    public static class JsonWriter
    {
        public static string Serialize(object value)
        {
            StringBuilder sb = new StringBuilder();
            Write(sb, value);
            return sb.ToString();
        }

        private static void Write(StringBuilder sb, object value)
        {
            if (value == null)
            {
                sb.Append("null");
                return;
            }
            if (value is string || value is char || value is Enum)
            {
                WriteString(sb, value.ToString());
                return;
            }
            if (value is bool)
            {
                sb.Append((bool)value ? "true" : "false");
                return;
            }
            if (value is float || value is double)
            {
                double d = Convert.ToDouble(value, CultureInfo.InvariantCulture);
                if (double.IsNaN(d) || double.IsInfinity(d))
                {
                    sb.Append("null");
                }
                else
                {
                    sb.Append(value is float ? ((float)value).ToString("R", CultureInfo.InvariantCulture) : d.ToString("R", CultureInfo.InvariantCulture));
                }
                return;
            }
            if (value is IConvertible && Type.GetTypeCode(value.GetType()) != TypeCode.Object && Type.GetTypeCode(value.GetType()) != TypeCode.DateTime)
            {
                sb.Append(Convert.ToString(value, CultureInfo.InvariantCulture));
                return;
            }
            IDictionary dictionary = value as IDictionary;
            if (dictionary != null)
            {
                sb.Append('{');
                bool first = true;
                foreach (DictionaryEntry entry in dictionary)
                {
                    if (!first)
                    {
                        sb.Append(',');
                    }
                    first = false;
                    WriteString(sb, Convert.ToString(entry.Key, CultureInfo.InvariantCulture));
                    sb.Append(':');
                    Write(sb, entry.Value);
                }
                sb.Append('}');
                return;
            }
            IEnumerable list = value as IEnumerable;
            if (list != null)
            {
                sb.Append('[');
                bool first = true;
                foreach (object item in list)
                {
                    if (!first)
                    {
                        sb.Append(',');
                    }
                    first = false;
                    Write(sb, item);
                }
                sb.Append(']');
                return;
            }
            // Any other object, a DateTime too, is written as its invariant ToString text in
            // quotes. JsonFx's own writer turns a plain object into a JSON object of its public
            // properties and fields.
            WriteString(sb, Convert.ToString(value, CultureInfo.InvariantCulture));
        }

        private static void WriteString(StringBuilder sb, string s)
        {
            sb.Append('"');
            foreach (char c in s)
            {
                switch (c)
                {
                    case '"': sb.Append("\\\""); break;
                    case '\\': sb.Append("\\\\"); break;
                    case '\n': sb.Append("\\n"); break;
                    case '\r': sb.Append("\\r"); break;
                    case '\t': sb.Append("\\t"); break;
                    case '\b': sb.Append("\\b"); break;
                    case '\f': sb.Append("\\f"); break;
                    default:
                        if (c < ' ')
                        {
                            sb.Append("\\u").Append(((int)c).ToString("x4", CultureInfo.InvariantCulture));
                        }
                        else
                        {
                            sb.Append(c);
                        }
                        break;
                }
            }
            sb.Append('"');
        }
    }
}
