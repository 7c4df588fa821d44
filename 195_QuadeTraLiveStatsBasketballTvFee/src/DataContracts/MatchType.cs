/*
 * Match categories with uppercase wire Values. Unspecified, member 0, is the default.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.TvFeed.DataContracts
{
    [DataContract]
    public enum MatchType
    {
        [EnumMember(Value = "")]
        Unspecified,
        [EnumMember(Value = "PRESEASON")]
        PreSeason,
        [EnumMember(Value = "REGULAR")]
        Regular,
        [EnumMember(Value = "FINALS")]
        Finals
    }
}
