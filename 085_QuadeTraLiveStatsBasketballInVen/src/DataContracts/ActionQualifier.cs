using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.InVenueFeed.DataContracts
{
    /// <summary>
    /// Qualifier types of <see cref="ActionType"/>s.
    /// </summary>
    [DataContract]
    public enum ActionQualifier
    {
        /// <summary>
        /// Unspecified qualifier.
        /// </summary>
        [EnumMember(Value = "")]
        Unspecified,

        /// <summary>
        /// Wire values must stay unique within this enum, or deserialisation cannot tell members
        /// apart.
        /// </summary>
        [EnumMember(Value = "confirmed")]
        Confirmed,

        [EnumMember(Value = "2ndchance")]
        SecondChance,

        /// <summary>
        /// The shot occurred immediately after a team changed from defensive to offensive.
        /// </summary>
        [EnumMember(Value = "fastbreak")]
        FastBreak,

        /// <summary>
        /// The shot occurred immediately after a team got the ball back due to the opposite team committing turnover.
        /// </summary>
        [EnumMember(Value = "fromturnover")]
        FromTurnover,

        /// <summary>
        /// Defensive goaltending.
        /// </summary>
        [EnumMember(Value = "defensivegoaltending")]
        DefensiveGoalTending,

        /// <summary>
        /// The field goal attempt was made within the confines of the paint or key area.
        /// </summary>
        [EnumMember(Value = "pointsinthepaint")]
        PointsInThePaint,

        /// <summary>
        /// Blocked and Block are separate qualifiers with their own wire values.
        /// </summary>
        [EnumMember(Value = "blocked")]
        Blocked,

        [EnumMember(Value = "team")]
        Team,

        /// Qualifier for freethrow shots.
        [EnumMember(Value = "1freethrow")]
        OneFreeThrow,

        /// Qualifier.
        [EnumMember(Value = "2freethrow")]
        TwoFreeThrow,

        /// Qualifier.
        [EnumMember(Value = "3freethrow")]
        ThreeFreeThrow,

        /// Qualifier.
        [EnumMember(Value = "oneandone")]
        OneAndOne,

        /// Qualifier.
        [EnumMember(Value = "block")]
        Block,

        /// Qualifier.
        [EnumMember(Value = "charge")]
        Charge,

        /// Qualifier.
        [EnumMember(Value = "offtheball")]
        OffTheBall,

        /// Qualifier.
        [EnumMember(Value = "shooting")]
        Shooting,

        [EnumMember(Value = "clearpath")]
        ClearPath,

        /// <summary>
        /// Qualifier.
        /// </summary>
        [EnumMember(Value = "looseball")]
        LooseBall,

        /// Qualifier.
        [EnumMember(Value = "blocking")]
        Blocking,

        /// Qualifier.
        [EnumMember(Value = "defensive")]
        Defensive,

        /// Qualifier.
        [EnumMember(Value = "delayofgame")]
        DelayOfGame,

        /// <summary>
        /// A double foul.
        /// </summary>
        [EnumMember(Value = "double")]
        Double,

        /// Qualifier.
        [EnumMember(Value = "bloodrule")]
        BloodRule,

        /// Qualifier.
        [EnumMember(Value = "callreview")]
        CallReview,

        /// Qualifier.
        [EnumMember(Value = "prevgame")]
        PrevGame,

        /// Qualifier.
        [EnumMember(Value = "teamlate")]
        TeamLate,

        /// Qualifier.
        [EnumMember(Value = "early")]
        Early,

        /// Qualifier.
        [EnumMember(Value = "equipment")]
        Equipment,

        /// Qualifier.
        [EnumMember(Value = "venue")]
        Venue,

        /// Qualifier.
        [EnumMember(Value = "weather")]
        Weather,

        /// Qualifier.
        [EnumMember(Value = "spectator")]
        Spectator,

        /// Qualifier.
        [EnumMember(Value = "medical")]
        Medical,

        /// <summary>
        /// Decisions under review by Game Officials.
        /// </summary>
        [EnumMember(Value = "underreview")]
        UnderReview,

        [EnumMember(Value = "kickedball")]
        KickedBall,

        [EnumMember(Value = "foul")]
        Foul,

        /// <summary>
        /// Wire values for clock adjustments use underscores, unlike most other codes here.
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

        [EnumMember(Value = "classa")]
        ClassA,

        [EnumMember(Value = "classb")]
        ClassB,

        [EnumMember(Value = "administrative")]
        Administrative,

        [EnumMember(Value = "flagrant1")]
        Flagrant1,

        [EnumMember(Value = "flagrant2")]
        Flagrant2,

        [EnumMember(Value = "contactdeadball")]
        ContactDeadBall,

        [EnumMember(Value = "direct")]
        Direct,

        [EnumMember(Value = "benchclassb")]
        BenchClassB,

        [EnumMember(Value = "coachclassb")]
        CoachClassB,

        [EnumMember(Value = "coachindirect")]
        CoachIndirect,

        /// <summary>
        /// The wire values are just "accepted" and "rejected", while the member names carry the
        /// coach challenge meaning.
        /// </summary>
        [EnumMember(Value = "accepted")]
        CoachChallengeAccepted,

        [EnumMember(Value = "rejected")]
        CoachChallengeRejected,

        [EnumMember(Value = "delayhuddles")]
        DelayHuddles,

        [EnumMember(Value = "delaycourtnotready")]
        DelayCourtNotReady,

        [EnumMember(Value = "delayboundaryplane")]
        DelayBoundaryPlane,

        [EnumMember(Value = "delayinterferingwithball")]
        DelayInterferingWithBall,

        [EnumMember(Value = "fakingbeingfouled")]
        FakingBeingFouled,

        /// <summary>
        /// Too many time outs requested by the team.
        /// </summary>
        [EnumMember(Value = "excessiveTimeout")]
        ExcessiveTimeout,

        /// <summary>
        /// More than the permissible number of players came onto the court.
        /// </summary>
        [EnumMember(Value = "tooManyPlayersParticipating")]
        TooManyPlayersParticipating,

        [EnumMember(Value = "category1")]
        Category1,

        [EnumMember(Value = "category2")]
        Category2,

        [EnumMember(Value = "endEarly")]
        EndEarly
    }
}
