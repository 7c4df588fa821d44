// ReSharper disable InconsistentNaming
// ReSharper disable UnusedMember.Global
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Altavel.DataWarehouse.LiveStream.DataContracts
{
    /// <summary>
    /// Court zone where an action happened. Data-contract serialization writes and reads each
    /// member's EnumMember text in place of the C# name, so the lower-case strings are what the
    /// data carries.
    /// </summary>
    [DataContract]
    public enum ActionArea
    {
        /// <summary>
        /// This is the first member, so it is also the enum's default value, which a field gets
        /// when nothing is set.
        /// </summary>
        [EnumMember(Value = "")]
        Undefined,

        [EnumMember(Value = "underbasket")]
        UnderBasket,
        [EnumMember(Value = "inthepaint")]
        InThePaint,

        /// <summary>
        /// The inside and outside zones each run through the same five positions: right wing,
        /// right, center, left and left wing.
        /// </summary>
        [EnumMember(Value = "insiderightwing")]
        InsideRightWing,
        [EnumMember(Value = "insideright")]
        InsideRight,
        [EnumMember(Value = "insidecenter")]
        InsideCenter,
        [EnumMember(Value = "insideleft")]
        InsideLeft,
        [EnumMember(Value = "insideleftwing")]
        InsideLeftWing,

        [EnumMember(Value = "outsiderightwing")]
        OutsideRightWing,
        [EnumMember(Value = "outsideright")]
        OutsideRight,
        [EnumMember(Value = "outsidecenter")]
        OutsideCenter,
        [EnumMember(Value = "outsideleft")]
        OutsideLeft,
        [EnumMember(Value = "outsideleftwing")]
        OutsideLeftWing,

        [EnumMember(Value = "backcourt")]
        BackCourt
    }

    /// <summary>
    /// Extra tags that can accompany an action. This enum has no undefined member, so its default
    /// value is Confirmed.
    /// </summary>
    [DataContract]
    public enum ActionQualifier
    {
        [EnumMember(Value = "confirmed")]
        Confirmed,

        [EnumMember(Value = "block")]
        Block,
        [EnumMember(Value = "blocked")]
        Blocked,
        [EnumMember(Value = "blocking")]
        Blocking,

        [EnumMember(Value = "charge")]
        Charge,
        [EnumMember(Value = "clearpath")]
        ClearPath,
        
        [EnumMember(Value = "defensive")]
        Defensive,
        [EnumMember(Value = "defensivegoaltending")]
        DefensiveGoalTending,
        [EnumMember(Value = "delayofgame")]
        DelayOfGame,
        [EnumMember(Value = "double")]
        Double,
        
        [EnumMember(Value = "fastbreak")]
        FastBreak,
        /// <summary>
        /// C# names cannot start with a digit, so these members are named Freethrow1 to Freethrow3,
        /// while their serialized text starts with the digit.
        /// </summary>
        [EnumMember(Value = "1freethrow")]
        Freethrow1,
        [EnumMember(Value = "2freethrow")]
        Freethrow2,
        [EnumMember(Value = "3freethrow")]
        Freethrow3,
        [EnumMember(Value = "fromturnover")]
        FromTurnover,
        
        [EnumMember(Value = "looseball")]
        LooseBall,
        
        [EnumMember(Value = "offtheball")]
        OffTheBall,
        
        [EnumMember(Value = "pointsinthepaint")]
        PointsInThePaint,
        
        /// <summary>
        /// The name is spelled out for the same reason: the text begins with a digit.
        /// </summary>
        [EnumMember(Value = "2ndchance")]
        SecondChance,
        [EnumMember(Value = "shooting")]
        Shooting,
        
        [EnumMember(Value = "team")]
        Team,
        [EnumMember(Value = "bloodrule")]
        BloodRule,
        [EnumMember(Value = "callreview")]
        CallReview,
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
        /// <summary>
        /// These two values are camelCase, unlike most others in this enum. The text is used
        /// exactly as spelled, so the mixed case is part of the value.
        /// </summary>
        [EnumMember(Value = "previousGame")]
        PreviousGame,
        [EnumMember(Value = "teamLate")]
        TeamLate,
        [EnumMember(Value = "early")]
        Early,

        [EnumMember(Value = "kickedball")]
        KickedBall,

        [EnumMember(Value = "foul")]
        Foul,

        /// <summary>
        /// The only value here with an underscore.
        /// </summary>
        [EnumMember(Value = "second_plus")]
        SecondPlus
    }

    /// <summary>
    /// Refines an action's type. One list serves every type, so it holds shot kinds, free-throw
    /// order, foul kinds, violation kinds and status values side by side. MessageSequenceLog
    /// matches Complete together with ActionType.Status to record the match-complete message.
    /// </summary>
    [DataContract]
    public enum ActionSubtype
    {
        /// <summary>
        /// First member, so an action left without a subtype defaults to None.
        /// </summary>
        [EnumMember(Value = "")]
        None,

        [EnumMember(Value = "start")]
        Start,

        [EnumMember(Value = "end")]
        End,

        [EnumMember(Value = "dunk")]
        Dunk,
        
        [EnumMember(Value = "layup")]
        Layup,
        
        [EnumMember(Value = "fadeaway")]
        Fadeaway,
        
        [EnumMember(Value = "tipin")]
        Tipin,
        
        [EnumMember(Value = "jumpshot")]
        Jumpshot,
        
        [EnumMember(Value = "floatingjumpshot")]
        FloatingJumpshot,
        
        [EnumMember(Value = "stepbackjumpshot")]
        StepbackJumpshot,
        
        [EnumMember(Value = "pullupjumpshot")]
        PullupJumpshot,
        
        [EnumMember(Value = "turnaroundjumpshot")]
        TurnaroundJumpshot,
        
        [EnumMember(Value = "hookshot")]
        Hookshot,
        
        [EnumMember(Value = "drivinglayup")]
        DrivingLayup,
        
        [EnumMember(Value = "alleyoop")]
        Alleyoop,

        /// <summary>
        /// Free-throw position within a set of shots, such as 2of3 for the second of three. The
        /// members are spelled out because the text starts with a digit.
        /// </summary>
        [EnumMember(Value = "1of1")]
        FirstOf1,

        [EnumMember(Value = "1of2")]
        FirstOf2,

        [EnumMember(Value = "1of3")]
        FirstOf3,

        [EnumMember(Value = "2of2")]
        SecondOf2,

        [EnumMember(Value = "2of3")]
        SecondOf3,

        [EnumMember(Value = "3of3")]
        ThirdOf3,

        [EnumMember(Value = "startperiod")]
        StartPeriod,

        [EnumMember(Value = "unclearpass")]
        UnclearPass,

        [EnumMember(Value = "lodgedball")]
        LodgedBall,

        [EnumMember(Value = "heldball")]
        HeldBall,

        [EnumMember(Value = "doubleviolation")]
        DoubleViolation,

        [EnumMember(Value = "won")]
        Won,

        [EnumMember(Value = "lost")]
        Lost,

        /// <summary>
        /// The same text can appear in more than one enum, such as "defensive" in ActionQualifier
        /// and "backcourt" in ActionArea. Each enum is read on its own, so this causes no conflict.
        /// </summary>
        [EnumMember(Value = "defensive")]
        Defensive,
        [EnumMember(Value = "offensive")]
        Offensive,

        [EnumMember(Value = "personal")]
        Personal,
        [EnumMember(Value = "technical")]
        Technical,
        [EnumMember(Value = "unsportsmanlike")]
        Unsportsmanlike,
        [EnumMember(Value = "disqualifying")]
        Disqualifying,
        /// <summary>
        /// As with the qualifiers, these foul kinds use camelCase, which must be matched exactly.
        /// </summary>
        [EnumMember(Value = "benchTechnical")]
        BenchTechnical,
        [EnumMember(Value = "coachTechnical")]
        CoachTechnical,
        [EnumMember(Value = "coachDisqualifying")]
        CoachDisqualifying,

        [EnumMember(Value = "full")]
        Full,
        [EnumMember(Value = "short")]
        Short,

        [EnumMember(Value = "officials")]
        Officials,
        [EnumMember(Value = "commercial")]
        Commercial,
        [EnumMember(Value = "offensivegoaltending")]
        OffensiveGoalTending,
        [EnumMember(Value = "ballhandling")]
        BallHandling,
        [EnumMember(Value = "badpass")]
        BadPass,
        [EnumMember(Value = "overandback")]
        OverAndBack,
        [EnumMember(Value = "backcourt")]
        BackCourt,
        [EnumMember(Value = "doubledribble")]
        DoubleDribble,
        [EnumMember(Value = "outofbounds")]
        OutofBounds,
        [EnumMember(Value = "travel")]
        Travel,

        [EnumMember(Value = "shotclock")]
        ShotClock,
        /// <summary>
        /// Time-limit violations. The seconds are moved after "Sec" in the C# names because names
        /// cannot begin with a digit.
        /// </summary>
        [EnumMember(Value = "3sec")]
        Sec3,
        [EnumMember(Value = "5sec")]
        Sec5,
        [EnumMember(Value = "8sec")]
        Sec8,
        [EnumMember(Value = "24sec")]
        Sec24,

        [EnumMember(Value = "other")]
        Other,
        [EnumMember(Value = "in")]
        In,
        [EnumMember(Value = "out")]
        Out,
        [EnumMember(Value = "stop")]
        Stop,
        [EnumMember(Value = "adjustment")]
        Adjustment,
        [EnumMember(Value = "delayed")]
        Delayed,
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
        [EnumMember(Value = "rescheduled")]
        Rescheduled,
        [EnumMember(Value = "finished")]
        Finished,
        [EnumMember(Value = "protested")]
        Protested,
        /// <summary>
        /// MessageSequenceLog records an action as match-complete when it carries this subtype with
        /// ActionType.Status.
        /// </summary>
        [EnumMember(Value = "complete")]
        Complete,
        [EnumMember(Value = "pending")]
        Pending,

        /// <summary>
        /// Started, Ended and Confirmed are separate values from Start, End and the Confirmed
        /// qualifier, and have their own text.
        /// </summary>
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

    /// <summary>
    /// The main category of an action. Its subtype and qualifiers then refine it. None is the
    /// default.
    /// </summary>
    [DataContract]
    public enum ActionType
    {
        [EnumMember(Value = "")]
        None,
        
        [EnumMember(Value = "game")]
        Game,

        [EnumMember(Value = "period")]
        Period,

        [EnumMember(Value = "clock")]
        Clock,
        
        [EnumMember(Value = "freethrow")]
        FreeThrow,
        
        /// <summary>
        /// Named TwoPoints and ThreePoints because their text begins with a digit.
        /// </summary>
        [EnumMember(Value = "2pt")]
        TwoPoints,
        
        [EnumMember(Value = "3pt")]
        ThreePoints,
        
        [EnumMember(Value = "turnover")]
        Turnover,
        
        [EnumMember(Value = "steal")]
        Steal,
        
        [EnumMember(Value = "foul")]
        Foul,
        
        [EnumMember(Value = "foulon")]
        FoulOn,
        
        [EnumMember(Value = "assist")]
        Assist,
        
        [EnumMember(Value = "block")]
        Block,
        
        [EnumMember(Value = "jumpball")]
        JumpBall,
        
        [EnumMember(Value = "rebound")]
        Rebound,
        
        [EnumMember(Value = "substitution")]
        Substitution,

        [EnumMember(Value = "timeout")]
        TimeOut,

        /// <summary>
        /// Combined with ActionSubtype.Complete, this type is what MessageSequenceLog uses to spot
        /// the match-complete message.
        /// </summary>
        [EnumMember(Value = "status")]
        Status,

        [EnumMember(Value = "periodstatus")]
        PeriodStatus,

        [EnumMember(Value = "shotclock")]
        ShotClock,

        [EnumMember(Value = "possessionchange")]
        PossessionChange,

        [EnumMember(Value = "possessionarrowchange")]
        PossessionArrowChange,

        [EnumMember(Value = "capturestatus")]
        CaptureStatus
    }

    /// <summary>
    /// Unlike the action enums, this one uses upper-case text. It has no unset member, so its
    /// default is Regular.
    /// </summary>
    [DataContract]
    public enum PeriodType
    {
        [EnumMember(Value = "REGULAR")]
        Regular,

        [EnumMember(Value = "OVERTIME")]
        Overtime
    }

    /// <summary>
    /// No unset member, so a Side that was never assigned reads as Left.
    /// </summary>
    [DataContract]
    public enum Side
    {
        [EnumMember(Value = "left")]
        Left,

        [EnumMember(Value = "right")]
        Right
    }

    /// <summary>
    /// Role of the person capturing statistics. Unspecified is first, so it is the default.
    /// </summary>
    [DataContract]
    public enum StatisticianType
    {
        [EnumMember(Value = "")]
        Unspecified,

        [EnumMember(Value = "OPERATOR")]
        Operator,

        [EnumMember(Value = "CALLER")]
        Caller
    }

    /// <summary>
    /// How timeouts are counted, by half or by period. Unspecified is the default. It shares its
    /// HALF and PERIOD text with the REST contract's TimeoutsStyle.
    /// </summary>
    [DataContract]
    public enum TimeoutCountingStyle
    {
        [EnumMember(Value = "")]
        Unspecified,

        [EnumMember(Value = "HALF")]
        Half,

        [EnumMember(Value = "PERIOD")]
        Period
    }
}
