/*
 * Foul subtypes with fixed numeric codes; DataContract serialization writes them by member name,
 * since no EnumMember attribute gives a Value.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Basketball.DataContracts;

namespace QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Foul;

[DataContract]
public enum FoulSubtype
{
    /// <summary>
    /// The codes are explicit and are not declared in numeric order, so the number, not the
    /// position, is the value. Keep each number when adding or reordering members.
    /// </summary>
    [EnumMember] None = 0,
    /// <summary>
    /// Offensive uses 17, the same code as TurnoverSubtype.Offensive. Apart from None and
    /// Offensive, no code here is reused by TurnoverSubtype, TimeOutSubtype or
    /// InitialJumpBallSubtype.
    /// </summary>
    [EnumMember] Offensive = 17,
    [EnumMember] Shooting = 22,
    [EnumMember] NonShooting = 23,
    [EnumMember] Technical = 24,
    [EnumMember] Unsportsmanlike = 26,
    [EnumMember] UnsportsmanlikeShooting = 27,
    [EnumMember] Disqualifying = 28,
    [EnumMember] DisqualifyingShooting = 29,
    [EnumMember] BenchTechnical = 30,
    [EnumMember] CoachTechnical = 31,
    [EnumMember] CoachDisqualifying = 34,
    [EnumMember] ClassATechnical = 61,
    [EnumMember] ClassACoachTechnical = 62,
    [EnumMember] ClassABenchTechnical = 63,
    [EnumMember] ClassBTechnical = 64,
    [EnumMember] ClassBCoachTechnical = 65,
    [EnumMember] ClassBBenchTechnical = 66,
    [EnumMember] AdministrativeTechnical = 67,
    [EnumMember] DoubleTechnical = 68,
    [EnumMember] DoubleCoachTechnical = 69,
    [EnumMember] DoubleBenchTechnical = 70,
    [EnumMember] Flagrant2Technical = 71,
    [EnumMember] ContactDeadBallTechnical = 72,
    [EnumMember] IndirectCoachTechnical = 73,
    [EnumMember] DirectCoachTechnical  =74,
    [EnumMember] PlayerTechnical = 75,
    /// <summary>
    /// Personal through Flagrant2 take codes 56 to 60 but are declared after PlayerTechnical at 75.
    /// </summary>
    [EnumMember] Personal = 56,
    [EnumMember] LooseBall = 57,
    [EnumMember] Double = 58,
    [EnumMember] Flagrant1 = 59,
    [EnumMember] Flagrant2 = 60,
    /// <summary>
    /// TechnicalLifting fills code 25, between Technical at 24 and Unsportsmanlike at 26.
    /// </summary>
    [EnumMember] TechnicalLifting = 25,
    [EnumMember] Intentional = 77,
    [EnumMember] ThrowIn = 78,
    [EnumMember] DelayHuddlesBenchTechnical = 84,
    [EnumMember] DelayCourtNotReadyBenchTechnical = 85,
    [EnumMember] DelayBoundaryPlaneBenchTechnical = 86,
    [EnumMember] DelayInterferingWithBallBenchTechnical = 87,
    [EnumMember] FakingBeingFouledBenchTechnical = 88,
    [EnumMember] Fighting = 89,
    [EnumMember] FightingActiveInvolvement = 90,
    [EnumMember] FightingLeavingBenchArea = 91,
    [EnumMember] ExcessiveTimeoutTechnical = 92,
    [EnumMember] TooManyPlayersParticipatingTechnical = 93,
    [EnumMember] Flagrant = 94,
    [EnumMember] FlagrantShooting = 95,
    [EnumMember] Technical1 = 96,
    [EnumMember] Technical2 = 97,
    [EnumMember] Disruptive = 98,
    [EnumMember] DisruptiveShooting = 99,
    /// <summary>
    /// The two Category1 entries take codes 32 and 33, between BenchTechnical at 30 and
    /// CoachDisqualifying at 34, although they are declared last.
    /// </summary>
    [EnumMember] BenchTechnicalCategory1 = 32,
    [EnumMember] CoachTechnicalCategory1 = 33,
}
