#pragma warning disable 1591
#pragma warning disable 8019
#pragma warning disable 8631
#pragma warning disable CS1584,CS1658,CS8019


namespace QuadeTra.LiveStats.AmericanFootball.Domain.Shared
{
    /// <summary>
    /// Down of a series as sent in events. Because the enum is a data contract, only members with
    /// EnumMember join the contract, so any new member needs its own EnumMember to serialize.
    /// Numbers run one below the down, so Third is 2, and an unset field of this type reads as
    /// First, the default zero.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Namespace="AmericanFootball.Events")]
    public enum DownNumber
    {
        [System.Runtime.Serialization.EnumMemberAttribute(Value="first")]
        First = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value="second")]
        Second = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value="third")]
        Third = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value="fourth")]
        Fourth = 3,
    }
    
    /// <summary>
    /// Compile-time string constants. Being const, they are inlined at each use and are valid as
    /// attribute arguments.
    /// </summary>
    public static class EventConstants
    {
        /// <summary>
        /// Matches the literal used in each DataContract attribute in this file. Those attributes
        /// spell the namespace out rather than reading this constant, so changing it does not
        /// change their contract namespace.
        /// </summary>
        public const string EventNamespace = "AmericanFootball.Events";
        /// <summary>
        /// A fixed message string; its text says it relates to LiteDB deserialization and
        /// nullability in contracts, and nothing in this file reads it.
        /// </summary>
        public const string LiteDbCtor = "To support LiteDB deserialization and nullability in the contracts";
    }
    
    /// <summary>
    /// Outcome of a field goal attempt. Blocked is a separate value from Missed, so a blocked kick
    /// is not counted as a miss by code that tests only for Missed.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Namespace="AmericanFootball.Events")]
    public enum FieldGoalResult
    {
        [System.Runtime.Serialization.EnumMemberAttribute(Value="made")]
        Made = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value="missed")]
        Missed = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value="blocked")]
        Blocked = 2,
    }
    
    /// <summary>
    /// Lifecycle of a game, numbered 0 to 4 in listed order, with Finalized after Finished. An
    /// uninitialized GameState field reads as Initialized because that member is zero. The numbers
    /// are explicit, so moving a member in the list does not renumber it, but changing a number
    /// changes what stored integers mean.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Namespace="AmericanFootball.Events")]
    public enum GameState
    {
        [System.Runtime.Serialization.EnumMemberAttribute(Value="initialized")]
        Initialized = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value="setupFinished")]
        SetupFinished = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value="started")]
        Started = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value="finished")]
        Finished = 3,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value="finalized")]
        Finalized = 4,
    }
    
    /// <summary>
    /// Season phase of a game, with wire names such as "regularSeason" that differ in casing from
    /// the member names.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Namespace="AmericanFootball.Events")]
    public enum GameType
    {
        [System.Runtime.Serialization.EnumMemberAttribute(Value="preseason")]
        Preseason = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value="regularSeason")]
        RegularSeason = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value="postseason")]
        Postseason = 2,
    }
    
    /// <summary>
    /// Where a kick went relative to the goal: wide, short, or striking an upright or the crossbar.
    /// Short has three positions, left, middle and right, while wide has only left and right.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Namespace="AmericanFootball.Events")]
    public enum GoalKickArea
    {
        [System.Runtime.Serialization.EnumMemberAttribute(Value="wideLeft")]
        WideLeft = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value="wideRight")]
        WideRight = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value="shortLeft")]
        ShortLeft = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value="shortMiddle")]
        ShortMiddle = 3,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value="shortRight")]
        ShortRight = 4,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value="leftUpright")]
        LeftUpright = 5,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value="rightUpright")]
        RightUpright = 6,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value="crossbar")]
        Crossbar = 7,
    }
    
    /// <summary>
    /// Role of a game official. Umpire comes last as 8 after ReplayOfficial, so the numeric order
    /// is not the list a reader might expect; code storing or comparing these numbers must use the
    /// explicit values shown.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Namespace="AmericanFootball.Events")]
    public enum OfficialRole
    {
        [System.Runtime.Serialization.EnumMemberAttribute(Value="referee")]
        Referee = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value="headLinesman")]
        HeadLinesman = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value="lineJudge")]
        LineJudge = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value="fieldJudge")]
        FieldJudge = 3,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value="sideJudge")]
        SideJudge = 4,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value="backJudge")]
        BackJudge = 5,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value="centerJudge")]
        CenterJudge = 6,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value="replayOfficial")]
        ReplayOfficial = 7,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value="umpire")]
        Umpire = 8,
    }
    
    /// <summary>
    /// Choice made after a kickoff goes out of bounds: kick again, spot the ball, or add yards to
    /// the out-of-bounds spot.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Namespace="AmericanFootball.Events")]
    public enum OutOfBoundsKickoffDecision
    {
        [System.Runtime.Serialization.EnumMemberAttribute(Value="retryKick")]
        RetryKick = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value="spotTheBall")]
        SpotTheBall = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value="addYardsToOutOfBounds")]
        AddYardsToOutOfBounds = 2,
    }
    
    /// <summary>
    /// Result of a pass play. Sack and SackFumble sit beside Complete and Incomplete, so a sack is
    /// recorded as a pass result here rather than in a separate enum.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Namespace="AmericanFootball.Events")]
    public enum PassResult
    {
        [System.Runtime.Serialization.EnumMemberAttribute(Value="complete")]
        Complete = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value="incomplete")]
        Incomplete = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value="intercepted")]
        Intercepted = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value="spike")]
        Spike = 3,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value="sack")]
        Sack = 4,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value="sackFumble")]
        SackFumble = 5,
    }
    
    /// <summary>
    /// How the defense scores during a try, by blocked kick, fumble or interception return. It
    /// carries no DataContract or EnumMember attributes, unlike the event enums above.
    /// </summary>
    public enum PatDefenseType
    {
        BlockedKickReturn = 0,
        
        FumbleReturn = 1,
        
        InterceptionReturn = 2,
    }
    
    /// <summary>
    /// Outcome of a try. Like the other Pat enums it has no contract attributes; its Blocked and
    /// Intercepted share names with FieldGoalResult and PassResult members but are distinct values
    /// of a distinct type.
    /// </summary>
    public enum PatResult
    {
        Good = 0,
        
        Failed = 1,
        
        Blocked = 2,
        
        Fumbled = 3,
        
        Intercepted = 4,
    }
    
    /// <summary>
    /// Method of a try: kick, rush or pass, numbered 0 to 2, with Kick as the default zero.
    /// </summary>
    public enum PatType
    {
        Kick = 0,
        
        Rush = 1,
        
        Pass = 2,
    }
    
    /// <summary>
    /// Lifecycle of a period, from Pending through Started and Ended to Confirmed, numbered 0 to 3
    /// in that order. An unset field reads as Pending.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Namespace="AmericanFootball.Events")]
    public enum PeriodState
    {
        [System.Runtime.Serialization.EnumMemberAttribute(Value="pending")]
        Pending = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value="started")]
        Started = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value="ended")]
        Ended = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value="confirmed")]
        Confirmed = 3,
    }
    
    /// <summary>
    /// Regular or overtime period; Regular is zero and so is the default.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Namespace="AmericanFootball.Events")]
    public enum PeriodType
    {
        [System.Runtime.Serialization.EnumMemberAttribute(Value="regular")]
        Regular = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value="overtime")]
        Overtime = 1,
    }
    
    /// <summary>
    /// Lifecycle of a single play, Initialized 0 to Completed 3. Ended and Completed are separate
    /// stages, so a play can be recorded as ended before it is completed.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Namespace="AmericanFootball.Events")]
    public enum PlayStatus
    {
        [System.Runtime.Serialization.EnumMemberAttribute(Value="initialized")]
        Initialized = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value="started")]
        Started = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value="ended")]
        Ended = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value="completed")]
        Completed = 3,
    }
    
    /// <summary>
    /// Kind of play that starts an action. The member Try serializes as "try", which is a C#
    /// keyword only as lowercase, so the PascalCase member name is legal as is.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Namespace="AmericanFootball.Events")]
    public enum PlayType
    {
        [System.Runtime.Serialization.EnumMemberAttribute(Value="snap")]
        Snap = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value="kickoff")]
        Kickoff = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value="try")]
        Try = 2,
    }
    
    /// <summary>
    /// Player position. Each member carries both an EnumMember wire name and an Abbreviation
    /// attribute holding a short code, so display code can read the code from the attribute rather
    /// than from the member name.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Namespace="AmericanFootball.Events")]
    public enum PlayerPosition
    {
        /// <summary>
        /// Abbreviations are not all two letters: Safety, Kicker and Punter use one letter each, so
        /// code that pads or slices them must not assume a fixed length.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute(Value="quarterback")]
        [Abbreviation("QB")]
        Quarterback = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value="runningBack")]
        [Abbreviation("RB")]
        RunningBack = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value="fullback")]
        [Abbreviation("FB")]
        Fullback = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value="offensiveLine")]
        [Abbreviation("OL")]
        OffensiveLine = 3,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value="offensiveTackle")]
        [Abbreviation("OT")]
        OffensiveTackle = 4,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value="offensiveCenter")]
        [Abbreviation("OC")]
        OffensiveCenter = 5,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value="offensiveGuard")]
        [Abbreviation("OG")]
        OffensiveGuard = 6,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value="wideReceiver")]
        [Abbreviation("WR")]
        WideReceiver = 7,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value="tightEnd")]
        [Abbreviation("TE")]
        TightEnd = 8,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value="defensiveBack")]
        [Abbreviation("DB")]
        DefensiveBack = 9,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value="defensiveLine")]
        [Abbreviation("DL")]
        DefensiveLine = 10,
        
        /// <summary>
        /// DefensiveTackle carries the code "TK", not one built from its initials as most other
        /// positions are.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute(Value="defensiveTackle")]
        [Abbreviation("TK")]
        DefensiveTackle = 11,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value="defensiveEnd")]
        [Abbreviation("DE")]
        DefensiveEnd = 12,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value="cornerback")]
        [Abbreviation("CB")]
        Cornerback = 13,
        
        /// <summary>
        /// PlayerPosition.Safety is a position and is unrelated to Risk.Safety below, though both
        /// serialize as "safety".
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute(Value="safety")]
        [Abbreviation("S")]
        Safety = 14,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value="linebacker")]
        [Abbreviation("LB")]
        Linebacker = 15,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value="kicker")]
        [Abbreviation("K")]
        Kicker = 16,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value="punter")]
        [Abbreviation("P")]
        Punter = 17,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value="longSnapper")]
        [Abbreviation("LS")]
        LongSnapper = 18,
    }
    
    /// <summary>
    /// Result of a review: confirmed, stands or overturned. Only CallOverturned marks a change to
    /// the call; the other two keep it.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Namespace="AmericanFootball.Events")]
    public enum ReviewDecision
    {
        [System.Runtime.Serialization.EnumMemberAttribute(Value="callConfirmed")]
        CallConfirmed = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value="callStands")]
        CallStands = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value="callOverturned")]
        CallOverturned = 2,
    }
    
    /// <summary>
    /// Kind of risk flag raised during a game, numbered 0 to 10. Its "fieldGoal" and "safety" wire
    /// strings also appear in SnapFormation and PlayerPosition, so the target type, not the string
    /// alone, decides which member a serialized value maps to.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Namespace="AmericanFootball.Events")]
    public enum Risk
    {
        [System.Runtime.Serialization.EnumMemberAttribute(Value="touchdown")]
        Touchdown = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value="onsideKick")]
        OnsideKick = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value="fieldGoal")]
        FieldGoal = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value="fourthDown")]
        FourthDown = 3,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value="safety")]
        Safety = 4,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value="challenge")]
        Challenge = 5,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value="penalty")]
        Penalty = 6,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value="videoReview")]
        VideoReview = 7,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value="turnover")]
        Turnover = 8,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value="disconnect")]
        Disconnect = 9,
        
        /// <summary>
        /// Catch-all value with the highest number, 10.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute(Value="other")]
        Other = 10,
    }
    
    /// <summary>
    /// Formation at the snap, covering normal offensive sets plus field goal, punt, extra point and
    /// two-point conversion formations.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Namespace="AmericanFootball.Events")]
    public enum SnapFormation
    {
        [System.Runtime.Serialization.EnumMemberAttribute(Value="underCenter")]
        UnderCenter = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value="shotgun")]
        Shotgun = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value="fieldGoal")]
        FieldGoal = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value="punt")]
        Punt = 3,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value="extraPoint")]
        ExtraPoint = 4,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value="twoPointConversion")]
        TwoPointConversion = 5,
    }
    
    /// <summary>
    /// Kind of fumble on a snap, with FumbledSnap apart from the general MiscFumble; MiscFumble is
    /// zero and therefore the default.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Namespace="AmericanFootball.Events")]
    public enum SnapFumbleType
    {
        [System.Runtime.Serialization.EnumMemberAttribute(Value="miscFumble")]
        MiscFumble = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value="fumbledSnap")]
        FumbledSnap = 1,
    }
    
    /// <summary>
    /// Statistic kinds; Score is the only member, so every valid value of this enum is zero.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Namespace="AmericanFootball.Events")]
    public enum Statistic
    {
        [System.Runtime.Serialization.EnumMemberAttribute(Value="score")]
        Score = 0,
    }
    
    /// <summary>
    /// Which side holds an advantage. It uses away and home, whereas TeamId below uses team one and
    /// two, so the two enums are not interchangeable even though both hold 0 and 1.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Namespace="AmericanFootball.Events")]
    public enum TeamAdvantage
    {
        [System.Runtime.Serialization.EnumMemberAttribute(Value="awayTeam")]
        AwayTeam = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value="homeTeam")]
        HomeTeam = 1,
    }
    
    /// <summary>
    /// Identifies one of the two teams. TeamOne is zero, so an unset TeamId field silently means
    /// TeamOne, not "no team".
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Namespace="AmericanFootball.Events")]
    public enum TeamId
    {
        [System.Runtime.Serialization.EnumMemberAttribute(Value="teamOne")]
        TeamOne = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value="teamTwo")]
        TeamTwo = 1,
    }
    
    /// <summary>
    /// Staff role on a team: head coach or assistant.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Namespace="AmericanFootball.Events")]
    public enum TeamStaffRole
    {
        [System.Runtime.Serialization.EnumMemberAttribute(Value="headCoach")]
        HeadCoach = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value="assistant")]
        Assistant = 1,
    }
    
    /// <summary>
    /// Why a timeout was taken. TwoMinuteWarning is its own value, so it is kept apart from team
    /// timeouts and from Other.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Namespace="AmericanFootball.Events")]
    public enum TimeoutType
    {
        [System.Runtime.Serialization.EnumMemberAttribute(Value="team")]
        Team = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value="other")]
        Other = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value="twoMinuteWarning")]
        TwoMinuteWarning = 2,
    }
    
    /// <summary>
    /// Weather at the game. Indoor is listed among the conditions, so a single value records either
    /// outdoor weather or an indoor venue, not both.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Namespace="AmericanFootball.Events")]
    public enum WeatherDescription
    {
        [System.Runtime.Serialization.EnumMemberAttribute(Value="sunny")]
        Sunny = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value="rain")]
        Rain = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value="snow")]
        Snow = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value="cloudy")]
        Cloudy = 3,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value="fog")]
        Fog = 4,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value="clear")]
        Clear = 5,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value="indoor")]
        Indoor = 6,
    }
}
namespace QuadeTra.LiveStats.AmericanFootball.Domain.Shared.LeagueRulesets
{
    
