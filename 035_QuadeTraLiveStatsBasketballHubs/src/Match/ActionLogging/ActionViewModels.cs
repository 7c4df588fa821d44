/*
 * Declares the enumerations and two small interfaces used to describe logged basketball actions:
 * who is involved, shot and free-throw kinds, fouls, time-outs, jump balls, turnovers and head
 * coach challenges. The code spans several namespaces in one file, and the using directives import
 * some of those same namespaces. Every enum is marked for data-contract serialization. Under it, a
 * member with an EnumMember Value is written as that camelCase string, and a member with a bare
 * EnumMember is written under its own name. Some enums number their members from zero in
 * declaration order, while others pin explicit integers that are not contiguous.
 */
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels.HeadCoachChallenge;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels.TimeOut;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ContainerViewModels;
using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging
{
    /// <summary>
    /// Serialized as "player", "teamMember" and "official"; changing a Value string changes the
    /// serialized text, while renaming the C# member does not.
    /// </summary>
    [DataContract]
    public enum PersonRole
    {
        [EnumMember(Value = "player")]
        Player,
        [EnumMember(Value = "teamMember")]
        TeamMember,
        [EnumMember(Value = "official")]
        Official
    }

    /// <summary>
    /// Bare EnumMember entries serialize under the member name, so renaming a member here changes
    /// its serialized form; FreeThrow is 0 and therefore the default.
    /// </summary>
    [DataContract]
    public enum ShotType
    {
        [EnumMember]
        FreeThrow,
        [EnumMember]
        TwoPoints,
        [EnumMember]
        ThreePoints
    }

    /// <summary>
    /// Serialized as "before" or "after"; Before is 0 and so is the value of an unset field.
    /// </summary>
    [DataContract]
    public enum RelativeOrder
    {
        [EnumMember(Value = "before")]
        Before,
        [EnumMember(Value = "after")]
        After
    }
}

namespace QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels
{
    /// <summary>
    /// The flag has a setter, so any holder of the interface can change an action's confirmed
    /// state, not only read it.
    /// </summary>
    public interface IConfirmableAction
    {
        bool IsConfirmed { get; set; }
    }

    /// <summary>
    /// An implementer produces its own GameActionContainerViewModel; whether each call builds a new
    /// container or reuses one depends on the implementation.
    /// </summary>
    public interface IContainerMasterAction
    {
        GameActionContainerViewModel WrapInContainer();
    }
}

namespace QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels.HeadCoachChallenge
{
    /// <summary>
    /// Unsuccessful is 0, so an outcome that is never set reads as unsuccessful.
    /// </summary>
    [DataContract]
    public enum HeadCoachChallengeOutcome
    {
        [EnumMember]
        Unsuccessful,

        [EnumMember]
        Successful
    } 

    /// <summary>
    /// Ten subtypes serialized as camelCase strings; their values run 0 to 9 in declaration order,
    /// so inserting a member shifts the integers of every later one.
    /// </summary>
    [DataContract]
    public enum HeadCoachChallengeSubType
    {
        [EnumMember(Value = "gameOrShotClock")]
        GameOrShotClock,
        [EnumMember(Value = "twoPoints")]
        TwoPoints,
        [EnumMember(Value = "threePoints")]
        ThreePoints,
        [EnumMember(Value = "freeThrowShooter")]
        FreeThrowShooter,
        [EnumMember(Value = "outOfBounds")]
        OutOfBounds,
        [EnumMember(Value = "foul")]
        Foul,
        [EnumMember(Value = "goalTendingOrBasketInterference")]
        GoalTendingOrBasketInterference,
        [EnumMember(Value = "involvementInActOfViolence")]
        InvolvementInActOfViolence,
        [EnumMember(Value = "possession")]
        Possession,
        [EnumMember(Value = "backcourtViolation")]
        BackcourtViolation
    }
}

namespace QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels.FreeThrow
{
    /// <summary>
    /// No member is named None, so the default of 0 is SecondChance.
    /// </summary>
    [DataContract]
    public enum FreeThrowQualifier
    {
        [EnumMember]
        SecondChance,

        [EnumMember]
        FastBreak,

        [EnumMember]
        FromTurnover
    }


    /// <summary>
    /// Each name gives the throw's position and the series length, but the integer does not: values
    /// run 0 to 5 in declaration order, so Throw2Of2 is 3 and Throw3Of3 is 5.
    /// </summary>
    [DataContract]
    public enum FreeThrowSubtype
    {
        [EnumMember]
        Throw1Of1,
        [EnumMember]
        Throw1Of2,
        [EnumMember]
        Throw1Of3,
        [EnumMember]
        Throw2Of2,
        [EnumMember]
        Throw2Of3,
        [EnumMember]
        Throw3Of3
    }
}

