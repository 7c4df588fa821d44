using System.Runtime.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace QuadeTra.eScoresheet.Volleyball.StatsEngine.LiveStream.DataContracts
{
    /// <summary>
    /// Qualifier names sent on live-feed actions; the EnumMember value is the exact text written to
    /// the feed.
    /// </summary>
    [DataContract]
    [JsonConverter(typeof(StringEnumConverter))]
    public enum ActionQualifierName
    {
        /// <summary>
        /// Set confirmed score
        /// </summary>
        [EnumMember(Value = "confirmed")]
        Confirmed,

        /// <summary>
        /// Specifies the start of a new game within a competition.
        /// </summary>
        [EnumMember(Value = "startgame")]
        StartGame,

        /// <summary>
        /// Indicates that the game continued beyond the end of regular time with a succession of kicks at goal.
        /// </summary>
        [EnumMember(Value = "penaltykick")]
        PenaltyKick,

        /// <summary>
        /// Time to be played after a game has already reached the end of its allotted regular time.
        /// </summary>
        [EnumMember(Value = "extratime")]
        ExtraTime,

        /// <summary>
        /// Renaming a member leaves the feed text unchanged, but editing an EnumMember value
        /// changes what consumers receive.
        /// </summary>
        [EnumMember(Value = "from")]
        From,

        /// <summary>
        /// The ball must go over this line.
        /// </summary>
        [EnumMember(Value = "goalmouth")]
        GoalMouth,

        /// <summary>
        /// Send off following two yellow cards.
        /// </summary>
        [EnumMember(Value = "secondyellow")]
        SecondYellow,

        [EnumMember(Value = "blocked")]
        Blocked,

        [EnumMember(Value = "covered")]
        Covered,

        /// <summary>
        /// Stats made a mistake, adjustment
        /// </summary>
        [EnumMember(Value = "negative")]
        Negative,

        /// <summary>
        /// Stats missed events, adjustment
        /// </summary>
        [EnumMember(Value = "positive")]
        Positive,

        /// <summary>
        /// A player who intends to both accomplish and jump to score a point.
        /// </summary>
        [EnumMember(Value = "attacker")]
        Attacker,

        /// <summary>
        /// A situation where one or more of the player's hands and/or arms cross the net and make contact with the ball
        /// before an opponent's spike or while on the opponent's side of the net.
        /// The player is penalized if contact is made before any touch by the other team.
        /// </summary>
        [EnumMember(Value = "invasion")]
        Invasion,

        /// <summary>
        /// These values are camel case while many others are all lower case; each must match the
        /// feed's spelling exactly.
        /// </summary>
        [EnumMember(Value = "blockAssist2")]
        BlockAssist2,

        [EnumMember(Value = "blockAssist3")]
        BlockAssist3,

        [EnumMember(Value = "blockSolo")]
        BlockSolo,

        [EnumMember(Value = "refereeDecision")]
        RefereeDecision,

        [EnumMember(Value = "requestedBy")]
        RequestedBy,

        [EnumMember(Value = "scoreChanges")]
        ScoreChanges,

        [EnumMember(Value = "challengeType")]
        ChallengeType,

        [EnumMember(Value = "winnerchoicecourt")]
        WinnerChoiceCourt,

        [EnumMember(Value = "winnerchoiceservice")]
        WinnerChoiceService,

        [EnumMember(Value = "loserchoicecourt")]
        LoserChoiceCourt,

        [EnumMember(Value = "loserchoiceservice")]
        LoserChoiceService,

        [EnumMember(Value = "toKill")]
        ToKill,

        [EnumMember(Value = "good")]
        Good,

        [EnumMember(Value = "perfect")]
        Perfect,

        [EnumMember(Value = "challenge")]
        Challenge,

        [EnumMember(Value = "pointScoring")]
        PointScoring,

        [EnumMember(Value = "sideOut")]
        SideOut,

        [EnumMember(Value = "firstBall")]
        FirstBall,

        [EnumMember(Value = "firstTransition")]
        FirstTransition,

        [EnumMember(Value = "method")]
        Method,

        [EnumMember(Value = "transition")]
        Transition,

        [EnumMember(Value = "receptionTeamError")]
        ReceptionTeamError,

        [EnumMember(Value = "server")]
        Server,

        [EnumMember(Value = "sanctionType")]
        SanctionType,

        [EnumMember(Value = "staffId")]
        StaffId,

        [EnumMember(Value = "assist")]
        Assist,

        [EnumMember(Value = "libero")]
        Libero,

        /// <summary>
        /// Used by substitution messages to carry the incoming player's number.
        /// </summary>
        [EnumMember(Value = "in")]
        In,

        /// <summary>
        /// Used by substitution messages to carry the outgoing player's number.
        /// </summary>
        [EnumMember(Value = "out")]
        Out,

        [EnumMember(Value = "players")]
        Players,

        /// <summary>
        /// An inconclusive finish to the game due to lack of capability of a team to complete a match.
        /// </summary>
        [EnumMember(Value = "default")]
        Default,

        [EnumMember(Value = "forfeit")]
        Forfeit,

        [EnumMember(Value = "incomplete")]
        Incomplete,

        [EnumMember(Value = "oppTeamSetScore")]
        OppTeamSetScore,

        [EnumMember(Value = "teamSetScore")]
        TeamSetScore,

        [EnumMember(Value = "warning")]
        Warning,

        [EnumMember(Value = "penalty")]
        Penalty,

        [EnumMember(Value = "expulsion")]
        Expulsion,

        [EnumMember(Value = "disqualification")]
        Disqualification,

        /// <summary>
        /// Added to a timeout message when the timeout starts.
        /// </summary>
        [EnumMember(Value = "start")]
        Start,

        /// <summary>
        /// Added to a timeout message when the timeout ends.
        /// </summary>
        [EnumMember(Value = "end")]
        End,

        [EnumMember(Value = "prevgame")]
        PrevGame,

        /// <summary>
        /// Team does not show up for the match before the start time after the grace period.
        /// </summary>
        [EnumMember(Value = "teamlate")]
        TeamLate,

        [EnumMember(Value = "early")]
        Early,

        [EnumMember(Value = "underreview")]
        UnderReview,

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
        Score
    }

    /// <summary>
    /// Subtypes of live-feed actions, written to the feed as the text of their EnumMember values.
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter))]
    public enum ActionSubtype
    {
        /// <summary>
        /// None has no EnumMember value, so it is written by its member name; substitution messages
        /// use it.
        /// </summary>
        None,

        /// <summary>
        /// An official action that indicates the start of a player's participation / game.
        /// </summary>
        [EnumMember(Value = "start")]
        Start,

        /// <summary>
        /// An official action that indicates the end of an activity (e.g. the end of a player or team's participation / game) other than the whole game itself.
        /// </summary>
        [EnumMember(Value = "end")]
        End,

        /// <summary>
        /// An action indicating that a player joined, rejoined or redeployed to a team's lineup.
        /// </summary>
        [EnumMember(Value = "in")]
        In,

        /// <summary>
        /// An action indicating that a player left a team's on field lineup.
        /// </summary>
        [EnumMember(Value = "out")]
        Out,

        [EnumMember(Value = "firstBall")]
        FirstBall,

        [EnumMember(Value = "firstTransition")]
        FirstTransition,

        [EnumMember(Value = "transition")]
        Transition,

        [EnumMember(Value = "error")]
        Error,

        [EnumMember(Value = "over")]
        Over,

        [EnumMember(Value = "afterRally")]
        AfterRally,

        [EnumMember(Value = "duringRally")]
        DuringRally,

        /// <summary>
        /// Differs from Start: this value is the text "startofgame".
        /// </summary>
        [EnumMember(Value = "startofgame")]
        StartOfGame,

        [EnumMember(Value = "tiebreak")]
        Tiebreak,

        [EnumMember(Value = "officialMedicalAssistance")]
        OfficialMedicalAssistance,

        [EnumMember(Value = "playerMedicalAssistance")]
        PlayerMedicalAssistance,

        [EnumMember(Value = "staffMedicalAssistance")]
        StaffMedicalAssistance,

        [EnumMember(Value = "ace")]
        Ace,

        [EnumMember(Value = "block")]
        Block,

        [EnumMember(Value = "attack")]
        Attack,

        [EnumMember(Value = "player")]
        Player,

        [EnumMember(Value = "staff")]
        Staff,

        [EnumMember(Value = "team")]
        Team,

        [EnumMember(Value = "firstSetServe")]
        FirstSetServe,

        [EnumMember(Value = "enters")]
        Enters,

        [EnumMember(Value = "exits")]
        Exits,

        [EnumMember(Value = "switch")]
        Switch,

        /// <summary>
        /// Facultative, Media and Technical below are the values a timeout type maps to.
        /// </summary>
        [EnumMember(Value = "lose")]
        Lose,

        /// <summary>
        /// A team initiated timeout (applied to both Official/Team Huddle and Team/Substitution timeout types)
        /// </summary>
        [EnumMember(Value = "facultative")]
        Facultative,

        /// <summary>
        /// A timeout initiated at the request of the media (only applies for Official/Media Timeout type)
        /// </summary>
        [EnumMember(Value = "media")]
        Media,

        /// <summary>
        /// An official initiated action for disruption of game play (only applies for Official/Technical Timeout type)
        /// </summary>
        [EnumMember(Value = "technical")]
        Technical,

        /// <summary>
        /// An official action for game schedule timing purposes indicates that a fixture did not start at the scheduled time.
        /// </summary>
        [EnumMember(Value = "delayed")]
        Delayed,

        /// <summary>
        /// From here on the values describe fixture status rather than a game action.
        /// </summary>
        [EnumMember(Value = "loaded")]
        Loaded,

        [EnumMember(Value = "ready")]
        Ready,

        [EnumMember(Value = "inprogress")]
        InProgress,

        [EnumMember(Value = "periodbreak")]
        PeriodBreak,

        [EnumMember(Value = "interrupted")]
        Interrupted,

        [EnumMember(Value = "cancelled")]
        Cancelled,

        [EnumMember(Value = "abandoned")]
        Abandoned,

        [EnumMember(Value = "rescheduled")]
        Rescheduled,

        [EnumMember(Value = "finished")]
        Finished,

        [EnumMember(Value = "protested")]
        Protested,

        [EnumMember(Value = "complete")]
        Complete,

        [EnumMember(Value = "pending")]
        Pending,

        [EnumMember(Value = "started")]
        Started,

        [EnumMember(Value = "ended")]
        Ended,

        [EnumMember(Value = "confirmed")]
        Confirmed,

        [EnumMember(Value = "unreliable")]
        Unreliable,

        [EnumMember(Value = "reliable")]
        Reliable
    }
}
