/*
 * Lists the special kinds a goal can have. Every member except Shootout carries a short report
 * code, a play-by-play text and a live-stream qualifier through attributes. EnumMember marks each
 * member for data contract serialization.
 */
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Attributes;

using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.IceHockey.SharedAggregators.GoalTypes.Models
{
    /// <summary>
    /// Members take implicit values from 0 in declaration order, so inserting or reordering them
    /// changes the numbers of existing members.
    /// </summary>
    public enum GoalType
    {
        [EnumMember]
        [ReportString("EV")]
        [PlayByPlayString("EVEN STRENGTH")]
        [LiveStreamMessageQualifier("evenstrength")]
        EvenStrength,

        [EnumMember]
        [ReportString("SH")]
        [PlayByPlayString("SHORT-HANDED")]
        [LiveStreamMessageQualifier("shorthanded")]
        ShortHanded,

        [EnumMember]
        [ReportString("PP")]
        [PlayByPlayString("POWER-PLAY")]
        [LiveStreamMessageQualifier("powerplay")]
        PowerPlay,

        [EnumMember]
        [ReportString("EN")]
        [PlayByPlayString("EMPTY NET")]
        [LiveStreamMessageQualifier("emptynet")]
        EmptyNet,

        [EnumMember]
        [ReportString("EA")]
        [PlayByPlayString("EXTRA ATTACKER")]
        [LiveStreamMessageQualifier("extraattacker")]
        ExtraAttacker,

        /// <summary>
        /// The member is named FirstMatch while its texts speak of the first goal, so code that
        /// matches by name must use FirstMatch.
        /// </summary>
        [EnumMember]
        [ReportString("FG")]
        [PlayByPlayString("FIRST GOAL")]
        [LiveStreamMessageQualifier("first")]
        FirstMatch,

        [EnumMember]
        [ReportString("GW")]
        [PlayByPlayString("GAME WINNING GOAL")]
        [LiveStreamMessageQualifier("gamewinning")]
        GameWinning,

        [EnumMember]
        [ReportString("GT")]
        [PlayByPlayString("GAME TYING GOAL")]
        [LiveStreamMessageQualifier("gametying")]
        GameTying,

        [EnumMember]
        [ReportString("OT")]
        [PlayByPlayString("OVERTIME")]
        [LiveStreamMessageQualifier("overtime")]
        Overtime,

        [EnumMember]
        [ReportString("SD")]
        [PlayByPlayString("SUDDEN DEATH")]
        [LiveStreamMessageQualifier("suddendeath")]
        SuddenDeath,

        [EnumMember]
        [ReportString("HT")]
        [PlayByPlayString("HAT TRICK")]
        [LiveStreamMessageQualifier("hattrick")]
        HatTrick,

        [EnumMember]
        [ReportString("PN")]
        [PlayByPlayString("PENALTY SHOT")]
        [LiveStreamMessageQualifier("penalty")]
        PenaltyShot,

        [EnumMember]
        [ReportString("DP")]
        [PlayByPlayString("DELAYED PENALTY")]
        [LiveStreamMessageQualifier("delayedpenalty")]
        DelayedPenalty,

        [EnumMember]
        [ReportString("UA")]
        [PlayByPlayString("UNASSISTED")]
        [LiveStreamMessageQualifier("unassisted")]
        Unassisted,

        /// <summary>
        /// Shootout has no report, play-by-play or live-stream attribute, unlike every other
        /// member, so those texts are absent for it.
        /// </summary>
        [EnumMember]
        Shootout,
    }
}
