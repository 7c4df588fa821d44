/*
 * Geographic reach of a league with uppercase wire Values. "INTERNATIONAL" also appears in
 * CompetitionStandard, which is allowed across separate enums.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.TvFeed.DataContracts
{
    [DataContract]
    public enum LeagueGeographicRegion
    {
        [EnumMember(Value = "")]
        Unspecified,
        [EnumMember(Value = "LOCAL")]
        Local,
        [EnumMember(Value = "STATE")]
        State,
        [EnumMember(Value = "NATIONAL")]
        National,
        [EnumMember(Value = "INTERNATIONAL")]
        International
    }
}
