using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Rulesets.Models.Actions;

/// <summary>
/// Represents foul subtypes.
/// </summary>
[DataContract]
public enum FoulSubtype
{
    /// <summary>
    /// No foul subtype.
    /// </summary>
    [EnumMember]
    None = 0,

    /// <summary>
    /// Offensive foul.
    /// </summary>
    [EnumMember]
    Offensive = 1,

    /// <summary>
    /// Shooting foul.
    /// </summary>
    [EnumMember]
    Shooting = 2,

    /// <summary>
    /// Non-shooting foul.
    /// </summary>
    [EnumMember]
    NonShooting = 3,

    /// <summary>
    /// Technical foul.
    /// </summary>
    [EnumMember]
    Technical = 4,

    /// <summary>
    /// Unsportsmanlike foul.
    /// </summary>
    [EnumMember]
    Unsportsmanlike = 5,

    /// <summary>
    /// Shooting unsportsmanlike foul.
    /// </summary>
    [EnumMember]
    UnsportsmanlikeShooting = 6,

    /// <summary>
    /// Disqualifying foul.
    /// </summary>
    [EnumMember]
    Disqualifying = 7,

    /// <summary>
    /// Shooting disqualifying foul.
    /// </summary>
    [EnumMember]
    DisqualifyingShooting = 8,

    /// <summary>
    /// Bench technical foul.
    /// </summary>
    [EnumMember]
    BenchTechnical = 9,

    /// <summary>
    /// Coach technical foul.
    /// </summary>
    [EnumMember]
    CoachTechnical = 10,

    /// <summary>
    /// Coach disqualifying foul.
    /// </summary>
    [EnumMember]
    CoachDisqualifying = 11,

    /// <summary>
    /// Class A technical foul.
    /// </summary>
    [EnumMember]
    ClassATechnical = 12,

    /// <summary>
    /// Class A coach technical foul.
    /// </summary>
    [EnumMember]
    ClassACoachTechnical = 13,

    /// <summary>
    /// Class A bench technical foul.
    /// </summary>
    [EnumMember]
    ClassABenchTechnical = 14,

    /// <summary>
    /// Class B technical foul.
    /// </summary>
    [EnumMember]
    ClassBTechnical = 15,

    /// <summary>
    /// Class B coach technical foul.
    /// </summary>
    [EnumMember]
    ClassBCoachTechnical = 16,

    /// <summary>
    /// Class B bench technical foul.
    /// </summary>
    [EnumMember]
    ClassBBenchTechnical = 17,

    /// <summary>
    /// Administrative technical foul.
    /// </summary>
    [EnumMember]
    AdministrativeTechnical = 18,

    /// <summary>
    /// Double technical foul.
    /// </summary>
    [EnumMember]
    DoubleTechnical = 19,

    /// <summary>
    /// Double coach technical foul.
    /// </summary>
    [EnumMember]
    DoubleCoachTechnical = 20,

    /// <summary>
    /// Double bench technical foul.
    /// </summary>
    [EnumMember]
    DoubleBenchTechnical = 21,

    /// <summary>
    /// Flagrant 2 technical foul.
    /// </summary>
    [EnumMember]
    Flagrant2Technical = 22,

    /// <summary>
    /// Contact-dead ball technical foul.
    /// </summary>
    [EnumMember]
    ContactDeadBallTechnical = 23,

    /// <summary>
    /// Indirect coach technical foul.
    /// </summary>
    [EnumMember]
    IndirectCoachTechnical = 24,

    /// <summary>
    /// Direct coach technical foul.
    /// </summary>
    [EnumMember]
    DirectCoachTechnical = 25,

    /// <summary>
    /// Player technical foul.
    /// </summary>
    [EnumMember]
    PlayerTechnical = 26,

    /// <summary>
    /// Personal foul.
    /// </summary>
    [EnumMember]
    Personal = 27,

    /// <summary>
    /// Loose ball foul.
    /// </summary>
    [EnumMember]
    LooseBall = 28,

    /// <summary>
    /// Double foul.
    /// </summary>
    [EnumMember]
    Double = 29,

