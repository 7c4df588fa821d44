/*
 * Obsolete wire shape of one image attached to a match, bound to url, type and locked.
 * ToModelImage copies Url and Position into the model.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Core.Serialization;
using Newtonsoft.Json;

namespace QuadeTra.LiveStats.Licensing.Contracts.Obsoletes
{
    [DataContract]
    public class Image
    {
        [DataMember(Name = "url")]
        public string? Url { get; set; }

        [DataMember(Name = "type")]
        public ImagePosition Position { get; set; }

        [DataMember(Name = "locked")]
        [JsonConverter(typeof(BooleanJsonConverter))]
        public bool IsLockedToPosition { get; set; }
    }
}
