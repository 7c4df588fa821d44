/*
 * Turns DTOs into JSON and back with Newtonsoft.Json, with Serialize and Deserialize sharing one
 * settings object so that Deserialize can read what Serialize writes.
 */
using System.Collections.Generic;
using QuadeTra.LiveStats.DataContracts;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

using QuadeTra.LiveStats.Basketball.DataTransfer;

namespace QuadeTra.LiveStats.Basketball.Altavan.WinDesktopApp.Infrastructure {
	public class DtoSerializer : IDtoSerializer {
		private readonly JsonSerializerSettings serializerSettings;

		public DtoSerializer() {
			// TypeNameHandling.Auto writes a $type entry when a value's runtime type differs from
			// its declared type, so derived DTOs come back as the right type. StringEnumConverter
			// writes enums as their names, not numbers.
			serializerSettings = new JsonSerializerSettings {
				TypeNameHandling = TypeNameHandling.Auto,
				Converters = new List<JsonConverter> {
					new StringEnumConverter()
				}
			};
		}

		public TDto Deserialize<TDto>(string json) where TDto : class =>
			JsonConvert.DeserializeObject<TDto>(json, serializerSettings);

		public string Serialize<TDto>(TDto dto) where TDto : class =>
			JsonConvert.SerializeObject(dto, serializerSettings);
	}
}
