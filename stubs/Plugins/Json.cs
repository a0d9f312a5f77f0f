// Stands in for MiniJSON, Facebook.MiniJSON and JsonFx.Json: facades over Newtonsoft.Json giving the same plain object trees.
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace MiniJSON
{
	/// <summary>Objects become Dictionary&lt;string, object&gt;, arrays List&lt;object&gt;, integers long, other numbers double; bad JSON gives null.</summary>
	public static class Json
	{
		public static object Deserialize(string json) { return JsonTree.Parse(json, false); }
		public static string Serialize(object obj) { return JsonConvert.SerializeObject(obj); }
	}
}

namespace Facebook.MiniJSON
{
	public static class Json
	{
		public static object Deserialize(string json) { return JsonTree.Parse(json, false); }
		public static string Serialize(object obj) { return JsonConvert.SerializeObject(obj); }
	}
}

namespace JsonFx.Json
{
	public class JsonReader
	{
		/// <summary>Objects become Dictionary&lt;string, object&gt; and arrays object[].</summary>
		public static object Deserialize(string value) { return JsonTree.Parse(value, true); }
		public static T Deserialize<T>(string value) { return JsonConvert.DeserializeObject<T>(value); }
	}

	public class JsonWriter
	{
		public static string Serialize(object value) { return JsonConvert.SerializeObject(value); }
	}
}

static class JsonTree
{
	internal static object Parse(string json, bool arraysAsArrays)
	{
		if (json == null) return null;
		try
		{
			using (JsonTextReader reader = new JsonTextReader(new StringReader(json)))
			{
				reader.DateParseHandling = DateParseHandling.None;
				reader.FloatParseHandling = FloatParseHandling.Double;
				return Convert(JToken.ReadFrom(reader), arraysAsArrays);
			}
		}
		catch (JsonException)
		{
			return null;
		}
	}

	static object Convert(JToken token, bool arraysAsArrays)
	{
		switch (token.Type)
		{
			case JTokenType.Object:
				Dictionary<string, object> dict = new Dictionary<string, object>();
				foreach (JProperty p in ((JObject)token).Properties()) dict[p.Name] = Convert(p.Value, arraysAsArrays);
				return dict;
			case JTokenType.Array:
				List<object> list = new List<object>();
				foreach (JToken t in (JArray)token) list.Add(Convert(t, arraysAsArrays));
				return arraysAsArrays ? (object)list.ToArray() : list;
			case JTokenType.Integer:
				object v = ((JValue)token).Value;
				return v is long ? v : (object)System.Convert.ToDouble(v);
			case JTokenType.Float:
				return System.Convert.ToDouble(((JValue)token).Value);
			case JTokenType.Null:
			case JTokenType.Undefined:
				return null;
			default:
				return ((JValue)token).Value;
		}
	}
}
