/*
 * Maps the phase of the season a match belongs to (preseason, regular or finals) to feed texts;
 * zero means unset.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.ALTAVAN.Compatibility.Volleyball.Feed.DataContracts
{
    [DataContract]
    public enum MatchType
    {
        [EnumMember(Value = "")]
        Unspecified = 0,
        [EnumMember(Value = "PRESEASON")]
        PreSeason = 1,
        [EnumMember(Value = "REGULAR")]
        Regular = 2,
        [EnumMember(Value = "FINALS")]
        Finals = 3
    }
}
