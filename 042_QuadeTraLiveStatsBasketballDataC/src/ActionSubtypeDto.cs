/*
 * Lists every subtype a game action can carry in one flat enum, mixing shot, turnover, violation,
 * foul, jump-ball, substitution and timeout values. The data contract serializer reads and writes
 * each member by its EnumMember string, so the strings, not the member names, form the contract.
 * The underlying numbers follow declaration order, from None = 0 up to JumpBallSituationKickBall =
 * 132. Nothing in the enum ties a subtype to the action type it belongs with, so pairing the two
 * is left to the code that sets the value.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.DataContracts;

/// <summary>
/// With DataContract on the enum, only members marked EnumMember take part in serialization, so any
/// new member needs the attribute and its own string. Strings are matched exactly, so an incoming
/// string with no member fails to read.
/// </summary>
[DataContract]
public enum ActionSubtypeDto
{
    /// <summary>
    /// None is the value 0, so it is the default of any unset field of this type, and that field
    /// serializes as "none".
    /// </summary>
    [EnumMember(Value = "none")] None,
    [EnumMember(Value = "dunk")] Dunk,
    [EnumMember(Value = "layup")] Layup,
    [EnumMember(Value = "fadeaway")] Fadeaway,
    /// <summary>
    /// The strings tipin, jumpshot and alleyoop here are all lower case, while ShotTypeDto spells
    /// them tipIn, jumpShot and alleyOop. The numbers 0 to 6 line up across both enums but these
    /// three strings do not, so a case-sensitive match by string between the enums fails for them.
    /// </summary>
    [EnumMember(Value = "tipin")] Tipin,
    [EnumMember(Value = "jumpshot")] Jumpshot,
    [EnumMember(Value = "alleyoop")] Alleyoop,
    [EnumMember(Value = "offensiveGoalTending")] OffensiveGoalTending,
    [EnumMember(Value = "ballHandling")] BallHandling,
    [EnumMember(Value = "badPass")] BadPass,
    [EnumMember(Value = "overAndBack")] OverAndBack,
    [EnumMember(Value = "backCourt")] BackCourt,
    [EnumMember(Value = "doubleDribble")] DoubleDribble,
    /// <summary>
    /// This string keeps a lower-case "of", unlike outOfBoundsRebound and outOfBoundsLooseBall
    /// below. Changing it changes the wire string, so payloads that use this spelling would no
    /// longer read.
    /// </summary>
    [EnumMember(Value = "outofBounds")] OutofBounds,
    [EnumMember(Value = "travel")] Travel,
    [EnumMember(Value = "shotClock")] ShotClock,
    [EnumMember(Value = "defensive")] Defensive,
    [EnumMember(Value = "offensive")] Offensive,
    /// <summary>
    /// A C# identifier cannot start with a digit, so the seconds count follows a Sec prefix in both
    /// the name and the string. That gives 3, 5, 8 and 24 here, and 10 in Sec10BackCourt further
    /// down.
    /// </summary>
    [EnumMember(Value = "sec3")] Sec3,
    [EnumMember(Value = "sec5")] Sec5,
    [EnumMember(Value = "sec8")] Sec8,
    [EnumMember(Value = "sec24")] Sec24,
    [EnumMember(Value = "shooting")] Shooting,
    [EnumMember(Value = "nonShooting")] NonShooting,
    [EnumMember(Value = "technical")] Technical,
    [EnumMember(Value = "technicalLifting")] TechnicalLifting,
    [EnumMember(Value = "unsportsmanlike")] Unsportsmanlike,
    [EnumMember(Value = "unsportsmanlikeShooting")] UnsportsmanlikeShooting,
    [EnumMember(Value = "disqualifying")] Disqualifying,
    [EnumMember(Value = "disqualifyingShooting")] DisqualifyingShooting,
    [EnumMember(Value = "benchTechnical")] BenchTechnical,
    [EnumMember(Value = "coachTechnical")] CoachTechnical,
    [EnumMember(Value = "benchTechnicalCategory1")] BenchTechnicalCategory1,
    [EnumMember(Value = "coachTechnicalCategory1")] CoachTechnicalCategory1,
    [EnumMember(Value = "coachDisqualifying")] CoachDisqualifying,
    [EnumMember(Value = "startPeriod")] StartPeriod,
    [EnumMember(Value = "won")] Won,
    [EnumMember(Value = "lost")] Lost,
    [EnumMember(Value = "heldBall")] HeldBall,
    [EnumMember(Value = "lodgedBall")] LodgedBall,
    [EnumMember(Value = "contestedRebound")] ContestedRebound,
    [EnumMember(Value = "outOfBoundsRebound")] OutOfBoundsRebound,
    [EnumMember(Value = "outOfBoundsLooseBall")] OutOfBoundsLooseBall,
    /// <summary>
    /// The strings "in" and "out" are the same as those of SubstitutionTypeDto, but the numbers
    /// differ: In is 43 here and 0 there.
    /// </summary>
    [EnumMember(Value = "in")] In,
    [EnumMember(Value = "out")] Out,
    [EnumMember(Value = "full")] Full,
    [EnumMember(Value = "short")] Short,
    [EnumMember(Value = "officials")] Officials,
    [EnumMember(Value = "commercial")] Commercial,
    [EnumMember(Value = "other")] Other,
    [EnumMember(Value = "lostBall")] LostBall,
    [EnumMember(Value = "sec10BackCourt")] Sec10BackCourt,
    [EnumMember(Value = "laneViolation")] LaneViolation,
    [EnumMember(Value = "dribbling")] Dribbling,
    [EnumMember(Value = "playerOutOfBounds")] PlayerOutOfBounds,
    [EnumMember(Value = "jumpBall")] JumpBall,
    [EnumMember(Value = "personal")] Personal,
    [EnumMember(Value = "looseBall")] LooseBall,
    [EnumMember(Value = "doublePersonal")] DoublePersonal,
    /// <summary>
    /// Flagrant1, Flagrant2, Flagrant2Technical, Flagrant and FlagrantShooting are separate members
    /// with separate strings, so each one is matched on its own.
    /// </summary>
    [EnumMember(Value = "flagrant1")] Flagrant1,
    [EnumMember(Value = "flagrant2")] Flagrant2,
    [EnumMember(Value = "classATechnical")] ClassATechnical,
    [EnumMember(Value = "classACoachTechnical")] ClassACoachTechnical,
    [EnumMember(Value = "classABenchTechnical")] ClassABenchTechnical,
    [EnumMember(Value = "classBTechnical")] ClassBTechnical,
    [EnumMember(Value = "classBCoachTechnical")] ClassBCoachTechnical,
    [EnumMember(Value = "classBBenchTechnical")] ClassBBenchTechnical,
    [EnumMember(Value = "administrativeTechnical")] AdministrativeTechnical,
    [EnumMember(Value = "doubleTechnical")] DoubleTechnical,
    [EnumMember(Value = "doubleCoachTechnical")] DoubleCoachTechnical,
    [EnumMember(Value = "doubleBenchTechnical")] DoubleBenchTechnical,
    [EnumMember(Value = "flagrant2Technical")] Flagrant2Technical,
    [EnumMember(Value = "contactDeadBallTechnical")] ContactDeadBallTechnical,
    [EnumMember(Value = "indirectCoachTechnical")] IndirectCoachTechnical,
    [EnumMember(Value = "directCoachTechnical")] DirectCoachTechnical,
    [EnumMember(Value = "playerTechnical")] PlayerTechnical,
    [EnumMember(Value = "blockTieUp")] BlockTieUp,
    [EnumMember(Value = "intentional")] Intentional,
    [EnumMember(Value = "throwIn")] ThrowIn,
    /// <summary>
    /// ReverseLayup through TipInLayup repeat strings from ShotTypeDto, but at other positions:
    /// ReverseLayup is 79 here and 15 there. A numeric cast of ShotTypeDto.ReverseLayup therefore
    /// lands on ShotClock in this enum.
    /// </summary>
    [EnumMember(Value = "reverseLayup")] ReverseLayup,
    [EnumMember(Value = "euroStep")] EuroStep,
    [EnumMember(Value = "alleyOopDunk")] AlleyOopDunk,
    [EnumMember(Value = "tipInDunk")] TipInDunk,
    [EnumMember(Value = "tipInLayup")] TipInLayup,
    [EnumMember(Value = "delayHuddlesBenchTechnical")] DelayHuddlesBenchTechnical,
    [EnumMember(Value = "delayCourtNotReadyBenchTechnical")] DelayCourtNotReadyBenchTechnical,
    [EnumMember(Value = "delayBoundaryPlaneBenchTechnical")] DelayBoundaryPlaneBenchTechnical,
    [EnumMember(Value = "delayInterferingWithBallBenchTechnical")] DelayInterferingWithBallBenchTechnical,
    [EnumMember(Value = "fakingBeingFouledBenchTechnical")] FakingBeingFouledBenchTechnical,
    [EnumMember(Value = "fighting")] Fighting,
    [EnumMember(Value = "fightingActiveInvolvement")] FightingActiveInvolvement,
    [EnumMember(Value = "fightingLeavingBenchArea")] FightingLeavingBenchArea,
    [EnumMember(Value = "excessiveTimeoutTechnical")] ExcessiveTimeoutTechnical,
    [EnumMember(Value = "tooManyPlayersParticipatingTechnical")] TooManyPlayersParticipatingTechnical,
    [EnumMember(Value = "flagrant")] Flagrant,
    [EnumMember(Value = "flagrantShooting")] FlagrantShooting,
    [EnumMember(Value = "technicalCategory1")] TechnicalCategory1,
    [EnumMember(Value = "technicalCategory2")] TechnicalCategory2,
    [EnumMember(Value = "disruptive")] Disruptive,
    [EnumMember(Value = "disruptiveShooting")] DisruptiveShooting,
    /// <summary>
    /// Turnover, foul, jump-ball and timeout subtypes the domain names that have no member above.
    /// </summary>
    [EnumMember(Value = "transparentFoul")] TransparentFoul,
    /// <summary>
    /// These member names carry an underscore that their strings leave out, so names and wire
    /// strings need not match letter for letter.
    /// </summary>
    [EnumMember(Value = "situationJumpBallSteal")] SituationJumpBall_Steal,
    [EnumMember(Value = "situationJumpBallRejected")] SituationJumpBall_Rejected,
    [EnumMember(Value = "technicalFreeThrow")] TechnicalFreeThrow,
    [EnumMember(Value = "ballOutOfBounds")] BallOutOfBounds,
    [EnumMember(Value = "backCourtOther")] BackCourtOther,
    [EnumMember(Value = "carryingBallUp")] CarryingBallUp,
    [EnumMember(Value = "playerHung")] PlayerHung,
    [EnumMember(Value = "threePointViolation")] ThreePointViolation,
    /// <summary>
    /// This string is all lower case, while foulReboundingIllegalScreen below capitalises Screen;
    /// the serializer needs this exact spelling.
    /// </summary>
    [EnumMember(Value = "illegalscreen")] Illegalscreen,
    [EnumMember(Value = "clearPathBackcourt")] ClearPathBackcourt,
    [EnumMember(Value = "clearPathFrontcourt")] ClearPathFrontcourt,
    [EnumMember(Value = "jumpBallViolation")] JumpBallViolation,
    [EnumMember(Value = "clockError")] ClockError,
    [EnumMember(Value = "delay")] Delay,
    [EnumMember(Value = "defensiveTimeout")] DefensiveTimeout,
    [EnumMember(Value = "backCourtViolationDefensive")] BackCourtViolationDefensive,
    [EnumMember(Value = "backCourtViolationOffensive")] BackCourtViolationOffensive,
    [EnumMember(Value = "foulBoxingOut")] FoulBoxingOut,
    [EnumMember(Value = "foulDoubleShooting")] FoulDoubleShooting,
    [EnumMember(Value = "foulClearPath")] FoulClearPath,
    [EnumMember(Value = "foulReboundingIllegalScreen")] FoulReboundingIllegalScreen,
    [EnumMember(Value = "foulTeamControl")] FoulTeamControl,
    [EnumMember(Value = "foulReboundingGuarding")] FoulReboundingGuarding,
    [EnumMember(Value = "foulDoubleTeam")] FoulDoubleTeam,
    [EnumMember(Value = "foulFibaOff")] FoulFibaOff,
    [EnumMember(Value = "foulOnFloorFibaOff")] FoulOnFloorFibaOff,
    [EnumMember(Value = "jumpBallSituationGameStart")] JumpBallSituationGameStart,
    [EnumMember(Value = "jumpBallSituationSecondHalfStart")] JumpBallSituationSecondHalfStart,
    [EnumMember(Value = "jumpBallSituationStartOfOvertime")] JumpBallSituationStartOfOvertime,
    [EnumMember(Value = "jumpBallSituationFreeThrowViolation")] JumpBallSituationFreeThrowViolation,
    [EnumMember(Value = "jumpBallSituationArrowExhausted")] JumpBallSituationArrowExhausted,
    /// <summary>
    /// New members belong after this one. Inserting a member earlier shifts the number of every
    /// later member, which changes any stored or cast numeric value but not the strings.
    /// </summary>
    [EnumMember(Value = "jumpBallSituationKickBall")] JumpBallSituationKickBall
}