    /// <summary>
    /// Flagrant foul.
    /// </summary>
    [EnumMember]
    Flagrant = 30,

    /// <summary>
    /// Shooting flagrant foul.
    /// </summary>
    [EnumMember]
    FlagrantShooting = 31,

    /// <summary>
    /// Flagrant 1 foul.
    /// </summary>
    [EnumMember]
    Flagrant1 = 32,

    /// <summary>
    /// Flagrant 2 foul.
    /// </summary>
    [EnumMember]
    Flagrant2 = 33,

    /// <summary>
    /// Technical lifting foul.
    /// </summary>
    [EnumMember]
    TechnicalLifting = 34,

    /// <summary>
    /// Intentional foul.
    /// </summary>
    [EnumMember]
    Intentional = 35,

    /// <summary>
    /// Throw-in foul.
    /// </summary>
    [EnumMember]
    ThrowIn = 36,

    /// <summary>
    /// Delay huddles bench technical foul.
    /// </summary>
    [EnumMember]
    DelayHuddlesBenchTechnical = 37,

    /// <summary>
    /// Delay court not ready bench technical foul.
    /// </summary>
    [EnumMember]
    DelayCourtNotReadyBenchTechnical = 38,

    /// <summary>
    /// Delay boundary plane bench technical foul.
    /// </summary>
    [EnumMember]
    DelayBoundaryPlaneBenchTechnical = 39,

    /// <summary>
    /// Delay interfering with ball bench technical foul.
    /// </summary>
    [EnumMember]
    DelayInterferingWithBallBenchTechnical = 40,

    /// <summary>
    /// Faking being fouled bench technical foul.
    /// </summary>
    [EnumMember]
    FakingBeingFouledBenchTechnical = 41,

    /// <summary>
    /// Fighting foul.
    /// </summary>
    [EnumMember]
    Fighting = 42,

    /// <summary>
    /// Active fighting involvement foul.
    /// </summary>
    [EnumMember]
    FightingActiveInvolvement = 43,

    /// <summary>
    /// Fighting leave bench area foul.
    /// </summary>
    [EnumMember]
    FightingLeavingBenchArea = 44,

    /// <summary>
    /// Excessive timeout technical foul.
    /// </summary>
    [EnumMember]
    ExcessiveTimeoutTechnical = 45,

    /// <summary>
    /// Too many players participating technical foul.
    /// </summary>
    [EnumMember]
    TooManyPlayersParticipatingTechnical = 46,

    /// <summary>
    /// Technical category 1 foul.
    /// </summary>
    [EnumMember]
    TechnicalCategory1 = 47,

    /// <summary>
    /// Technical category 2 foul.
    /// </summary>
    [EnumMember]
    TechnicalCategory2 = 48,

    /// <summary>
    /// Disruptive foul.
    /// </summary>
    [EnumMember]
    Disruptive = 49,

    /// <summary>
    /// Shooting disruptive foul.
    /// </summary>
    [EnumMember]
    DisruptiveShooting = 50,

    /// <summary>
    /// Bench technical category 1 foul.
    /// </summary>
    [EnumMember]
    BenchTechnicalCategory1 = 51,

    /// <summary>
    /// Coach technical category 1 foul.
    /// </summary>
    [EnumMember]
    CoachTechnicalCategory1 = 52,

    /// <summary>
    /// Shooting flagrant 1 foul.
    /// </summary>
    [EnumMember]
    Flagrant1Shooting = 53,

    /// <summary>
    /// Shooting flagrant 2 foul.
    /// </summary>
    [EnumMember]
    Flagrant2Shooting = 54,

    /// <summary>
    /// Shooting technical foul.
    /// </summary>
    [EnumMember]
    TechnicalShooting = 55,

    /// <summary>
    /// Shooting technical category 1 foul.
    /// </summary>
    [EnumMember]
    Technical1Shooting = 56,

    /// <summary>
    /// Shooting technical category 2 foul.
    /// </summary>
    [EnumMember]
    Technical2Shooting = 57
}
