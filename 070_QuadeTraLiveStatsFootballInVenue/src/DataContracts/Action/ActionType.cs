/*
 * Each action type maps to its lower-case string through its EnumMember value. Unlike
 * ActionSubType, there is no empty Unspecified member.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.InVenueFeed.DataContracts.Action
{
    /// <summary>
    /// In-venue feed action types, written in lower case.
    /// </summary>
    [DataContract]
    public enum ActionType
    {
        /// <summary>
        /// Assist is the zero member, so a default ActionType value serializes as "assist".
        /// </summary>
        [EnumMember(Value = "assist")] Assist,
        [EnumMember(Value = "capturestatus")] CaptureStatus,
        [EnumMember(Value = "clock")] Clock,
        [EnumMember(Value = "game")] Game,
        [EnumMember(Value = "goal")] Goal,
        [EnumMember(Value = "kickoff")] KickOff,
        [EnumMember(Value = "kickoffteam")] KickOffTeam,
        [EnumMember(Value = "period")] Period,
        [EnumMember(Value = "periodstatus")] PeriodStatus,
        [EnumMember(Value = "possessionchange")] PossessionChange,
        [EnumMember(Value = "save")] Save,
        [EnumMember(Value = "shot")] Shot,
        [EnumMember(Value = "status")] Status
    }
}
