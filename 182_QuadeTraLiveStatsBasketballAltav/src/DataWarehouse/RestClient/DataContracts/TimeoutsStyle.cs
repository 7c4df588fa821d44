/*
 * Timeout style, either half or period, serialized as "HALF" or "PERIOD". Half is the 0 default.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Altavel.DataWareHouse.RestClient.DataContracts
{
    [DataContract]
    public enum TimeoutsStyle
    {
        [EnumMember(Value = "HALF")]
        Half,
        [EnumMember(Value = "PERIOD")]
        Period
    }
}
