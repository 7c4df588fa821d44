/*
 * Holds the values found under a player's customValues key. The JSON key "year" fills PlayerYear
 * through EnumSerializer.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Basketball.LocalStorage.Converters;
using Newtonsoft.Json;

namespace QuadeTra.LiveStats.Basketball.LocalStorage.Models.V2;

[DataContract]
public sealed class PlayerDetails
{
    [DataMember(Name = "year")]
    [JsonConverter(typeof(EnumSerializer))]
    public PlayerEnrollmentYear? PlayerYear { get; set; }
}
