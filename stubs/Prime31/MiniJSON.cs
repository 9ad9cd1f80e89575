// Stand-in for Prime31's MiniJSON, on System.Text.Json: objects are Hashtables, arrays ArrayLists; integers come back
// as int (long past int's range; callers read them with int.Parse(x.ToString()) or casts), other numbers as double.
using System;
using System.Collections;
using System.IO;
using System.Text.Encodings.Web;
using System.Text.Json;

public static class MiniJSON
{
	public static string jsonEncode(object json)
	{
		MemoryStream stream = new MemoryStream();
		using (Utf8JsonWriter writer = new Utf8JsonWriter(stream, new JsonWriterOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping }))
			Write(writer, json);
		return System.Text.Encoding.UTF8.GetString(stream.ToArray());
	}

	// null when the text is not JSON
	public static object jsonDecode(string json)
	{
		try
		{
			using (JsonDocument doc = JsonDocument.Parse(json))
				return Read(doc.RootElement);
		}
		catch (Exception e) when (e is JsonException || e is ArgumentNullException)
		{
			return null;
		}
	}

	static void Write(Utf8JsonWriter w, object value)
	{
		switch (value)
		{
			case null: w.WriteNullValue(); break;
			case string s: w.WriteStringValue(s); break;
			case bool b: w.WriteBooleanValue(b); break;
			case float f: w.WriteNumberValue(f); break;
			case double d: w.WriteNumberValue(d); break;
			case decimal m: w.WriteNumberValue(m); break;
			case sbyte or byte or short or ushort or int or uint or long: w.WriteNumberValue(Convert.ToInt64(value)); break;
			case ulong u: w.WriteNumberValue(u); break;
			case IDictionary dict:
				w.WriteStartObject();
				foreach (DictionaryEntry entry in dict)
				{
					w.WritePropertyName(entry.Key.ToString());
					Write(w, entry.Value);
				}
				w.WriteEndObject();
				break;
			case IEnumerable list:
				w.WriteStartArray();
				foreach (object item in list)
					Write(w, item);
				w.WriteEndArray();
				break;
			default: w.WriteStringValue(value.ToString()); break;
		}
	}

	static object Read(JsonElement e)
	{
		switch (e.ValueKind)
		{
			case JsonValueKind.Object:
				Hashtable table = new Hashtable();
				foreach (JsonProperty p in e.EnumerateObject())
					table[p.Name] = Read(p.Value);
				return table;
			case JsonValueKind.Array:
				ArrayList list = new ArrayList();
				foreach (JsonElement item in e.EnumerateArray())
					list.Add(Read(item));
				return list;
			case JsonValueKind.String: return e.GetString();
			case JsonValueKind.Number:
				if (e.TryGetInt32(out int i)) return i;
				if (e.TryGetInt64(out long l)) return l;
				return e.GetDouble();
			case JsonValueKind.True: return true;
			case JsonValueKind.False: return false;
			default: return null;
		}
	}
}
