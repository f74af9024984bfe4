// Stand-in for the third-party "JSONObject" Unity asset (global class JSONObject); not the asset. Only the
// members the game uses; parsing is done by System.Text.Json, writing by its Utf8JsonWriter.
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.Json;

/// <summary>
/// Holds one JSON value as a type tag with a string, number or bool, or an ordered value list with
/// parallel keys; parsing and ToString go through System.Text.Json.
/// </summary>
public class JSONObject
{
	public enum Type { NULL, STRING, NUMBER, OBJECT, ARRAY, BOOL }

	public Type type = Type.NULL;
	/// <summary>The values of an array, or of an object (in the order of its keys).</summary>
	public ArrayList list;
	public string str;
	public double n;
	public bool b;
	private List<string> m_Keys;

	public JSONObject(Type t)
	{
		type = t;
		if (t == Type.ARRAY || t == Type.OBJECT)
		{
			list = new ArrayList();
			m_Keys = new List<string>();
		}
	}

	public JSONObject(Dictionary<string, string> dic) : this(Type.OBJECT)
	{
		foreach (KeyValuePair<string, string> pair in dic)
			AddField(pair.Key, new JSONObject(Type.STRING) { str = pair.Value });
	}

	public JSONObject(string json)
	{
		using (JsonDocument doc = JsonDocument.Parse(json))
			Read(doc.RootElement);
	}

	private JSONObject(JsonElement e)
	{
		Read(e);
	}

	private void Read(JsonElement e)
	{
		switch (e.ValueKind)
		{
			case JsonValueKind.String: type = Type.STRING; str = e.GetString(); break;
			case JsonValueKind.Number: type = Type.NUMBER; n = e.GetDouble(); break;
			case JsonValueKind.True:
			case JsonValueKind.False: type = Type.BOOL; b = e.GetBoolean(); break;
			case JsonValueKind.Array:
				type = Type.ARRAY; list = new ArrayList(); m_Keys = new List<string>();
				foreach (JsonElement item in e.EnumerateArray())
					list.Add(new JSONObject(item));
				break;
			case JsonValueKind.Object:
				type = Type.OBJECT; list = new ArrayList(); m_Keys = new List<string>();
				foreach (JsonProperty p in e.EnumerateObject())
					AddField(p.Name, new JSONObject(p.Value));
				break;
		}
	}

	public JSONObject this[int index]
	{
		get { return (JSONObject)list[index]; }
	}

	/// <summary>The value of the field, or null when the object has no such field.</summary>
	public JSONObject GetField(string name)
	{
		int i = m_Keys == null ? -1 : m_Keys.IndexOf(name);
		return i < 0 ? null : (JSONObject)list[i];
	}

	public void Add(JSONObject obj)
	{
		list.Add(obj);
	}

	/// <summary>
	/// In this stub, a value that is not an OBJECT or ARRAY has no key list, so adding a field to
	/// it throws; the JSONObject asset turns such a value into an object first.
	/// </summary>
	public void AddField(string name, JSONObject obj)
	{
		m_Keys.Add(name);
		list.Add(obj);
	}

	public override string ToString()
	{
		MemoryStream stream = new MemoryStream();
		using (Utf8JsonWriter writer = new Utf8JsonWriter(stream, new JsonWriterOptions { Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping }))
			Write(writer);
		return Encoding.UTF8.GetString(stream.ToArray());
	}

	private void Write(Utf8JsonWriter w)
	{
		switch (type)
		{
			case Type.STRING: w.WriteStringValue(str); break;
			case Type.NUMBER: w.WriteNumberValue(n); break;
			case Type.BOOL: w.WriteBooleanValue(b); break;
			case Type.NULL: w.WriteNullValue(); break;
			case Type.ARRAY:
				w.WriteStartArray();
				foreach (JSONObject item in list)
					item.Write(w);
				w.WriteEndArray();
				break;
			case Type.OBJECT:
				w.WriteStartObject();
				for (int i = 0; i < list.Count; i++)
				{
					w.WritePropertyName(m_Keys[i]);
					((JSONObject)list[i]).Write(w);
				}
				w.WriteEndObject();
				break;
		}
	}
}
