/*
 * Lists the qualifiers that can be attached to an action, grouped by comments into general,
 * goal-type, review, foul and delay qualifiers. EnumMember binds each one to the exact string used
 * in serialization. No member is reserved as unset, so the zero value is Confirmed. Adding a
 * member anywhere but the end shifts the integer value of every later member.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.DataWarehouse.LiveStream.DataContracts;

[DataContract]
public enum ActionQualifier
{
    // General
    [EnumMember(Value = "confirmed")] Confirmed,

    // GoalTypes
    [EnumMember(Value = "block")] Block,
    [EnumMember(Value = "blocked")] Blocked,
    [EnumMember(Value = "charge")] Charge,
    [EnumMember(Value = "double")] Double,
    [EnumMember(Value = "fastbreak")] FastBreak,
    /// <summary>
    /// An identifier cannot start with a digit, so the count moves to the end of the name:
    /// FreeThrow1 reads and writes "1freethrow".
    /// </summary>
    [EnumMember(Value = "1freethrow")] FreeThrow1,
    [EnumMember(Value = "2freethrow")] FreeThrow2,
    [EnumMember(Value = "3freethrow")] FreeThrow3,
    [EnumMember(Value = "oneandone")] OneAndOne,

    [EnumMember(Value = "fromturnover")] FromTurnover,
    [EnumMember(Value = "looseball")] LooseBall,
    [EnumMember(Value = "offtheball")] OffTheBall,
    [EnumMember(Value = "pointsinthepaint")] PointsInThePaint,
    /// <summary>
    /// For the same reason, SecondChance carries the string "2ndchance".
    /// </summary>
    [EnumMember(Value = "2ndchance")] SecondChance,
    [EnumMember(Value = "shooting")] Shooting,
    [EnumMember(Value = "team")] Team,

    // Review
    [EnumMember(Value = "bloodrule")] BloodRule,
    [EnumMember(Value = "callreview")] CallReview,
    [EnumMember(Value = "equipment")] Equipment,
    [EnumMember(Value = "venue")] Venue,
    [EnumMember(Value = "weather")] Weather,

    [EnumMember(Value = "spectator")] Spectator,
    [EnumMember(Value = "medical")] Medical,
    /// <summary>
    /// Names and strings do not always match: PlayUnderReview maps to "underreview" and
    /// PreviousGame maps to "prevgame". Lookups by text go by the string.
    /// </summary>
    [EnumMember(Value = "underreview")] PlayUnderReview,
    [EnumMember(Value = "prevgame")] PreviousGame,
    [EnumMember(Value = "teamlate")] TeamLate,
    [EnumMember(Value = "early")] Early,
    [EnumMember(Value = "kickedball")] KickedBall,

    // NewFoulTypes
    [EnumMember(Value = "foul")] Foul,
    [EnumMember(Value = "second_plus")] SecondPlus,
    [EnumMember(Value = "classa")] ClassA,
    [EnumMember(Value = "classb")] ClassB,
    [EnumMember(Value = "administrative")] Administrative,
    [EnumMember(Value = "flagrant2")] Flagrant2,
    [EnumMember(Value = "contactdeadball")] ContactDeadBall,
    [EnumMember(Value = "direct")] Direct,
    [EnumMember(Value = "flagrant1")] Flagrant1,
    [EnumMember(Value = "benchclassb")] BenchClassB,
    [EnumMember(Value = "coachclassb")] CoachClassB,
    [EnumMember(Value = "coachindirect")] CoachIndirect,

    /// <summary>
    /// The coach-challenge outcomes use the short strings "accepted" and "rejected".
    /// </summary>
    [EnumMember(Value = "accepted")] CoachChallengeAccepted,
    [EnumMember(Value = "rejected")] CoachChallengeRejected,

    // Delay Types
    [EnumMember(Value = "delayhuddles")] DelayHuddles,
    [EnumMember(Value = "delaycourtnotready")] DelayCourtNotReady,
    [EnumMember(Value = "delayboundaryplane")] DelayBoundaryPlane,
    [EnumMember(Value = "delayinterferingwithball")] DelayInterferingWithBall,
    [EnumMember(Value = "fakingbeingfouled")] FakingBeingFouled,
    /// <summary>
    /// Some strings from here on are camel case, as in "excessiveTimeout". The casing is part of
    /// the serialized value and must be kept exactly.
    /// </summary>
    [EnumMember(Value = "excessiveTimeout")] ExcessiveTimeout,
    [EnumMember(Value = "tooManyPlayersParticipating")] TooManyPlayersParticipating,
    [EnumMember(Value = "category1")] Category1,
    [EnumMember(Value = "category2")] Category2,
    [EnumMember(Value = "endEarly")] EndEarly,
}