namespace QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels.TimeOut
{
    /// <summary>
    /// Values are pinned at 45 to 48 and no member is 0, so an uninitialized TimeOutSubtype holds
    /// 0, which matches no named member; Enum.IsDefined tells the two apart.
    /// </summary>
    [DataContract]
    public enum TimeOutSubtype
    {
        [EnumMember]
        Full = 45,

        [EnumMember]
        Short = 46,

        [EnumMember]
        Officials = 47,

        [EnumMember]
        Commercial = 48
    } 
}

namespace QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels.JumpBall
{
    /// <summary>
    /// None is pinned at 0 and the others at 35 to 37, so no value from 1 to 34 is named, and
    /// default(JumpBallSubtype) is None.
    /// </summary>
    [DataContract]
    public enum JumpBallSubtype
    {
        [EnumMember]
        None = 0,
        [EnumMember]
        StartPeriod = 35,
        [EnumMember]
        Won = 36,
        [EnumMember]
        Lost = 37,
    }

    [DataContract]
    public enum JumpBallSituationReason
    {
        /// <summary>
        /// None and LodgedBall carry no EnumMember attribute, so they sit outside the data contract
        /// formed by the marked members; None is 0 and is the default.
        /// </summary>
        None,
        [EnumMember]
        HeldBall,
        [EnumMember]
        OutOfBoundsLooseBall,
        [EnumMember]
        ContestedRebound,
        [EnumMember]
        BlockTieUp,
        [EnumMember]
        OutOfBoundsRebound,
        /// <summary>
        /// LodgedBall takes 6, the next number after the five marked members.
        /// </summary>
        LodgedBall
    }
}

namespace QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels.Foul
{
    /// <summary>
    /// Values run 0 to 4, so for None through Three the integer equals the number of throws, but
    /// OneAndOne is 4 and is not a count; casting to int gives a throw count only up to Three.
    /// </summary>
    [DataContract]
    public enum AwardedFreeThrows
    {
        [EnumMember]
        None, 
        [EnumMember]
        One, 
        [EnumMember]
        Two, 
        [EnumMember]
        Three, 
        [EnumMember]
        OneAndOne
    }

    /// <summary>
    /// Ten qualifiers numbered 0 to 9 in declaration order; Block is the default.
    /// </summary>
    [DataContract]
    public enum FoulQualifier
    {
        [EnumMember]
        Block,
        [EnumMember]
        Charge,
        [EnumMember]
        OffTheBall,
        [EnumMember]
        Shooting,
        [EnumMember]
        ClearPath,
        [EnumMember]
        LooseBall,
        [EnumMember]
        Blocking,
        [EnumMember]
        Defensive,
        [EnumMember]
        DelayOfGame,
        [EnumMember]
        Double
    }

    /// <summary>
    /// Every member pins an explicit integer, and the numbers are neither contiguous nor declared
    /// in ascending order. Sorting by value therefore differs from declaration order, and the
    /// values can't serve as array indices.
    /// </summary>
    [DataContract]
    public enum FoulSubtype
    {
        [EnumMember]
        None = 0,
        [EnumMember]
        Offensive = 17,
        [EnumMember]
        Shooting = 22,
        [EnumMember]
        NonShooting = 23,
        [EnumMember]
        Technical = 24,
        [EnumMember]
        Unsportsmanlike = 26,
        [EnumMember]
        UnsportsmanlikeShooting = 27,
        [EnumMember]
        Disqualifying = 28,
        [EnumMember]
        DisqualifyingShooting = 29,
        [EnumMember]
        BenchTechnical = 30,
        [EnumMember]
        CoachTechnical = 31,
        [EnumMember]
        CoachDisqualifying = 34,
        [EnumMember]
        ClassATechnical = 61,
        [EnumMember]
        ClassACoachTechnical = 62,
        [EnumMember]
        ClassABenchTechnical = 63,
        [EnumMember]
        ClassBTechnical = 64,
        [EnumMember]
        ClassBCoachTechnical = 65,
        [EnumMember]
        ClassBBenchTechnical = 66,
        [EnumMember]
        AdministrativeTechnical = 67,
        [EnumMember]
        DoubleTechnical = 68,
        [EnumMember]
        DoubleCoachTechnical = 69,
        [EnumMember]
        DoubleBenchTechnical = 70,
        [EnumMember]
        Flagrant2Technical = 71,
        [EnumMember]
        ContactDeadBallTechnical = 72,
        [EnumMember]
        IndirectCoachTechnical = 73,
        [EnumMember]
        DirectCoachTechnical = 74,
        [EnumMember]
        PlayerTechnical = 75,
        /// <summary>
        /// Personal is 56 though it follows 75, and the entries from here down fill values both
        /// below and above earlier ones. C# accepts two names with one number, so check a new value
        /// against the whole list before adding it.
        /// </summary>
        [EnumMember]
        Personal = 56,
        [EnumMember]
        LooseBall = 57,
        [EnumMember]
        Double = 58,
        [EnumMember]
        Flagrant1 = 59,
        [EnumMember]
        Flagrant2 = 60,
        [EnumMember]
        TechnicalLifting = 25,
        [EnumMember]
        Intentional = 77,
        [EnumMember]
        ThrowIn = 78,
        [EnumMember]
        DelayHuddlesBenchTechnical = 84,
        [EnumMember]
        DelayCourtNotReadyBenchTechnical = 85,
        [EnumMember]
        DelayBoundaryPlaneBenchTechnical = 86,
        [EnumMember]
        DelayInterferingWithBallBenchTechnical = 87,
        [EnumMember]
        FakingBeingFouledBenchTechnical = 88,
        [EnumMember]
        Fighting = 89,
        [EnumMember]
        FightingActiveInvolvement = 90,
        [EnumMember]
        FightingLeavingBenchArea = 91,
        [EnumMember]
        ExcessiveTimeoutTechnical = 92,
        [EnumMember]
        TooManyPlayersParticipatingTechnical = 93,
        [EnumMember]
        Flagrant = 94,
        [EnumMember]
        FlagrantShooting = 95,
        [EnumMember]
        TechnicalCategory1 = 96,
        [EnumMember]
        TechnicalCategory2 = 97,
        [EnumMember]
        Disruptive = 98,
        [EnumMember]
        DisruptiveShooting = 99,
        [EnumMember]
        BenchTechnicalCategory1 = 32,
        [EnumMember]
        CoachTechnicalCategory1 = 33
    }
}

