/*
 * Holds the refinements of an action type: shot styles, free-throw positions, held-ball and
 * rebound outcomes, foul and violation kinds, substitution and clock changes, and game status
 * values. EnumMember binds each one to its serialized string. One enum serves every action type,
 * so which members make sense depends on the ActionType they are paired with. None is first and is
 * therefore the default zero value.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.DataWarehouse.LiveStream.DataContracts;

[DataContract]
public enum ActionSubtype
{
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
    FadeAway,
    [EnumMember(Value = "tipin")]
    TipIn,
    [EnumMember(Value = "tipindunk")]
    TipInDunk,
    [EnumMember(Value = "tipinlayup")]
    TipInLayup,
    [EnumMember(Value = "jumpshot")]
    JumpShot,
    [EnumMember(Value = "floatingjumpshot")]
    FloatingJumpShot,
    [EnumMember(Value = "stepbackjumpshot")]
    StepBackJumpShot,
    [EnumMember(Value = "pullupjumpshot")]
    PullUpJumpShot,
    [EnumMember(Value = "turnaroundjumpshot")]
    TurnaroundJumpShot,
    [EnumMember(Value = "hookshot")]
    HookShot,
    [EnumMember(Value = "drivinglayup")]
    DrivingLayup,
    [EnumMember(Value = "alleyoop")]
    AlleyOop,
    [EnumMember(Value = "wrongbasket")]
    WrongBasket,
    [EnumMember(Value = "reverselayup")]
    ReverseLayup,
    [EnumMember(Value = "eurostep")]
    EuroStep,
    [EnumMember(Value = "alleyoopdunk")]
    AlleyOopDunk,
    /// <summary>
    /// Free-throw positions are written as attempt and total, so FirstOf2 serializes as "1of2" and
    /// ThirdOf3 as "3of3". The numeric form cannot be an identifier, so the names spell it out.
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

    // Possessions
    [EnumMember(Value = "unclearposs")]
    UnclearPoss,

    // Held Ball
    [EnumMember(Value = "lodgedball")]
    LodgedBall,
    [EnumMember(Value = "heldball")]
    HeldBall,
    [EnumMember(Value = "blocktieup")]
    BlockTieUp,
    [EnumMember(Value = "doubleviolation")]
    DoubleViolation,
    [EnumMember(Value = "outofboundsrebound")]
    OutOfBoundsRebound,
    /// <summary>
    /// Won, Lost, Defensive and Offensive have generic strings with no action prefix. What they
    /// refer to comes only from the ActionType they are paired with.
    /// </summary>
    [EnumMember(Value = "won")]
    Won,
    [EnumMember(Value = "lost")]
    Lost,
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
    /// Several foul strings are camel case, such as "technicalLifting" and "benchTechnical", while
    /// most other strings are all lowercase. The exact casing is the serialized value.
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
    /// AdministrativeTechnical is written as the shorter "adminTechnical".
    /// </summary>
    [EnumMember(Value = "adminTechnical")]
    AdministrativeTechnical,

    // NewFoulTypes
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

    // Extra Time Situation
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

    [EnumMember(Value ="laneviolation")]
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
    /// BackCourt here ("backcourt") is a different member from BackcourtViolation
    /// ("backcourtViolation") at the end. It is also distinct from ActionArea.BackCourt, which uses
    /// the same string in another enum.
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
    /// Timing violations put the digits first in the string, so the identifiers become Sec3, Sec5,
    /// Sec8 and Sec24.
    /// </summary>
    [EnumMember(Value = "3sec")]
    Sec3,
    [EnumMember(Value = "5sec")]
    Sec5,
    [EnumMember(Value = "8sec")]
    Sec8,
    /// <summary>
    /// Sec10BackCourt breaks that pattern: its name adds BackCourt, but its string is only "10sec".
    /// </summary>
    [EnumMember(Value = "10sec")]
    Sec10BackCourt,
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
    /// Complete paired with ActionType.Status is the combination MessageSequenceLog.RegisterMessage
    /// checks before it sets MatchCompleteMessageId.
    /// </summary>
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
    Reliable,
    [EnumMember(Value = "manual")]
    Manual,
    [EnumMember(Value = "automatic")]
    Automatic,
    [EnumMember(Value = "gameorshotclock")]
    GameOrShotClock,
    /// <summary>
    /// TwoPoints, ThreePoints, FreeThrow and Foul reuse the strings of the matching ActionType
    /// members. They live in separate enums, so the strings do not collide.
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
    /// New members belong at the end, because inserting one earlier shifts the integer value of
    /// every member after it.
    /// </summary>
    [EnumMember(Value = "backcourtViolation")]
    BackcourtViolation,
}
