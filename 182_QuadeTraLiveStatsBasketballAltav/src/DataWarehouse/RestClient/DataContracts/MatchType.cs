/*
 * Enumerates match kinds, with PRESEASON written as one word on the wire, as EnumMember gives it.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Altavel.DataWareHouse.RestClient.DataContracts
{
    [DataContract]
    public enum MatchType
    {
        [EnumMember(Value = "REGULAR")]
        Regular,

        [EnumMember(Value = "PRESEASON")]
        PreSeason,

        [EnumMember(Value = "FINALS")]
        Finals
    }
}