    /// <summary>
    /// League ruleset contract exposing the number of regulation periods and one read-only rule
    /// group per concern: timeout, overtime, coin toss, field, game action, game setup and betting
    /// features. It has no setters, so a caller can read a ruleset through this interface but not
    /// change it.
    /// </summary>
    public interface ILeagueRuleset
    {
        /// <summary>
        /// Count of regulation periods, given as a plain int with no range stated by the type.
        /// </summary>
        int NumberOfRegulationPeriods { get; }
        
        QuadeTra.LiveStats.AmericanFootball.Domain.Shared.LeagueRulesets.Rules.TimeoutRules Timeout { get; }
        
        QuadeTra.LiveStats.AmericanFootball.Domain.Shared.LeagueRulesets.Rules.OvertimeRules Overtime { get; }
        
        QuadeTra.LiveStats.AmericanFootball.Domain.Shared.LeagueRulesets.Rules.CoinTossRules CoinToss { get; }
        
        QuadeTra.LiveStats.AmericanFootball.Domain.Shared.LeagueRulesets.Rules.FieldRules Field { get; }
        
        QuadeTra.LiveStats.AmericanFootball.Domain.Shared.LeagueRulesets.Rules.GameActionRules GameAction { get; }
        
        QuadeTra.LiveStats.AmericanFootball.Domain.Shared.LeagueRulesets.Rules.GameSetupRules GameSetup { get; }
        
