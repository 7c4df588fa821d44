/*
 * Maps the reach of a league, from LOCAL through STATE and NATIONAL to INTERNATIONAL, to feed
 * texts; zero, the enum default, means unset.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.ALTAVAN.Compatibility.Volleyball.Feed.DataContracts
{
    [DataContract]
    public enum LeagueGeographicRegion
    {
        [EnumMember(Value = "")]
        Unspecified = 0,
        [EnumMember(Value = "LOCAL")]
        Local = 1,
        [EnumMember(Value = "STATE")]
        State = 2,
        [EnumMember(Value = "NATIONAL")]
        National = 3,
        [EnumMember(Value = "INTERNATIONAL")]
        International = 4
    }
}
