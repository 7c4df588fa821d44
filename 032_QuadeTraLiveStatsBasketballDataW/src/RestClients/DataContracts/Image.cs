/*
 * Maps an image block with four ImageInfo entries, keyed T1, S1, M1 and L1. The ImageConverter
 * attribute on the class routes every Image read through the converter below.
 */
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace QuadeTra.LiveStats.Basketball.DataWarehouse.RestClients.DataContracts
{
    [DataContract]
    [JsonConverter(typeof(ImageConverter))]
    public class Image
    {
        [DataMember(Name="T1")]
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

        public override object ReadJson(JsonReader reader, System.Type objectType, object existingValue, JsonSerializer serializer)
        {
            // An array token stands where an image object is expected.
            if (reader.TokenType == JsonToken.StartArray)
            {
                // Populate reads through the array's tokens so the reader moves past them, and
                // null is returned as the image.
                serializer.Populate(reader, new string[] { });
                return null;
            }
            else
            {
                // Any other token goes to CustomCreationConverter, which builds the Image with
                // Create and fills it from the object.
                return base.ReadJson(reader, objectType, existingValue, serializer);
            }
        }
    }
}
