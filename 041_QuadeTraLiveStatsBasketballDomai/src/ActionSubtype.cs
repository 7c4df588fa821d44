/*
 * Holds one flat list of action qualifiers, covering shot kinds, turnovers and violations, foul
 * and technical categories and more, so one field can hold any of them. The foul and fighting
 * commands here carry it as FoulType or FightingType, and AssignFoulTypeCommand sets a foul's type
 * from it.
 */
namespace QuadeTra.LiveStats.Basketball.Domain.Commands;

public enum ActionSubtype
{
    /// <summary>
    /// None is 0, so a default or unset ActionSubtype reads as None.
    /// </summary>
    None = 0,
    /// <summary>
    /// Every member has an explicit number, and the numbers run without gaps from 0 to 99. Adding a
    /// member at the end keeps the existing numbers, but changing a number remaps any integer
    /// already produced to a different member.
    /// </summary>
    Dunk = 1,
    Layup = 2,
    Fadeaway = 3,
    Tipin = 4,
    Jumpshot = 5,
    Alleyoop = 6,
    TipInDunk = 7,
    TipInLayup = 8,
    OffensiveGoalTending = 9,
    BallHandling = 10,
    BadPass = 11,
    OverAndBack = 12,
    BackCourt = 13,
    DoubleDribble = 14,
    OutofBounds = 15,
    Travel = 16,
    ShotClock = 17,
    Defensive = 18,
    Offensive = 19,
    Sec3 = 20,
    Sec5 = 21,
    Sec8 = 22,
    Sec24 = 23,
    Shooting = 24,
    NonShooting = 25,
    Technical = 26,
    Unsportsmanlike = 27,
    UnsportsmanlikeShooting = 28,
    Disqualifying = 29,
    DisqualifyingShooting = 30,
    BenchTechnical = 31,
    CoachTechnical = 32,
    CoachDisqualifying = 33,
    ThrowIn = 34,
    ReverseLayup = 35,
    EuroStep = 36,
    AlleyOopDunk = 37,
    StartPeriod = 38,
    Won = 39,
    Lost = 40,
    HeldBall = 41,
    LodgedBall = 42,
    ContestedRebound = 43,
    OutOfBoundsRebound = 44,
    OutOfBoundsLooseBall = 45,
    BlockTieUp = 46,
    In = 47,
    Out = 48,
    Full = 49,
    Short = 50,
    Officials = 51,
    Commercial = 52,
    Other = 53,
    LostBall = 54,
    PlayerOutOfBounds = 55,
    JumpBall = 56,
    Sec10BackCourt = 57,
    LaneViolation = 58,
    Dribbling = 59,
    Personal = 60,
    LooseBall = 61,
    DoublePersonal = 62,
    Flagrant1 = 63,
    Flagrant2 = 64,
    ClassATechnical = 65,
    ClassACoachTechnical = 66,
    ClassABenchTechnical = 67,
    ClassBTechnical = 68,
    ClassBCoachTechnical = 69,
    ClassBBenchTechnical = 70,
    AdministrativeTechnical = 71,
    DoubleTechnical = 72,
    DoubleCoachTechnical = 73,
    DoubleBenchTechnical = 74,
    Flagrant2Technical = 75,
    ContactDeadBallTechnical = 76,
    IndirectCoachTechnical = 77,
    DirectCoachTechnical = 78,
    PlayerTechnical = 79,
    TechnicalLifting = 80,
    Intentional = 81,
    DelayHuddlesBenchTechnical = 82,
    DelayCourtNotReadyBenchTechnical = 83,
    DelayBoundaryPlaneBenchTechnical = 84,
    DelayInterferingWithBallBenchTechnical = 85,
    FakingBeingFouledBenchTechnical = 86,
    Fighting = 87,
    FightingLeavingBenchArea = 88,
    FightingActiveInvolvement = 89,
    ExcessiveTimeoutTechnical = 90,
    TooManyPlayersParticipatingTechnical = 91,
    Flagrant = 92,
    FlagrantShooting = 93,
    TechnicalCategory1 = 94,
    TechnicalCategory2 = 95,
    Disruptive = 96,
    DisruptiveShooting = 97,
    BenchTechnicalCategory1 = 98,
    /// <summary>
    /// The highest code is 99, so the next free number is 100.
    /// </summary>
    CoachTechnicalCategory1 = 99,
}
