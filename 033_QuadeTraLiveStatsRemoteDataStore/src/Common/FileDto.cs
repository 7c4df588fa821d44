using System.Runtime.Serialization;
using System.Text.Json.Serialization;

namespace QuadeTra.LiveStats.RemoteDataStore.Contracts.V1.Common
{
    /// <summary>
    /// Represents a file linked to a match fixture.
    /// </summary>
    [DataContract]
    public sealed record FileDto
    {
        /// <summary>
        /// Gets or sets the file identifier.
        /// </summary>
        [DataMember(Name = "fileId")]
        [JsonPropertyName("fileId")]
        public string FileId { get; set; }

        /// <summary>
        /// Gets or sets the file metadata.
        /// </summary>
        [DataMember(Name = "metadata")]
        [JsonPropertyName("metadata")]
        public string Metadata { get; set; }

        /// <summary>
        /// Gets or sets the access URL of the file.
        /// </summary>
        [DataMember(Name = "url")]
        [JsonPropertyName("url")]
        public string Url { get; set; }

        /// <summary>
        /// Gets or sets the payload of the file.
        /// </summary>
        [DataMember(Name = "payload")]
        [JsonPropertyName("payload")]
        public string Payload { get; set; }
    }
}
