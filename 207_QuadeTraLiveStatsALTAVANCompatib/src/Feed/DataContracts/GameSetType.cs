/*
 * Maps whether a game set is regular or a golden set to feed texts; zero means unset.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.ALTAVAN.Compatibility.Volleyball.Feed.DataContracts
{
    [DataContract]
    public enum GameSetType
    {
        [EnumMember(Value = "")]
        Unspecified = 0,
        [EnumMember(Value = "REGULAR")]
        Regular = 1,
        [EnumMember(Value = "GOLDENSET")]
        GoldenSet = 2
    }
}
