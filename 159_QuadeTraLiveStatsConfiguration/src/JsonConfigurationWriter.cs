/*
 * Builds a JSON object in memory from key/value writes and saves it to a file. LoadFromFile can
 * first replace the object with a file's contents so that later writes update it, and SaveToFile
 * writes the current object out. Keys and section names get their first letter lowercased, which
 * matches JsonConfigurationReader.
 */
using System;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Linq;

namespace QuadeTra.LiveStats.Configuration
{
	public class JsonConfigurationWriter : IConfigurationWriter
	{
		private JObject jsonObject;
		private readonly JsonSerializer serializer;

		public JsonConfigurationWriter()
		{
			this.jsonObject = new JObject();
			this.serializer = new JsonSerializer();
			// Enum values are written as their names rather than as numbers.
			this.serializer.Converters.Add(new StringEnumConverter());
			this.serializer.Formatting = Formatting.Indented;
		}

		public void LoadFromFile(string configFilePath)
		{
			if (string.IsNullOrWhiteSpace(configFilePath))
				throw new ArgumentException("Value is empty.", nameof(configFilePath));

			var txt = File.ReadAllText(configFilePath);
			// Replaces everything written so far with the parsed file.
			this.jsonObject = JObject.Parse(txt);
		}

		public void WriteValue<T>(string key, T value) => 
			this.AddValue(null, key, value);

		public void WriteValue<T>(string section, string key, T value) => 
			this.AddValue(section, key, value);

		private void AddValue<T>(string section, string key, T value)
		{
			if (string.IsNullOrWhiteSpace(key))
				throw new ArgumentException("Value is empty.", nameof(key));
			
			this.LowercaseInitial(ref key);
			this.LowercaseInitial(ref section);

			JToken target = this.jsonObject;
			JToken valueToken;

			if (!string.IsNullOrEmpty(section))
			{
				target = this.jsonObject.GetValue(section);
				// A missing section is created as an empty object on its first write.
				if (target == null)
				{
					var newToken = new JObject();
					this.jsonObject.Add(section, newToken);
					target = this.jsonObject.GetValue(section);
				}
			}

			// A null value is stored as a JSON null under the key, and writing an existing key
			// replaces its value.
			valueToken = value == null ? null : JToken.FromObject(value, this.serializer);
			if (target != null)
			{
				target[key] = valueToken;
			}
		}

		public void SaveToFile(string configFilePath)
		{
			if (string.IsNullOrWhiteSpace(configFilePath))
				throw new ArgumentException("Value is empty.", nameof(configFilePath));

			File.WriteAllText(configFilePath, this.jsonObject.ToString());
		}

		private void LowercaseInitial(ref string name) =>
			name = string.IsNullOrWhiteSpace(name) ? name : char.ToLowerInvariant(name[0]) + name.Substring(1);
	}
}
