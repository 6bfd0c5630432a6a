// Replacement for LitJson, which no registry here serves: only what src/ calls, handed on to System.Text.Json.
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;

namespace LitJson {

	public class JsonData {
		readonly JsonElement element;

		public JsonData (JsonElement element) {
			this.element = element;
		}

		// Throws on a missing key.
		public JsonData this[string key] { get { return new JsonData (element.GetProperty (key)); } }

		public ICollection<string> Keys { get { return element.EnumerateObject ().Select (p => p.Name).ToList (); } }

		public override string ToString () {
			// Objects give their JSON text here; LitJson returns a fixed label.
			return element.ValueKind == JsonValueKind.String ? element.GetString () : element.GetRawText ();
		}
	}

	public static class JsonMapper {
		// Only JsonData[] is asked for; throws on text that is not a JSON array.
		public static T ToObject<T> (string json) {
			return (T)(object)JsonDocument.Parse (json).RootElement.EnumerateArray ().Select (e => new JsonData (e)).ToArray ();
		}
	}
}
