/*
 * Holds the custom values block for a player, currently only the enrollment year. Clone copies
 * that nullable enum.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Basketball.DataWarehouse.Converters;
using Newtonsoft.Json;

namespace QuadeTra.LiveStats.Basketball.DataWarehouse.LiveStream.DataContracts;

[DataContract]
public class PlayerDetails
{
    [DataMember(Name = "year")]
    [JsonConverter(typeof(UnknownStringTolerantEnumConverter))]
    public PlayerEnrollmentYear? PlayerYear { get; set; }

    public PlayerDetails Clone()
    {
        return new PlayerDetails
        {
            PlayerYear = PlayerYear
        };
    }
}