        /// <summary>
        /// The betting features group shares its property name with its type name, BettingFeatures.
        /// </summary>
        QuadeTra.LiveStats.AmericanFootball.Domain.Shared.LeagueRulesets.Rules.BettingFeatures BettingFeatures { get; }
    }
}
namespace QuadeTra.LiveStats.AmericanFootball.Domain.Shared.Penalties
{
    /// <summary>
    /// Referee decision on a penalty. Accepted is zero, so an unset field reads as accepted, not as
    /// undecided.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Namespace="AmericanFootball.Events")]
    public enum PenaltyDecision
    {
        [System.Runtime.Serialization.EnumMemberAttribute(Value="accepted")]
        Accepted = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value="declined")]
        Declined = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value="offsetting")]
        Offsetting = 2,
    }
    
    /// <summary>
    /// How a penalty affects the down, as one value: loss of a down, an automatic first down, or
    /// conditional forms of either. It has no contract attributes.
    /// </summary>
    public enum PenaltyDownConfig
    {
        LossOfADown = 0,
        
        AutoFirstDown = 1,
        
        ConditionalFirstDown = 2,
        
        ConditionalLossOfADown = 3,
    }
    
    /// <summary>
    /// A single enforcement spot, numbered 0 to 3. Its numbers do not match the bit values of
    /// PenaltyEnforcementSpots: casting PreviousSpot (0) to the flags enum gives None, and casting
    /// SucceedingSpot (1) gives 1, which no flag names.
    /// </summary>
    public enum PenaltyEnforcementSpot
    {
        PreviousSpot = 0,
        
        SucceedingSpot = 1,
        
        DeadBallSpot = 2,
        
        OtherSpot = 3,
    }
    
    /// <summary>
    /// Set of allowed enforcement spots as bit flags, combined with bitwise OR; Previous together
    /// with DeadBall is 2 + 8 = 10. Test membership with a bitwise AND, since HasFlag(None) is true
    /// for every value.
    /// </summary>
    [System.FlagsAttribute()]
    public enum PenaltyEnforcementSpots
    {
        /// <summary>
        /// Empty set, and the default for an unset field.
        /// </summary>
        None = 0,
        
        /// <summary>
        /// The lowest named bit is 2, so the value 1 belongs to no member and a combined value is
        /// always even unless it has that bit.
        /// </summary>
        Previous = 2,
        
        Succeeding = 4,
        
        DeadBall = 8,
        
        Other = 16,
        
        /// <summary>
        /// All is 255, setting bits 1 through 128, which covers every named flag plus bits no
        /// member names; All AND Succeeding is 4, so each named spot tests as present, but All is
        /// not equal to Previous | Succeeding | DeadBall | Other, which is 30.
        /// </summary>
        All = 255,
    }
    
    /// <summary>
    /// Why a penalty was called, numbered 0 to 75. Several reasons overlap in kind, such as
    /// Holding, OffensiveHolding and DefensiveHolding, or Offside and its offensive and defensive
    /// forms, so a general and a specific reason can both be recorded as different values.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Namespace="AmericanFootball.Events")]
    public enum PenaltyReason
    {
        [System.Runtime.Serialization.EnumMemberAttribute(Value="offside")]
        Offside = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value="delayOfGame")]
        DelayOfGame = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value="illegalForwardPass")]
        IllegalForwardPass = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value="passInterference")]
        PassInterference = 3,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value="holding")]
        Holding = 4,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value="encroachment")]
        Encroachment = 5,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value="falseStart")]
        FalseStart = 6,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value="ineligibleDownfieldOnPass")]
        IneligibleDownfieldOnPass = 7,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value="illegalFormation")]
        IllegalFormation = 8,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value="illegalMotion")]
        IllegalMotion = 9,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value="illegalSubstitution")]
        IllegalSubstitution = 10,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value="illegalShift")]
        IllegalShift = 11,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value="illegalSnap")]
        IllegalSnap = 12,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value="runningIntoHolder")]
        RunningIntoHolder = 13,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value="runningIntoTheKicker")]
        RunningIntoTheKicker = 14,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value="returnFromOutOfBounds")]
        ReturnFromOutOfBounds = 15,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value="intentionalGrounding")]
        IntentionalGrounding = 16,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value="illegalBat")]
        IllegalBat = 17,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value="illegalBlockInBack")]
        IllegalBlockInBack = 18,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value="blockBelowWaist")]
        BlockBelowWaist = 19,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value="chopBlock")]
        ChopBlock = 20,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value="clipping")]
        Clipping = 21,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value="fighting")]
        Fighting = 22,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value="faceMask")]
        FaceMask = 23,
        
        /// <summary>
        /// The wire name repeats the member's casing of "Fc" as "illegalBlockAfterFcSignal", so
        /// matching on the string must keep that exact case.
        /// </summary>
        [System.Runtime.Serialization.EnumMemberAttribute(Value="illegalBlockAfterFcSignal")]
        IllegalBlockAfterFcSignal = 24,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value="illegalWedge")]
        IllegalWedge = 25,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value="tripping")]
        Tripping = 26,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value="unnecessaryRoughness")]
        UnnecessaryRoughness = 27,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value="unsportsmanlikeConduct")]
        UnsportsmanlikeConduct = 28,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value="illegalUseOfHands")]
        IllegalUseOfHands = 29,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value="personalFoul")]
        PersonalFoul = 30,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value="horseCollarTackle")]
        HorseCollarTackle = 31,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value="disconcertingSignals")]
        DisconcertingSignals = 32,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value="blockingOutOfBounds")]
        BlockingOutOfBounds = 33,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value="equipmentViolation")]
        EquipmentViolation = 34,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value="hurdling")]
        Hurdling = 35,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value="illegalContactWithSnapper")]
        IllegalContactWithSnapper = 36,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value="illegalTouchOfKick")]
        IllegalTouchOfKick = 37,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value="illegalTouchPass")]
        IllegalTouchPass = 38,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value="leaping")]
        Leaping = 39,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value="leverage")]
        Leverage = 40,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value="roughingHolder")]
        RoughingHolder = 41,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value="roughingThePasser")]
        RoughingThePasser = 42,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value="roughingTheKicker")]
        RoughingTheKicker = 43,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value="targeting")]
        Targeting = 44,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value="kickCatchInterference")]
        KickCatchInterference = 45,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value="sidelineInterference")]
        SidelineInterference = 46,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value="defensiveDelayOfGame")]
        DefensiveDelayOfGame = 47,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value="defensiveHolding")]
        DefensiveHolding = 48,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value="defensiveOffside")]
        DefensiveOffside = 49,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value="defensivePassInterference")]
        DefensivePassInterference = 50,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value="defensiveTooManyMenOnField")]
        DefensiveTooManyMenOnField = 51,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value="delayOfKickoff")]
        DelayOfKickoff = 52,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value="disqualification")]
        Disqualification = 53,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value="fairCatchInterference")]
        FairCatchInterference = 54,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value="illegalBlindsideBlock")]
        IllegalBlindsideBlock = 55,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value="illegalBlockAboveWaist")]
        IllegalBlockAboveWaist = 56,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value="illegalContact")]
        IllegalContact = 57,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value="illegalCrackback")]
        IllegalCrackback = 58,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value="illegalDoubleTeamBlock")]
        IllegalDoubleTeamBlock = 59,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value="illegalPeelback")]
        IllegalPeelback = 60,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value="ineligibleDownfieldKick")]
        IneligibleDownfieldKick = 61,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value="interferenceWithOpportunityToCatch")]
        InterferenceWithOpportunityToCatch = 62,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value="invalidFairCatchSignal")]
        InvalidFairCatchSignal = 63,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value="kickoffOutOfBounds")]
        KickoffOutOfBounds = 64,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value="loweringHeadToInitiateContact")]
        LoweringHeadToInitiateContact = 65,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value="neutralZoneInfraction")]
        NeutralZoneInfraction = 66,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value="offensiveHolding")]
        OffensiveHolding = 67,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value="offensiveOffside")]
        OffensiveOffside = 68,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value="offensivePassInterference")]
        OffensivePassInterference = 69,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value="offensiveTooManyMenOnField")]
        OffensiveTooManyMenOnField = 70,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value="offsideOnFreeKick")]
        OffsideOnFreeKick = 71,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value="playerOutOfBoundsOnKick")]
        PlayerOutOfBoundsOnKick = 72,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value="playerOutOfBoundsOnPunt")]
        PlayerOutOfBoundsOnPunt = 73,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value="shortFreeKick")]
        ShortFreeKick = 74,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value="taunting")]
        Taunting = 75,
    }
    
    /// <summary>
    /// Which side a penalty may apply to: both, offense only or defense only. OffenseAndDefense is
    /// zero and so is the default when unset.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Namespace="AmericanFootball.Events")]
    public enum PenaltyScope
    {
        [System.Runtime.Serialization.EnumMemberAttribute(Value="offenseAndDefense")]
        OffenseAndDefense = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value="offenseOnly")]
        OffenseOnly = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute(Value="defenseOnly")]
        DefenseOnly = 2,
    }
    
    /// <summary>
    /// Whether a spot of the foul must be given or may be left out. Required is zero, so an unset
    /// value means required. Like the other config enums here it has no contract attributes.
    /// </summary>
    public enum PenaltySpotFoulConfig
    {
        Required = 0,
        
        Optional = 1,
    }
}
