/*
 * Subtype values that refine an action, each written and read as its EnumMember text rather than
 * its member name. The set mixes shot kinds, free-throw ordinals, foul, turnover and violation
 * kinds, clock and status words, and point values. No member has an explicit number, so each
 * member's int is its declaration position. Unspecified, at zero, is the default.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.InVenueFeed.DataContracts
{
    /// <summary>
    /// Adding a member anywhere but at the end shifts the underlying int of every later member.
    /// </summary>
    [DataContract]
    public enum ActionSubType
    {
        /// <summary>
        /// Unspecified action sub type.
        /// </summary>
        [EnumMember(Value = "")]
        Unspecified,

        [EnumMember(Value = "start")]
        Start,

        [EnumMember(Value = "end")]
        End,

        /// <summary>
        /// From Dunk through WrongBasket, the wire text is the member name in lowercase with no
        /// separators; for example, AlleyOopDunk is written as alleyoopdunk.
        /// </summary>
        [EnumMember(Value = "dunk")]
        Dunk,

        [EnumMember(Value = "layup")]
        Layup,

        /// <summary>
        /// A shot taken with the player’s back to the basket.
        /// </summary>
        [EnumMember(Value = "reverselayup")]
        ReverseLayup,

        [EnumMember(Value = "eurostep")]
        EuroStep,

        [EnumMember(Value = "alleyoopdunk")]
        AlleyOopDunk,

        [EnumMember(Value = "fadeaway")]
        FadeAway,

        [EnumMember(Value = "tipin")]
        TipIn,

        [EnumMember(Value = "tipindunk")]
        TipInDunk,

        [EnumMember(Value = "tipinlayup")]
        TipInLayup,

        [EnumMember(Value = "jumpshot")]
        JumpShot,

        [EnumMember(Value = "alleyoop")]
        AlleyOop,

        [EnumMember(Value = "drivinglayup")]
        DrivingLayup,

        [EnumMember(Value = "hookshot")]
        HookShot,

        [EnumMember(Value = "floatingjumpshot")]
        FloatingJumpShot,

        [EnumMember(Value = "stepbackjumpshot")]
        StepBackJumpShot,

        [EnumMember(Value = "pullupjumpshot")]
        PullUpJumpShot,

        [EnumMember(Value = "turnaroundjumpshot")]
        TurnaroundJumpShot,

        [EnumMember(Value = "wrongbasket")]
        WrongBasket,

        /// <summary>
        /// C# identifiers cannot start with a digit, so the NofM wire text is spelled out in the
        /// member names; for example, 2of3 becomes SecondOfThree.
        /// </summary>
        [EnumMember(Value = "1of1")]
        FirstOfOne,

        [EnumMember(Value = "1of2")]
        FirstOfTwo,

        [EnumMember(Value = "1of3")]
        FirstOfThree,

        [EnumMember(Value = "2of2")]
        SecondOfTwo,

        [EnumMember(Value = "2of3")]
        SecondOfThree,

        [EnumMember(Value = "3of3")]
        ThirdOfThree,

        /// <summary>
        /// StartPeriod is a separate member from Start, and each has its own wire text.
        /// </summary>
        [EnumMember(Value = "startperiod")]
        StartPeriod,

        /// <summary>
        /// The wire text here is shortened: unclearposs maps to UnclearPossession, so this name
        /// cannot be derived from its text.
        /// </summary>
        [EnumMember(Value = "unclearposs")]
        UnclearPossession,

        [EnumMember(Value = "lodgedball")]
        LodgedBall,

        [EnumMember(Value = "heldball")]
        HeldBall,

        [EnumMember(Value = "blocktieup")]
        BlockTieUp,

        [EnumMember(Value = "outofboundsrebound")]
        OutOfBoundsRebound,

        [EnumMember(Value = "doubleviolation")]
        DoubleViolation,

        [EnumMember(Value = "won")]
        Won,

        [EnumMember(Value = "lost")]
        Lost,

        /// <summary>
        /// These are separate members from the deadball forms that follow. The text defensive also
        /// appears in ActionQualifier, but as a value of a different enum.
        /// </summary>
        [EnumMember(Value = "defensive")]
        Defensive,

        [EnumMember(Value = "offensive")]
        Offensive,

        [EnumMember(Value = "defensivedeadball")]
        DefensiveDeadBall,

        [EnumMember(Value = "offensivedeadball")]
        OffensiveDeadBall,

        [EnumMember(Value = "personal")]
        Personal,

        [EnumMember(Value = "technical")]
        Technical,

        /// <summary>
        /// From here on, several values use camelCase, such as technicalLifting and benchTechnical,
        /// unlike the all-lowercase text above. Each text must be kept exactly as written.
        /// </summary>
        [EnumMember(Value = "technicalLifting")]
        TechnicalLifting,

        [EnumMember(Value = "unsportsmanlike")]
        Unsportsmanlike,

        [EnumMember(Value = "disqualifying")]
        Disqualifying,

        [EnumMember(Value = "benchTechnical")]
        BenchTechnical,

        [EnumMember(Value = "coachTechnical")]
        CoachTechnical,

        [EnumMember(Value = "coachDisqualifying")]
        CoachDisqualifying,

        /// <summary>
        /// AdministrativeTechnical is written in the shortened form adminTechnical.
        /// </summary>
        [EnumMember(Value = "adminTechnical")]
        AdministrativeTechnical,

        [EnumMember(Value = "intentional")]
        Intentional,

        [EnumMember(Value = "throwIn")]
        ThrowIn,

        [EnumMember(Value = "flagrant")]
        Flagrant,

        [EnumMember(Value = "flagrantShooting")]
        FlagrantShooting,

        [EnumMember(Value = "technical1")]
        Technical1,

        [EnumMember(Value = "technical2")]
        Technical2,

        [EnumMember(Value = "disruptive")]
        Disruptive,

        [EnumMember(Value = "disruptiveShooting")]
        DisruptiveShooting,

        [EnumMember(Value = "benchDisqualifying")]
        BenchDisqualifying,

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

        [EnumMember(Value = "laneviolation")]
        LaneViolation,

        [EnumMember(Value = "ballhandling")]
        BallHandling,

        [EnumMember(Value = "dribbling")]
        Dribbling,

        [EnumMember(Value = "badpass")]
        BadPass,

        [EnumMember(Value = "lostball")]
        LostBall,

        [EnumMember(Value = "overandback")]
        OverAndBack,

        /// <summary>
        /// This backcourt value and the backcourtViolation value at the end are separate members
        /// with different text.
        /// </summary>
        [EnumMember(Value = "backcourt")]
        BackCourt,

        [EnumMember(Value = "doubledribble")]
        DoubleDribble,

        [EnumMember(Value = "outofbounds")]
        OutOfBounds,

        [EnumMember(Value = "travel")]
        Travel,

        [EnumMember(Value = "shotclock")]
        ShotClock,

        /// <summary>
        /// Digit-led texts need word-based names for the same identifier rule. 10sec is named
        /// Sec10BackCourt, which breaks the pattern of its neighbours.
        /// </summary>
        [EnumMember(Value = "3sec")]
        ThreeSecond,

        [EnumMember(Value = "5sec")]
        FiveSecond,

        [EnumMember(Value = "8sec")]
        EightSecond,

        [EnumMember(Value = "10sec")]
        Sec10BackCourt,

        [EnumMember(Value = "24sec")]
        TwentyFourSecond,

        [EnumMember(Value = "other")]
        Other,

        [EnumMember(Value = "in")]
        In,

        [EnumMember(Value = "out")]
        Out,

        /// <summary>
        /// MatchStatus spells several similar states in uppercase, for example INPROGRESS against
        /// inprogress here, so the two enums' texts differ.
        /// </summary>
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

        [EnumMember(Value = "complete")]
        Complete,

        [EnumMember(Value = "pending")]
        Pending,

        [EnumMember(Value = "started")]
        Started,

        [EnumMember(Value = "ended")]
        Ended,

        /// <summary>
        /// ActionQualifier.Confirmed uses the same text, confirmed; each enum resolves it on its
        /// own.
        /// </summary>
        [EnumMember(Value = "confirmed")]
        Confirmed,

        [EnumMember(Value = "adjustment")]
        Adjustment,

        [EnumMember(Value = "unreliable")]
        Unreliable,

        [EnumMember(Value = "reliable")]
        Reliable,

        [EnumMember(Value = "stop")]
        Stop,

        [EnumMember(Value = "gameorshotclock")]
        GameOrShotClock,

        /// <summary>
        /// The texts 2pt, 3pt, freethrow and foul also appear in ActionType. 2pt and 3pt again need
        /// word names because identifiers cannot begin with a digit.
        /// </summary>
        [EnumMember(Value = "2pt")]
        TwoPoints,

        [EnumMember(Value = "3pt")]
        ThreePoints,

        [EnumMember(Value = "freethrow")]
        FreeThrow,

        [EnumMember(Value = "foul")]
        Foul,

        [EnumMember(Value = "goalorinterference")]
        GoalOrInterference,

        [EnumMember(Value = "violence")]
        Violence,

        [EnumMember(Value = "possession")]
        Possession,

        /// <summary>
        /// This value is camelCase, unlike the lowercase backcourt value.
        /// </summary>
        [EnumMember(Value = "backcourtViolation")]
        BackcourtViolation
    }
}
