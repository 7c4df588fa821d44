/*
 * Reads configuration values from a parsed JSON object, either at the top level or inside a named
 * section object. Keys and section names have their first letter lowercased before lookup, so a
 * property name such as WebHostPortNumber matches webHostPortNumber in the file.
 */
using System;
using System.IO;
using Newtonsoft.Json.Linq;

namespace QuadeTra.LiveStats.Configuration
{
	public class JsonConfigurationReader : IConfigurationReader
	{
		private readonly JObject jsonObject;

		private JsonConfigurationReader(JObject jsonObject) => this.jsonObject = jsonObject;

		public static IConfigurationReader FromFile(string configFilePath)
		{
			var configJson = File.ReadAllText(configFilePath);
			return FromJson(configJson);
		}

		public static IConfigurationReader FromJson(string json)
		{
			return new JsonConfigurationReader(JObject.Parse(json));
		}

		public T GetValueOrDefault<T>(string key, T defaultValue) =>
			this.TryGetValue<T>(key, out T value) ? value : defaultValue;

		public T GetValueOrDefault<T>(string section, string key, T defaultValue) =>
			this.TryGetValue<T>(section, key, out T value) ? value : defaultValue;

		public bool TryGetValue<T>(string key, out T value) => this.TryGetValue<T>(null, key, out value);

		public bool TryGetValue<T>(string section, string key, out T value)
		{
			// A blank key is rejected. A blank or null section means the top level.
			if (string.IsNullOrWhiteSpace(key))
				throw new ArgumentException("Value is empty.", nameof(key));
			return this.TryParseKey(section, key, out value);
		}

		private bool TryParseKey<T>(string section, string key, out T value)
		{
			this.LowercaseInitial(ref section);
			this.LowercaseInitial(ref key);

			JToken token = this.jsonObject;
			if (!string.IsNullOrEmpty(section))
			{
				// A missing section, or one that is not a JSON object, counts as an absent key.
				if (!this.jsonObject.TryGetValue(section, out token) || !(token is JObject))
				{
					value = default(T);
					return false;
				}
			}
			if (((JObject)token).TryGetValue(key, out token))
			{
				// ToObject converts the JSON token to T. A token that cannot be converted throws
				// instead of returning false.
				value = token.ToObject<T>();
				return true;
			}
			value = default(T);
			return false;
		}

		private void LowercaseInitial(ref string name) => 
			name = string.IsNullOrWhiteSpace(name) ? name : char.ToLowerInvariant(name[0]) + name.Substring(1);
	}
}
