/*
 * Maps the feed's action type strings onto members for data-contract serialization. It has no
 * Unspecified member, so Game, as member zero, is what an unassigned field of this type holds.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Altavel.TvFeed.DataContracts {
    [DataContract]
    public enum ActionType
    {
        [EnumMember(Value = "game")]
        Game,

        [EnumMember(Value = "period")]
        Period,

        /// <summary>
        /// 2pt and 3pt cannot be member names, because an identifier cannot start with a digit;
        /// EnumMember carries the text for TwoPoints and ThreePoints.
        /// </summary>
        [EnumMember(Value = "2pt")]
        TwoPoints,

        [EnumMember(Value = "3pt")]
        ThreePoints,

        [EnumMember(Value = "freethrow")]
        FreeThrow,

        [EnumMember(Value = "jumpball")]
        JumpBall,

        [EnumMember(Value = "assist")]
        Assist,

        [EnumMember(Value = "block")]
        Block,

        [EnumMember(Value = "rebound")]
        Rebound,

        [EnumMember(Value = "foul")]
        Foul,

        [EnumMember(Value = "foulon")]
        FoulOn,

        [EnumMember(Value = "timeout")]
        Timeout,

        [EnumMember(Value = "steal")]
        Steal,

        [EnumMember(Value = "turnover")]
        Turnover,

        [EnumMember(Value = "substitution")]
        Substitution,

        [EnumMember(Value = "status")]
        Status,

        /// <summary>
        /// This member shares its name with the PeriodStatus enum in the same namespace; outside
        /// this type it is written ActionType.PeriodStatus.
        /// </summary>
        [EnumMember(Value = "periodstatus")]
        PeriodStatus,

        /*
        * A shotclock event for sync purposes
        */
        [EnumMember(Value = "shotclock")]
        ShotClock,

        [EnumMember(Value = "possessionchange")]
        PossessionChange,

        [EnumMember(Value = "possessionarrowchange")]
        PossessionArrowChange,

        /* 
         * Message received by a spotter - shows the operator's 
         * capturing status
         */
        [EnumMember(Value = "capturestatus")]
        CaptureStatus,


        /*
         * A clock event for sync purposes
         */
        [EnumMember(Value = "clock")]
        Clock

    }
}
