/*
 * Image is a match image entry read from license JSON. ImageData is what
 * LicensingClient.GetImageAsync returns: the bytes as Base64 and a lowercased URL extension.
 */
using System.Runtime.Serialization;

using QuadeTra.LiveStats.Core.Serialization;

using Newtonsoft.Json;

namespace QuadeTra.LiveStats.Licensing.DataContracts
{
    [DataContract]
    public class Image
    {
        [DataMember(Name = "url")]
        public string Url { get; set; }

        /// <summary>
        /// Read from the JSON "type" field.
        /// </summary>
        [DataMember(Name = "type")]
        public ImagePosition Position { get; set; }

        [DataMember(Name = "locked")]
        [JsonConverter(typeof(BooleanJsonConverter))]
        public bool IsLockedToPosition { get; set; }
    }

    public class ImageData
    {
        public string Base64 { get; set; }

        public string Format { get; set; }
    }
}
