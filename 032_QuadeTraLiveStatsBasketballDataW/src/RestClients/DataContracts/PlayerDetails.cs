/*
 * Reads the "year" entry of a player's "customValues" block through EnumSerializer. An
 * unrecognised year becomes null.
 */
using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace QuadeTra.LiveStats.Basketball.DataWarehouse.RestClients.DataContracts
{
    [DataContract]
    public class PlayerDetails
    {
        [DataMember(Name ="year")]
        [JsonConverter(typeof(QuadeTra.LiveStats.Basketball.DataWarehouse.RestClients.EnumSerializer))]
        public PlayerEnrollmentYear? PlayerYear { get; set; } 
    }
}
