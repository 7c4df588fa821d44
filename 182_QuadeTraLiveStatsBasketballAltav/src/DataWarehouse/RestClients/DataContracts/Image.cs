using System;
using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace QuadeTra.LiveStats.Basketball.Altavel.DataWarehouse.RestClients.DataContracts
{
    /// <summary>
    /// Every Image is read through ImageConverter, which lets a property typed Image receive either
    /// an object or an array.
    /// </summary>
    [DataContract]
    [JsonConverter(typeof(ImageConverter))]
    public class Image
    {
        [DataMember(Name="T1")]
        public ImageInfo T1 { get; set; }
        
        [DataMember(Name="S1")]
        public ImageInfo S1 { get; set; }
        
        [DataMember(Name="M1")]
        public ImageInfo M1 { get; set; }
        
        [DataMember(Name="L1")]
        public ImageInfo L1 { get; set; }
    }

    /// <summary>
    /// Builds an Image through CustomCreationConverter and also accepts an array in place of an
    /// object.
    /// </summary>
    public class ImageConverter : CustomCreationConverter<Image>
    {
        public override Image Create(Type objectType)
        {
            return new Image();
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer) {
            // An array carries no image data this type can use. Its tokens are consumed so the
            // reader moves past the whole array, and the property becomes null.
            if (reader.TokenType == JsonToken.StartArray) {
                serializer.Populate(reader, Array.Empty<String>()); // Will ignore array content
                return null;
            } else {
                // An object token is populated into a new Image from Create.
                return base.ReadJson(reader, objectType, existingValue, serializer);
            }
        }
    }
}