namespace QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels.Shots    
{
    /// <summary>
    /// Values are explicit and equal to declaration position, from 0 for None to 17 for TipInLayup;
    /// because they are pinned, inserting a member mid-list does not renumber the rest.
    /// </summary>
    [DataContract]
    public enum FieldGoalSubtype
    {
        [EnumMember]
        None = 0,
        [EnumMember]
        Dunk = 1,
        [EnumMember]
        Layup = 2,
        [EnumMember]
        JumpShot = 3,
        [EnumMember]
        AlleyOop = 4,
        [EnumMember]
        FloatingJumpShot = 5,
        [EnumMember]
        FadeAwayJumpShot = 6,
        [EnumMember]
        TurnaroundJumpShot = 7,
        [EnumMember]
        StepBackJumpShot = 8,
        [EnumMember]
        PullUpJumpShot = 9,
        [EnumMember]
        HookShot = 10,
        [EnumMember]
        DrivingLayup = 11,
        [EnumMember]
        WrongBasket = 12,
        [EnumMember]
        ReverseLayup = 13,
        [EnumMember]
        EuroStep = 14,
        [EnumMember]
        AlleyOopDunk = 15,
        [EnumMember]
        TipInDunk = 16, 
        [EnumMember]
        TipInLayup = 17
    }

    /// <summary>
    /// Bare EnumMember entries numbered 0 to 4; there is no None member, so SecondChance is the
    /// default.
    /// </summary>
    [DataContract]
    public enum ThreePointsQualifier
    {
        [EnumMember]
        SecondChance,
        [EnumMember]
        FastBreak,
        [EnumMember]
        DefensiveGoalTending,
        [EnumMember]
        FromTurnover,
        [EnumMember]
        Blocked
    }
}

namespace QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels.Turnover
{
    /// <summary>
    /// Explicit values from 0 to 55 with gaps (none from 1 to 6, at 16 or from 22 to 48), declared
    /// partly out of order: LaneViolation is 52 but comes last, after Sec10BackCourt at 51.
    /// </summary>
    [DataContract]
    public enum TurnoverSubtype
    {
        [EnumMember]
        None = 0,
        [EnumMember]
        OffensiveGoalTending = 7,
        [EnumMember]
        BallHandling = 8,
        [EnumMember]
        BadPass = 9,
        [EnumMember]
        OverAndBack = 10,
        [EnumMember]
        BackCourt = 11,
        [EnumMember]
        DoubleDribble = 12,
        [EnumMember]
        OutofBounds = 13,
        [EnumMember]
        Travel = 14,
        [EnumMember]
        ShotClock = 15,
        [EnumMember]
        Offensive = 17,
        [EnumMember]
        Sec3 = 18,
        [EnumMember]
        Sec5 = 19,
        [EnumMember]
        Sec8 = 20,
        [EnumMember]
        Sec24 = 21,
        [EnumMember]
        Other = 49,
        [EnumMember]
        LostBall = 50,
        [EnumMember]
        PlayerOutOfBounds = 54,
        /// <summary>
        /// Dribbling is 53 while PlayerOutOfBounds above it is 54, so source order here is not
        /// numeric order.
        /// </summary>
        [EnumMember]
        Dribbling = 53,
        [EnumMember]
        JumpBall = 55,
        [EnumMember]
        Sec10BackCourt = 51,
        [EnumMember]
        LaneViolation = 52
    }
}
