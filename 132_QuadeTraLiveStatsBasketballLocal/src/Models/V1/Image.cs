/*
 * Models an image as four ImageInfo variants keyed T1, S1, M1 and L1; the class attribute makes
 * every Image property read through ImageConverter.
 */
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace QuadeTra.LiveStats.Basketball.LocalStorage.Models.V1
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
        public override Image Create(System.Type objectType)
        {
            return new Image();
        }
        /// <summary>
        /// A JSON array, such as an empty [] sent instead of an object, is read into a throwaway
        /// empty string array to advance the reader, and null is returned; other tokens go to the
        /// base, which fills the instance from Create.
        /// </summary>
        public override object ReadJson(JsonReader reader, System.Type objectType, object existingValue, JsonSerializer serializer)
        {
            if (reader.TokenType == JsonToken.StartArray)
            {
                serializer.Populate(reader, new string[] { });
                return null;
            }
            return base.ReadJson(reader, objectType, existingValue, serializer);
        }
    }
}
