using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace QuadeTra.LiveStats.Prematch.Contracts.V1.Common
{
    /// <summary>
    /// Represents image metadata.
    /// </summary>
    [DataContract]
    public sealed record ImageInfoDto
    {
        /// <summary>
        /// The complete URL to the image file.
        /// </summary>
        [DataMember(Name = "url")]
        [JsonPropertyName("url")]
        public required string Url { get;  init;}

        /// <summary>
        /// The width of the image.
        /// </summary>
        [DataMember(Name = "width")]
        [JsonPropertyName("width")]
        public required int? Width { get;  init;}

        /// <summary>
        /// The height of the image.
        /// </summary>
        [DataMember(Name = "height")]
        [JsonPropertyName("height")]
        public required int? Height { get;  init;}

        /// <summary>
        /// A human-readable string representation of the image's dimensions.
        /// </summary>
        [DataMember(Name = "size")]
        [JsonPropertyName("size")]
        public required string Size { get;  init;}

        /// <summary>
        /// The size of the image in bytes.
        /// </summary>
        [DataMember(Name = "bytes")]
        [JsonPropertyName("bytes")]
        public required int? Bytes { get;  init;}

        /// <summary>
        /// The MIME type of the image.
        /// </summary>
        [DataMember(Name = "type")]
        [JsonPropertyName("type")]
        public required string Type { get;  init;}
    }
}
