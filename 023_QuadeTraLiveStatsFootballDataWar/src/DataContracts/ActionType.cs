/*
 * Declares the action types with lower-case wire texts, each the member name lower-cased with no
 * separators, such as ThrowIn to "throwin" and PossessionChange to "possessionchange".
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.DataWarehouse.LiveStream.DataContracts
{
    /// <summary>
    /// Data warehouse action types, written in lower case; None is the default and is written as an empty string.
    /// </summary>
    [DataContract]
    public enum ActionType
    {
        /// <summary>
        /// None must stay first: as value 0 it is what an unset field holds, and moving it would
        /// make some other action type the default.
        /// </summary>
        [EnumMember(Value = "")] None,
        [EnumMember(Value = "assist")] Assist,
        [EnumMember(Value = "capturestatus")] CaptureStatus,
        /// <summary>
        /// CardRed, CardYellow, Corner, Goal and PenaltyKick share their wire texts with
        /// ActionQualifierName members. The enum a string is read into depends on the field it sits
        /// in, not on the text.
        /// </summary>
        [EnumMember(Value = "cardred")] CardRed,
        [EnumMember(Value = "cardyellow")] CardYellow,
        [EnumMember(Value = "clock")] Clock,
        [EnumMember(Value = "comment")] Comment,
        [EnumMember(Value = "corner")] Corner,
        [EnumMember(Value = "environmentcondition")] EnvironmentCondition,
        [EnumMember(Value = "foul")] Foul,
        [EnumMember(Value = "foulwon")] FoulWon,
        [EnumMember(Value = "freekick")] FreeKick,
        [EnumMember(Value = "game")] Game,
        [EnumMember(Value = "goal")] Goal,
        [EnumMember(Value = "goalkick")] GoalKick,
        [EnumMember(Value = "injury")] Injury,
        [EnumMember(Value = "injurytime")] InjuryTime,
        [EnumMember(Value = "keeperchange")] KeeperChange,
        /// <summary>
        /// KickOff and KickOffTeam are distinct members, and "kickoff" matches only that whole
        /// text, not the start of "kickoffteam".
        /// </summary>
        [EnumMember(Value = "kickoff")] KickOff,
        [EnumMember(Value = "kickoffteam")] KickOffTeam,
        [EnumMember(Value = "offside")] Offside,
        [EnumMember(Value = "penaltykick")] PenaltyKick,
        [EnumMember(Value = "period")] Period,
        [EnumMember(Value = "periodstatus")] PeriodStatus,
        [EnumMember(Value = "possessionchange")] PossessionChange,
        [EnumMember(Value = "risk")] Risk,
        [EnumMember(Value = "save")] Save,
        [EnumMember(Value = "shootoutkick")] ShootoutKick,
        [EnumMember(Value = "shootoutsave")] ShootoutSave,
        [EnumMember(Value = "shot")] Shot,
        [EnumMember(Value = "status")] Status,
        [EnumMember(Value = "substitution")] Substitution,
        [EnumMember(Value = "throwin")] ThrowIn,
        [EnumMember(Value = "varreview")] VarReview,
        [EnumMember(Value = "varrisk")] VarRisk
    }
}
