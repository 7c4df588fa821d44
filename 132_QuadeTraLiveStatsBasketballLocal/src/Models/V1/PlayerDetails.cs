/*
 * Wraps a player's custom values; only the year entry is modelled, as a nullable enum read through
 * EnumSerializer.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Basketball.LocalStorage.Converters;
using Newtonsoft.Json;

namespace QuadeTra.LiveStats.Basketball.LocalStorage.Models.V1
{
    [DataContract]
    public class PlayerDetails
    {
        [DataMember(Name = "year")]
        [JsonConverter(typeof(EnumSerializer))]
        public PlayerEnrollmentYear? PlayerYear { get; set; }
    }
}
