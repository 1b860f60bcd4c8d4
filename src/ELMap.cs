/*
 * Turns a parsed JSON object into a dictionary, with GetValue recursing so nested objects become
 * ELMaps, arrays become lists and numbers become doubles; true, false and null are stored as null.
 * A repeated key keeps its last value. The typed getters return the fallback when the key is
 * missing or its value is not a number.
 */
using System.Collections.Generic;
using System.Text.Json;

/// <summary>
/// Key-value map read from JSON: numbers are doubles, text is a string, arrays are List of object
/// and objects are ELMaps.
/// </summary>
public class ELMap {

	private Dictionary<string, object> properties = new Dictionary<string, object>();

	public ELMap(JsonElement map) {
		// EnumerateObject throws when the element is not a JSON object.
		foreach(JsonProperty property in map.EnumerateObject()) {
			properties[property.Name] = GetValue(property.Value);
		}
	}

	private static object GetValue(JsonElement element) {
		switch(element.ValueKind) {
			case JsonValueKind.Object:
				return new ELMap(element);
			case JsonValueKind.Array:
				List<object> list = new List<object>();
				foreach(JsonElement item in element.EnumerateArray()) {
					list.Add(GetValue(item));
				}
				return list;
			case JsonValueKind.Number:
				return element.GetDouble();
			case JsonValueKind.String:
				return element.GetString();
		}
		return null;
	}

	public bool ContainsProperty(string key) {
		return properties.ContainsKey(key);
	}

	public object GetProperty(string key) {
		object value;
		properties.TryGetValue(key, out value);
		return value;
	}

	public int GetIntValueForKey(string key, int fallback) {
		object value = GetProperty(key);
		// The cast truncates toward zero: 3.9 gives 3 and -2.5 gives -2.
		return value is double ? (int)(double)value : fallback;
	}

	public float GetFloatValueForKey(string key, float fallback) {
		object value = GetProperty(key);
		return value is double ? (float)(double)value : fallback;
	}

	public double GetDoubleValueForKey(string key, double fallback) {
		object value = GetProperty(key);
		return value is double ? (double)value : fallback;
	}
}
