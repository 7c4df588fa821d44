using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.InVenueFeed.DataContracts.Action
{
    /// <summary>
    /// In-venue feed action subtypes, written in lower case; Unspecified is the default and is written as an empty string.
    /// </summary>
    [DataContract]
    public enum ActionSubType
    {
        [EnumMember(Value = "")] Unspecified,
        [EnumMember(Value = "complete")] Complete,
        [EnumMember(Value = "confirmed")] Confirmed,
        [EnumMember(Value = "delayed")] Delayed,
        [EnumMember(Value = "end")] End,
        [EnumMember(Value = "ended")] Ended,
        [EnumMember(Value = "finished")] Finished,
        [EnumMember(Value = "inprogress")] InProgress,
        [EnumMember(Value = "interrupted")] Interrupted,
        [EnumMember(Value = "own")] Own,
        [EnumMember(Value = "pending")] Pending,
        [EnumMember(Value = "periodbreak")] PeriodBreak,
        [EnumMember(Value = "ready")] Ready,
        [EnumMember(Value = "start")] Start,
        [EnumMember(Value = "started")] Started,
        [EnumMember(Value = "stopped")] Stopped,
        [EnumMember(Value = "won")] Won
    }
}
