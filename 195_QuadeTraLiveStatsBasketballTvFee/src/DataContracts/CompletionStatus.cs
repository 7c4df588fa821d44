/*
 * Completion state of a match, with uppercase wire Values. Unspecified, member 0, is the default
 * for an unset state.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.TvFeed.DataContracts
{
    [DataContract]
    public enum CompletionStatus
    {
        [EnumMember(Value = "")]
        Unspecified,
        [EnumMember(Value = "NOT_COMPLETE")]
        NotComplete,
        [EnumMember(Value = "COMPLETE")]
        Complete,
        [EnumMember(Value = "FORFEIT")]
        Forfeit,
        [EnumMember(Value = "FORFEITAGAINST")]
        Forfeitagainst
    }
}
