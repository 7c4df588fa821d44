/*
 * Maps the state of a match to the feed's uppercase texts. Each member is numbered by hand from 1
 * to 16, and zero is left as the unset default that an untouched field reads as.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.ALTAVAN.Compatibility.Volleyball.Feed.DataContracts
{
    [DataContract]
    public enum MatchStatus
    {
        [EnumMember(Value = "")]
        Unspecified = 0,
        [EnumMember(Value = "READY")]
        Ready = 1,
        [EnumMember(Value = "WARMUP")]
        Warmup = 2,
        [EnumMember(Value = "PREMATCH")]
        Prematch = 3,
        [EnumMember(Value = "ANTHEM")]
        Anthem = 4,
        [EnumMember(Value = "ROSTERDEFINED")]
        RosterDefined = 5,
        [EnumMember(Value = "ONCOURT")]
        OnCourt = 6,
        [EnumMember(Value = "COUNTDOWN")]
        Countdown = 7,
        /// <summary>
        /// InProgress and GameSetBreak are the texts INPROGRESS and GAMESETBREAK, with no
        /// underscore, unlike the IN_PROGRESS text of the schedule message status.
        /// </summary>
        [EnumMember(Value = "INPROGRESS")]
        InProgress = 8,
        [EnumMember(Value = "GAMESETBREAK")]
        GameSetBreak = 9,
        [EnumMember(Value = "INTERRUPTED")]
        Interrupted = 10,
        [EnumMember(Value = "CANCELLED")]
        Cancelled = 11,
        [EnumMember(Value = "FINISHED")]
        Finished = 12,
        [EnumMember(Value = "PROTESTED")]
        Protested = 13,
        [EnumMember(Value = "COMPLETE")]
        Complete = 14,
        [EnumMember(Value = "RESCHEDULED")]
        Rescheduled = 15,
        [EnumMember(Value = "DELAYED")]
        Delayed = 16
    }
}
