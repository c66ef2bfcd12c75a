// Stand-in for the JsonFx library (Pathfinding.Serialization.JsonFx): JsonReader and JsonWriter, handed on to Newtonsoft.Json; enums are written by name, as JsonFx does.
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Pathfinding.Serialization.JsonFx
{
	public static class JsonReader
	{
		public static T Deserialize<T>(string value)
		{
			return JsonConvert.DeserializeObject<T>(value);
		}
	}

	public static class JsonWriter
	{
		public static string Serialize(object value)
		{
			return JsonConvert.SerializeObject(value, new StringEnumConverter());
		}
	}
}
