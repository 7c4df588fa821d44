/*
 * Qualifier codes that refine an action. Wire strings are set per member through EnumMember, and a
 * Value may contain text that is not a legal identifier, such as a leading digit or an underscore.
 * Members take sequential numbers from 0 in declaration order.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.TvFeed.DataContracts
{
    [DataContract]
    public enum ActionQualifier
    {
        /// <summary>
        /// As the member numbered 0, this is the default for an unset qualifier.
        /// </summary>
        [EnumMember(Value = "")]
        Unspecified,
        [EnumMember(Value = "confirmed")]
        Confirmed,
        /// <summary>
        /// A Value may start with a digit, which a C# identifier cannot, so the member name spells
        /// the number out while the wire text keeps it.
        /// </summary>
        [EnumMember(Value = "2ndchance")]
        SecondChance,
        [EnumMember(Value = "fastbreak")]
        FastBreak,
        [EnumMember(Value = "fromturnover")]
        FromTurnover,
        [EnumMember(Value = "defensivegoaltending")]
        DefensiveGoalTending,
        [EnumMember(Value = "pointsinthepaint")]
        PointsInThePaint,
        [EnumMember(Value = "blocked")]
        Blocked,
        [EnumMember(Value = "team")]
        Team,
        /// <summary>
        /// These three share the digit-first pattern. For example, the text "2freethrow" maps to
        /// TwoFreeThrow.
        /// </summary>
        [EnumMember(Value = "1freethrow")]
        OneFreeThrow,
        [EnumMember(Value = "2freethrow")]
        TwoFreeThrow,
        [EnumMember(Value = "3freethrow")]
        ThreeFreeThrow,
        /// <summary>
        /// Unlike its neighbours, this Value is camelCase. Its exact spelling is what gets written,
        /// so it must not be lowercased to match the rest.
        /// </summary>
        [EnumMember(Value = "oneAndOne")]
        OneAndOne,
        /// <summary>
        /// The same text "block" is also used by ActionType.Block. That is allowed because a Value
        /// only has to be unique within its own enum.
        /// </summary>
        [EnumMember(Value = "block")]
        Block,
        [EnumMember(Value = "charge")]
        Charge,
        [EnumMember(Value = "offtheball")]
        OffTheBall,
        [EnumMember(Value = "shooting")]
        Shooting,
        [EnumMember(Value = "clearpath")]
        ClearPath,
        [EnumMember(Value = "looseball")]
        LooseBall,
        [EnumMember(Value = "blocking")]
        Blocking,
        [EnumMember(Value = "defensive")]
        Defensive,
        [EnumMember(Value = "delayofgame")]
        DelayOfGame,
        [EnumMember(Value = "double")]
        Double,
        [EnumMember(Value = "bloodrule")]
        BloodRule,
        [EnumMember(Value = "callreview")]
        CallReview,
        [EnumMember(Value = "prevgame")]
        PrevGame,
        [EnumMember(Value = "teamlate")]
        TeamLate,
        [EnumMember(Value = "early")]
        Early,
        [EnumMember(Value = "equipment")]
        Equipment,
        [EnumMember(Value = "venue")]
        Venue,
        [EnumMember(Value = "weather")]
        Weather,
        [EnumMember(Value = "spectator")]
        Spectator,
        [EnumMember(Value = "medical")]
        Medical,
        [EnumMember(Value = "kickedball")]
        KickedBall,
        [EnumMember(Value = "foul")]
        Foul,
        /// <summary>
        /// These four Values use underscores and the last four members of the enum. The member
        /// names drop the underscores.
        /// </summary>
        [EnumMember(Value = "second_plus")]
        SecondPlus,
        [EnumMember(Value = "second_minus")]
        SecondMinus,
        [EnumMember(Value = "minute_plus")]
        MinutePlus,
        [EnumMember(Value = "minute_minus")]
        MinuteMinus,
        [EnumMember(Value = "deadball")]
        DeadBall,
    }
}
