/*
 * Lists the qualifier words that can go with a feed action, each tied by its EnumMember value to
 * the exact string carried in the message. Plain words and colon-joined pairs such as
 * "requestedBy:team" are separate members, so a reader gets whichever form the feed sends. No
 * member has an explicit number, so each one's integer is its position in the list.
 */
namespace QuadeTra.LiveStats.ALTAVAN.Compatibility.Volleyball.Feed.DataContracts
{
    using System.Runtime.Serialization;

    [DataContract]
    public enum ActionQualifier
    {
        /// <summary>
        /// Confirmed comes first and so has value 0, which makes it what an unassigned
        /// ActionQualifier holds; inserting or moving a member shifts the integers of every member
        /// after it.
        /// </summary>
        [EnumMember(Value = "confirmed")]
        Confirmed,

        [EnumMember(Value = "blocked")]
        Blocked,

        [EnumMember(Value = "covered")]
        Covered,

        [EnumMember(Value = "negative")]
        Negative,

        [EnumMember(Value = "positive")]
        Positive,

        [EnumMember(Value = "attacker")]
        Attacker,

        [EnumMember(Value = "invasion")]
        Invasion,

        [EnumMember(Value = "blockAssist2")]
        BlockAssist2,

        [EnumMember(Value = "blockAssist3")]
        BlockAssist3,

        [EnumMember(Value = "blockSolo")]
        BlockSolo,

        [EnumMember(Value = "refereeDecision")]
        RefereeDecision,

        [EnumMember(Value = "teamIsRight")]
        TeamIsRight,

        [EnumMember(Value = "teamIsWrong")]
        TeamIsWrong,

        [EnumMember(Value = "inconclusive")]
        Inconclusive,

        [EnumMember(Value = "canceled")]
        Canceled,

        /// <summary>
        /// The bare "requestedBy" string is its own member; the combined forms further down carry
        /// the requester inside one string.
        /// </summary>
        [EnumMember(Value = "requestedBy")]
        RequestedBy,

        [EnumMember(Value = "referee")]
        Referee,

        [EnumMember(Value = "team")]
        Team,

        [EnumMember(Value = "scoreChanges")]
        ScoreChanges,

        [EnumMember(Value = "assignScoreToRequestingTeam")]
        AssignScoreToRequestingTeam,

        /// <summary>
        /// Each colon-joined string from here to "scoreChanges:assignScoreToOppositeTeam" maps to
        /// one member, so a prefix and its suffix are read as a single qualifier, not two.
        /// </summary>
        [EnumMember(Value = "requestedBy:team")]
        requestedByTeam,

        [EnumMember(Value = "requestedBy:referee")]
        requestedByReferee,

        [EnumMember(Value = "challengeType:undefined")]
        challengeTypeUndefined,

        [EnumMember(Value = "scoreChanges:reverseLastPoint")]
        scoreChangesReverseLastPoint,

        [EnumMember(Value = "scoreChanges:cancelLastPoint")]
        scoreChangesCancelLastPoint,

        [EnumMember(Value = "scoreChanges:confirmCurrentScore")]
        scoreChangesConfirmCurrentScore,

        [EnumMember(Value = "scoreChanges:assignScoreToRequestingTeam")]
        scoreChangesAssignScoreToRequestingTeam,

        [EnumMember(Value = "scoreChanges:assignScoreToOppositeTeam")]
        scoreChangesAssignScoreToOppositeTeam,

        [EnumMember(Value = "undefined")]
        Undefined,

        [EnumMember(Value = "ballInOut")]
        BallInOut,

        [EnumMember(Value = "blockTouch")]
        BlockTouch,

        [EnumMember(Value = "netTouch")]
        NetTouch,

        [EnumMember(Value = "antenna")]
        Antenna,

        [EnumMember(Value = "centerLineFault")]
        CenterLineFault,

        [EnumMember(Value = "serviceLineFault")]
        ServiceLineFault,

        [EnumMember(Value = "floorTouch")]
        FloorTouch,

        [EnumMember(Value = "other")]
        Other,

        [EnumMember(Value = "good")]
        Good,

        [EnumMember(Value = "perfect")]
        Perfect,

        [EnumMember(Value = "challenge")]
        Challenge,

        [EnumMember(Value = "inReview")]
        InReview,

        [EnumMember(Value = "inverted")]
        Inverted,

        [EnumMember(Value = "assigned")]
        Assigned,

        [EnumMember(Value = "method")]
        Method,

        [EnumMember(Value = "set")]
        Set,

        [EnumMember(Value = "spike")]
        Spike,

        [EnumMember(Value = "receptionTeamError")]
        ReceptionTeamError,

        [EnumMember(Value = "server")]
        Server,

        [EnumMember(Value = "sanctionType")]
        SanctionType,

        /// <summary>
        /// The card strings carry the "sanctionType:" prefix but map to members named only by the
        /// card, so YellowCard stands for "sanctionType:yellowCard", while the bare "sanctionType"
        /// string maps to SanctionType above.
        /// </summary>
        [EnumMember(Value = "sanctionType:yellowCard")]
        YellowCard,

        [EnumMember(Value = "sanctionType:redCard")]
        RedCard,

        [EnumMember(Value = "sanctionType:yellowRedCard")]
        YellowRedCard,

        [EnumMember(Value = "warning")]
        Warning,

        [EnumMember(Value = "penalty")]
        Penalty,

        [EnumMember(Value = "expulsion")]
        Expulsion,

        [EnumMember(Value = "disqualification")]
        Disqualification,

        [EnumMember(Value = "staffId")]
        StaffId,

        [EnumMember(Value = "poor")]
        Poor,

        [EnumMember(Value = "veryPositive")]
        VeryPositive,

        /// <summary>
        /// This member is named in lowercase, and C# references to it must use that exact casing.
        /// </summary>
        [EnumMember(Value = "assist")]
        assist,

        [EnumMember(Value = "libero")]
        Libero,

        [EnumMember(Value = "end")]
        End,

        [EnumMember(Value = "start")]
        Start,

        /// <summary>
        /// The strings from "prevgame" to "underreview" are written all lowercase, unlike the
        /// camelCase strings elsewhere in this enum; the string listed is the one emitted.
        /// </summary>
        [EnumMember(Value = "prevgame")]
        Prevgame,

        [EnumMember(Value = "teamlate")]
        Teamlate,

        [EnumMember(Value = "early")]
        Early,

        [EnumMember(Value = "underreview")]
        Underreview,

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

        [EnumMember(Value = "statistics")]
        Statistics,

        [EnumMember(Value = "score")]
        Score,

        [EnumMember(Value = "tokill")]
        ToKill,

        [EnumMember(Value = "pointScoring")]
        PointScoring,

        [EnumMember(Value = "sideOut")]
        SideOut,

        /// <summary>
        /// FirstBall, FirstTransition and Transition use camelCase strings here, while
        /// ActionSubType has members of the same names with all-lowercase strings, so the two enums
        /// do not share wire text.
        /// </summary>
        [EnumMember(Value = "firstBall")]
        FirstBall,

        [EnumMember(Value = "firstTransition")]
        FirstTransition,

        /// <summary>
        /// Transition is last, so a member added after it takes the next integer without shifting
        /// the existing ones.
        /// </summary>
        [EnumMember(Value = "transition")]
        Transition
    }
}
