/*
 * Maps how a match was completed to feed texts, including the two forfeit cases FORFEIT and
 * FORFEITAGAINST; zero, the enum default, means unset.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.ALTAVAN.Compatibility.Volleyball.Feed.DataContracts.Messages
{
    [DataContract]
    public enum CompletionStatus
    {
        [EnumMember(Value = "")]
        Unspecified = 0,
        [EnumMember(Value = "NOT_COMPLETE")]
        NotComplete = 1,
        [EnumMember(Value = "COMPLETE")]
        Complete = 2,
        [EnumMember(Value = "FORFEIT")]
        Forfeit = 3,
        [EnumMember(Value = "FORFEITAGAINST")]
        Forfeitagainst = 4
    }
}
