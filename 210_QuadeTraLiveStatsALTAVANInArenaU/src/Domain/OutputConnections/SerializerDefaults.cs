/*
 * Shared JSON settings both connection repositories use for their files: camelCase names, no
 * embedded type names, indented text, nulls kept and enums written by name. Because enums are
 * stored by name, renaming an enum member breaks reading saved files.
 */
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json.Serialization;

namespace QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Domain.OutputConnections
{
	public static class SerializerDefaults
	{
		public static readonly JsonSerializerSettings TypelessSettings = new JsonSerializerSettings
		{
			ContractResolver = new CamelCasePropertyNamesContractResolver(),
			TypeNameHandling = TypeNameHandling.None,
			Formatting = Formatting.Indented,
			NullValueHandling = NullValueHandling.Include,
            Converters = new List<JsonConverter> { new StringEnumConverter() }
		};
	}
}
