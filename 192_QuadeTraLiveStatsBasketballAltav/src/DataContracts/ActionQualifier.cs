using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Altavel.TvFeed.DataContracts {
    /// <summary>
    /// Extra tags on an action; one text value can mean different things depending on the action
    /// type.
    /// </summary>
    [DataContract]
    public enum ActionQualifier
    {
        /// <summary>
        /// Zero value, so an absent or empty qualifier reads as Unspecified.
        /// </summary>
        [EnumMember(Value = "")]
        Unspecified,

        /*
         * action confirmed and entered automatically by the
         * system. This happens when default timeout values are
         * entered
         */
        [EnumMember(Value = "confirmed")]
        Confirmed,

        /// <summary>
        /// Wire values may start with a digit, such as "2ndchance", which is why member names
        /// differ from the text.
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
        /// Number of free throws awarded, as "1freethrow" to "3freethrow".
        /// </summary>
        [EnumMember(Value = "1freethrow")]
        OneFreeThrow,

        [EnumMember(Value = "2freethrow")]
        TwoFreeThrow,

        [EnumMember(Value = "3freethrow")]
        ThreeFreeThrow,

        /// <summary>
        /// "block" and "blocking" are separate wire values and map to separate members.
        /// </summary>
        [EnumMember(Value = "block")]
        Block,

        [EnumMember(Value = "charge")]
        Charge,

        /*
         * This tag is used when the foul is committed by a 
         * defensive team member who is not actively guarding an opponent.
         */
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

        /// <summary>
        /// Same text as ActionSubType.Defensive; the two enums are parsed independently.
        /// </summary>
        [EnumMember(Value = "defensive")]
        Defensive,

        [EnumMember(Value = "delayofgame")]
        DelayOfGame,

        [EnumMember(Value = "double")]
        Double,

        [EnumMember(Value = "bloodrule")]
        BloodRule,

        /*
         * The game has been paused to allow the referees to review a decision.
         * Play begins again with the jumpball to follow the last violation or foul before the review
         */
        [EnumMember(Value = "callreview")]
        CallReview,

        /*
         * A timeout has occurred in between games. 
         * The time is being counted down to Game start.
         */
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

        /*
         * An inbounds foul for a second timeout.
         */
        [EnumMember(Value = "foul")]
        Foul,

        /*
         * An adjustment to the period or game clock. 
         * The offset value will hold the seconds
         */
        [EnumMember(Value = "second_plus")]
        SecondPlus,

        /*
         * An clock adjustment for stoppage in play that doesn't
         * represent a change in the time of possession 
         */
        [EnumMember(Value = "second_minus")]
        SecondMinus,

        /*
         * An adjustment to the period or game clock. 
         * The offset value will hold the minutes
         */
        [EnumMember(Value = "minute_plus")]
        MinutePlus,

        /// <summary>
        /// Follows the pattern of MinutePlus, with the offset presumably in minutes, though no
        /// comment says so.
        /// </summary>
        [EnumMember(Value = "minute_minus")]
        MinuteMinus,
    }
}
