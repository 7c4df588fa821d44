using System;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Basketball.DataTransfer.GameFileHandling;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace QuadeTra.LiveStats.Basketball.DataTransfer
{
    /// <summary>
    /// Header written ahead of the game body; only the version is required.
    /// </summary>
    [DataContract]
    public class GameFileHeader
    {
        [DataMember(Name = "version", IsRequired = true)]
        public GameFileVersion Version { get; set; }

        /// <summary>
        /// Optional fields use EmitDefaultValue = false, so null values are left out of the output.
        /// </summary>
        [DataMember(Name = "applicationName", EmitDefaultValue = false)]
        public string ApplicationName { get; set; }

        /// <summary>
        /// The application version that was used to write the file.
        /// </summary>
        [DataMember(Name = "applicationVersion", EmitDefaultValue = false)]
        [JsonConverter(typeof(VersionConverter))]
        public Version ApplicationVersion { get; set; }

        /// <summary>
        /// Date Time (UTC) when a file was created.
        /// </summary>
        [DataMember(Name = "createdAtUtc", EmitDefaultValue = false)]
        public DateTime? CreatedAtUtc { get; set; }
    }
}
