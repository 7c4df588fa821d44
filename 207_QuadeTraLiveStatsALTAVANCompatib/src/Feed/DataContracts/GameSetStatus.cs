/*
 * Maps the state of a game set to feed texts, from PENDING through STARTED and ENDED to CONFIRMED,
 * with zero as the unset default.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.ALTAVAN.Compatibility.Volleyball.Feed.DataContracts
{
    [DataContract]
    public enum GameSetStatus
    {
        [EnumMember(Value = "")]
        Unspecified = 0,
        [EnumMember(Value = "PENDING")]
        Pending = 1,
        [EnumMember(Value = "STARTED")]
        Started = 2,
        [EnumMember(Value = "ENDED")]
        Ended = 3,
        [EnumMember(Value = "CONFIRMED")]
        Confirmed = 4
    }
}
