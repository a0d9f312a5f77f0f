// Stands in for MiniJSON, Facebook.MiniJSON and JsonFx.Json: MiniJSON is a facade over Newtonsoft.Json; the other two are
// only named by `using` directives, so each keeps one empty class for its namespace to exist.
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace MiniJSON
{
	/// <summary>Objects become Dictionary&lt;string, object&gt;, arrays List&lt;object&gt;, integers long, other numbers double; bad JSON gives null.</summary>
	public static class Json
	{
		public static object Deserialize(string json) { return JsonTree.Parse(json); }
	}
}

namespace Facebook.MiniJSON
{
	public static class Json { }
}

namespace JsonFx.Json
{
	public class JsonReader { }
}

static class JsonTree
{
	internal static object Parse(string json)
	{
		if (json == null) return null;
		try
		{
			using (JsonTextReader reader = new JsonTextReader(new StringReader(json)))
			{
				reader.DateParseHandling = DateParseHandling.None;
				reader.FloatParseHandling = FloatParseHandling.Double;
				return Convert(JToken.ReadFrom(reader));
			}
		}
		catch (JsonException)
		{
			return null;
		}
	}

	static object Convert(JToken token)
	{
		switch (token.Type)
		{
			case JTokenType.Object:
				Dictionary<string, object> dict = new Dictionary<string, object>();
				foreach (JProperty p in ((JObject)token).Properties()) dict[p.Name] = Convert(p.Value);
				return dict;
			case JTokenType.Array:
				List<object> list = new List<object>();
				foreach (JToken t in (JArray)token) list.Add(Convert(t));
				return list;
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
