/*
 * Logo data in up to four ImageInfo variants; ImageConverter reads an array-shaped logo as null.
 */
using System;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace QuadeTra.LiveStats.Basketball.Altavel.DataWareHouse.RestClient.DataContracts
{
	[DataContract]
	[JsonConverter(typeof(ImageConverter))]
	public class Image
	{
		[DataMember(Name = "T1")]
		public ImageInfo T1 { get; set; }

		[DataMember(Name = "S1")]
		public ImageInfo S1 { get; set; }

		[DataMember(Name = "M1")]
		public ImageInfo M1 { get; set; }

		[DataMember(Name = "L1")]
		public ImageInfo L1 { get; set; }
	}

	public class ImageConverter : CustomCreationConverter<Image>
	{
		public override Image Create(Type objectType)
		{
			return new Image();
		}

		public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
		{
			// An array where an object is expected is passed to Populate with a throwaway string
			// array and null is returned; any other token goes to the base converter, which builds
			// the Image through Create.
			if (reader.TokenType == JsonToken.StartArray)
			{
				serializer.Populate(reader, new string[] { });
				return null;
			}
			else
				return base.ReadJson(reader, objectType, existingValue, serializer);
		}
	}
}
