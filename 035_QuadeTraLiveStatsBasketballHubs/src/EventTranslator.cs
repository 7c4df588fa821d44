/*
 * Converts the live stats feed's data-contract values (time and position info, identifiers, game
 * rules and many enums) into the hub's view models and enums. Every method is stateless: object
 * DTOs are copied field by field into a fresh view model, and each enum goes through a switch that
 * maps each listed member to its counterpart. Most enum mappings throw on a value they do not
 * list, but the two foul-tracking mappings fall back to a default, and the challenge subtype
 * passes null through. The game-rules translation calls ToTimeOutType on each available timeout
 * type, so one unmapped subtype there makes the whole rules translation throw. Nothing is shared
 * between calls, so the methods can be called in any order and from any thread.
 */
using System;
using System.Linq;
using FoulTracking = QuadeTra.LiveStats.Basketball.Aggregators.Common.FoulTracking;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.Hubs.GameSetup;
using QuadeTra.LiveStats.Basketball.Hubs.GameSetup.GameRules;
using QuadeTra.LiveStats.Basketball.Hubs.GameSetup.TeamInfo;
using QuadeTra.LiveStats.Basketball.Hubs.Match;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels.Foul;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels.HeadCoachChallenge;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels.JumpBall;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels.Shots;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels.TimeOut;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels.Turnover;

namespace QuadeTra.LiveStats.Basketball.Hubs
{
    /// <summary>
    /// Several methods are extension methods on ActionSubtypeDto or PlayerYearDto, so callers can
    /// write value.ToFoulType() as well as EventTranslator.ToFoulType(value); internal keeps the
    /// mappings inside this assembly.
    /// </summary>
    internal static class EventTranslator
    {
        /// <summary>
        /// Builds the in-game time from the DTO's period number, game clock and wall-clock time;
        /// dto itself is not checked, so passing null throws NullReferenceException on the first
        /// member access.
        /// </summary>
        public static InGameTimeViewModel Translate(GameActionTimeInfoDto dto)
        {
            // The null-conditional on GameTime lets a missing game clock become a null
            // PeriodTimeInMilliseconds instead of throwing, while a present one is cast from
            // double to int, dropping any fraction: 12345.9 ms becomes 12345, and 1.5 minutes
            // becomes 90000.
            return new InGameTimeViewModel
                       {
                           Period = new Period(dto.Period),
                           PeriodTimeInMilliseconds = (int?)dto.GameTime?.TotalMilliseconds,
                           ActualTimeUtc = dto.ActualTimeUtc
                       };
        }
        /// <summary>
        /// Copies the court coordinates and area unchanged; the DTO's Points value is stored under
        /// the view model's ScoringPoints name, so a change to one side's field needs the other
        /// updated by hand.
        /// </summary>
        public static ActionPositionViewModel Translate(CourtLocationInfoDto dto)
        {
            return new ActionPositionViewModel
                       {
                           X = dto.X,
                           Y = dto.Y,
                           Area = dto.Area,
                           ScoringPoints = dto.Points
                       };
        }

        /// <summary>
        /// Copies all four identifier forms into the game-setup IdViewModel; value is not
        /// null-checked, so a null Id throws NullReferenceException.
        /// </summary>
        public static GameSetup.IdViewModel Translate(Id value)
        {
            return new GameSetup.IdViewModel
                       {
                           LiveStatsId = value.LiveStatsId,
                           QuadeTraId = value.QuadeTraId,
                           StatsEngineId = value.StatsEngineId,
                           StatsEngineExternalId = value.StatsEngineExternalId,
                       };
        }

        /// <summary>
        /// Same four-field copy as the Id overload above but producing the Match namespace's
        /// IdViewModel; it needs its own name because C# overloads cannot differ only by return
        /// type, and both would take the same Id parameter.
        /// </summary>
        public static Match.IdViewModel TranslateMatchId(Id value)
        {
            return new Match.IdViewModel
                       {
                           LiveStatsId = value.LiveStatsId,
                           QuadeTraId = value.QuadeTraId,
                           StatsEngineId = value.StatsEngineId,
                           StatsEngineExternalId = value.StatsEngineExternalId,
                       };
        }

        /// <summary>
        /// A null DTO yields a view model with all properties at their defaults instead of null, so
        /// callers always get an object back even when the feed sent no rules.
        /// </summary>
        public static GameRulesViewModel Translate(GameRulesInfoDto dto)
        {
            if (dto == null)
            {
                return new GameRulesViewModel();
            }

            // Each TimeSpan length is converted by truncating TotalMilliseconds to int, so a
            // 10-minute period becomes 600000; int holds up to 2147483647 ms, about 24.8 days.
            // AvailableTimeoutTypes is mapped element by element through ToTimeOutType into a new
            // list, which throws NotSupportedException if any entry is not one of its four timeout
            // subtypes, and Select throws ArgumentNullException if the DTO's list is null.
            return new GameRulesViewModel
                       {
                           FoulsPerPlayerPerGame = dto.NumberOfAllowedPersonalFouls,
                           FoulsPerTeamBeforeBonus = dto.NumberOfTeamFoulsBeforeBonus,
                           NumberOfPeriods = dto.NumberOfPeriods,
                           PeriodLengthInMilliseconds = (int)dto.PeriodLength.TotalMilliseconds,
                           OverTimePeriodLengthInMilliseconds = (int)dto.OverTimePeriodLength.TotalMilliseconds,
                           BreakPeriodLengthInMilliseconds = (int)dto.BreakPeriodLength.TotalMilliseconds,
                           BreakHalfLengthInMilliseconds = (int)dto.BreakHalfLength.TotalMilliseconds,
                           ShotClockLengthInMilliseconds = (int)dto.ShotClockLength.TotalMilliseconds,
                           FoulsTechnical = dto.NumberOfAllowedTechnicalFouls,
                           EfficiencyFormula = dto.EfficiencyFormula,
                           TimeoutCountingStyle = dto.TimeoutCountingStyle,
                           MaxTimeoutsCountPeriod1 = dto.MaxTimeoutsCountPeriod1,
                           MaxTimeoutsCountPeriod2 = dto.MaxTimeoutsCountPeriod2,
                           MaxTimeoutsCountPeriod3 = dto.MaxTimeoutsCountPeriod3,
                           MaxTimeoutsCountPeriod4 = dto.MaxTimeoutsCountPeriod4,
                           MaxTimeoutsCountHalf1 = dto.MaxTimeoutsCountHalf1,
                           MaxTimeoutsCountHalf2 = dto.MaxTimeoutsCountHalf2,
                           MaxTimeoutsCountOvertime = dto.MaxTimeoutsCountOvertime,
                           AvailableTimeoutTypes = dto.AvailableTimeoutTypes.Select(ToTimeOutType).ToList(),
                           NumberOfTeamFoulsBeforeOneAndOne = dto.NumberOfTeamFoulsBeforeOneAndOne,
                       };
        }

        /// <summary>
        /// Maps the three known home/away advantage values one to one.
        /// </summary>
        public static TeamAdvantage Translate(TeamAdvantageDto value)
        {
            switch (value)
            {
                case TeamAdvantageDto.Unknown: return TeamAdvantage.Unknown;
                case TeamAdvantageDto.Home: return TeamAdvantage.Home;
                case TeamAdvantageDto.Away: return TeamAdvantage.Away;
                // Any numeric value outside the three listed members, for example one cast from an
                // int, ends here and throws rather than being guessed.
                default: throw new NotSupportedException($"Unexpected Team Advantage value encountered: {value}.");
            }
        }

        /// <summary>
        /// Maps the three known gender values one to one.
        /// </summary>
        public static Gender Translate(GenderDto value)
        {
            switch (value)
            {
                case GenderDto.Unknown: return Gender.Unknown;
                case GenderDto.Male: return Gender.Male;
                case GenderDto.Female: return Gender.Female;
                // Unlike most mappings in this class, an unlisted value throws
                // ArgumentOutOfRangeException carrying the parameter name and the offending value,
                // so callers that catch only NotSupportedException will not catch this one.
                default: throw new ArgumentOutOfRangeException(nameof(value), value, null);
            }
        }

        /// <summary>
        /// The feed's shot type becomes the view model's field-goal subtype; each listed member
        /// maps to the member of the same name, including None, so a shot without a recorded type
        /// still translates.
        /// </summary>
        public static FieldGoalSubtype Translate(ShotTypeDto value)
        {
            switch (value)
            {
                case ShotTypeDto.None: return FieldGoalSubtype.None;
                case ShotTypeDto.Dunk: return FieldGoalSubtype.Dunk;
                case ShotTypeDto.Layup: return FieldGoalSubtype.Layup;
                case ShotTypeDto.JumpShot: return FieldGoalSubtype.JumpShot;
                case ShotTypeDto.AlleyOop: return FieldGoalSubtype.AlleyOop;
                case ShotTypeDto.FloatingJumpShot: return FieldGoalSubtype.FloatingJumpShot;
                case ShotTypeDto.FadeAwayJumpShot: return FieldGoalSubtype.FadeAwayJumpShot;
                case ShotTypeDto.TurnaroundJumpShot: return FieldGoalSubtype.TurnaroundJumpShot;
                case ShotTypeDto.StepBackJumpShot: return FieldGoalSubtype.StepBackJumpShot;
                case ShotTypeDto.PullUpJumpShot: return FieldGoalSubtype.PullUpJumpShot;
                case ShotTypeDto.HookShot: return FieldGoalSubtype.HookShot;
                case ShotTypeDto.DrivingLayup: return FieldGoalSubtype.DrivingLayup;
                case ShotTypeDto.WrongBasket: return FieldGoalSubtype.WrongBasket;
                case ShotTypeDto.ReverseLayup: return FieldGoalSubtype.ReverseLayup;
                case ShotTypeDto.EuroStep: return FieldGoalSubtype.EuroStep;
                case ShotTypeDto.AlleyOopDunk: return FieldGoalSubtype.AlleyOopDunk;
                case ShotTypeDto.TipInDunk: return FieldGoalSubtype.TipInDunk;
                case ShotTypeDto.TipInLayup: return FieldGoalSubtype.TipInLayup;
                // A shot type added to the DTO enum without a case here fails at runtime instead
                // of being silently dropped.
                default: throw new NotSupportedException($"Unexpected Shot type encountered: {value}.");
            }
        }

        /// <summary>
        /// Maps the foul-tracking aggregator's free-throw count (not a DTO) into the Match enum of
        /// the same name; the method's declared return type resolves to the Match enum, which the
        /// case results name explicitly.
        /// </summary>
        public static SimplifiedFoulFreeThrowsCount Translate(FoulTracking.SimplifiedFoulFreeThrowsCount awardedFreeThrows)
        {
            switch (awardedFreeThrows)
            {
                case FoulTracking.SimplifiedFoulFreeThrowsCount.None: return Match.SimplifiedFoulFreeThrowsCount.None;
                case FoulTracking.SimplifiedFoulFreeThrowsCount.Cancelled: return Match.SimplifiedFoulFreeThrowsCount.Cancelled;
                case FoulTracking.SimplifiedFoulFreeThrowsCount.One: return Match.SimplifiedFoulFreeThrowsCount.One;
                case FoulTracking.SimplifiedFoulFreeThrowsCount.Two: return Match.SimplifiedFoulFreeThrowsCount.Two;
                case FoulTracking.SimplifiedFoulFreeThrowsCount.Three: return Match.SimplifiedFoulFreeThrowsCount.Three;
                // Returning None rather than throwing means an unlisted count shows as no free
                // throws awarded instead of stopping the translation.
                default: return Match.SimplifiedFoulFreeThrowsCount.None;  // Case should never occur.
            }
        }

        /// <summary>
        /// Despite its parameter name, this takes the aggregator's simplified foul type and maps
        /// each of its nine listed members to the Match member of the same name.
        /// </summary>
        public static SimplifiedFoulType Translate(FoulTracking.SimplifiedFoulType awardedFreeThrows)
        {
            switch (awardedFreeThrows)
            {
                case FoulTracking.SimplifiedFoulType.Personal: return Match.SimplifiedFoulType.Personal;
                case FoulTracking.SimplifiedFoulType.Technical: return Match.SimplifiedFoulType.Technical;
                case FoulTracking.SimplifiedFoulType.Unsportsmanlike: return Match.SimplifiedFoulType.Unsportsmanlike;
                case FoulTracking.SimplifiedFoulType.Disqualifying: return Match.SimplifiedFoulType.Disqualifying;
                case FoulTracking.SimplifiedFoulType.Bench: return Match.SimplifiedFoulType.Bench;
                case FoulTracking.SimplifiedFoulType.Coach: return Match.SimplifiedFoulType.Coach;
                case FoulTracking.SimplifiedFoulType.GameDisqualification: return Match.SimplifiedFoulType.GameDisqualification;
                case FoulTracking.SimplifiedFoulType.Fighting: return Match.SimplifiedFoulType.Fighting;
                case FoulTracking.SimplifiedFoulType.FightingAccompanyingDelegationMember: return Match.SimplifiedFoulType.FightingAccompanyingDelegationMember;
                // Unknown is the fallback for any unlisted value; it is not the target of any
                // listed case, so seeing it downstream means the input was outside the nine mapped
                // types.
                default: return Match.SimplifiedFoulType.Unknown;  // Case should never occur.
            }
        }

        /// <summary>
        /// Maps the three person roles one to one; any other value throws NotSupportedException.
        /// </summary>
        public static PersonRole Translate(PersonRoleDto dto)
        {
            switch (dto)
            {
                case PersonRoleDto.Player: return PersonRole.Player;
                case PersonRoleDto.TeamMember: return PersonRole.TeamMember;
                case PersonRoleDto.Official: return PersonRole.Official;
                default: throw new NotSupportedException($"Unexpected Time-Out type encountered: {dto}.");
            }
        }
        /// <summary>
        /// Extension method used by the game-rules translation for the available timeout list; only
        /// the four TimeOut subtypes are accepted, and TimeOutOfficial maps to the plural Officials
        /// member.
        /// </summary>
        public static TimeOutSubtype ToTimeOutType(this ActionSubtypeDto dto)
        {
            switch (dto)
            {
                case ActionSubtypeDto.TimeOutFull: return TimeOutSubtype.Full;
                case ActionSubtypeDto.TimeOutShort: return TimeOutSubtype.Short;
                case ActionSubtypeDto.TimeOutCommercial: return TimeOutSubtype.Commercial;
                case ActionSubtypeDto.TimeOutOfficial: return TimeOutSubtype.Officials;
                default:
                    // Any non-timeout subtype, including None, throws here, so a rules DTO listing
                    // None among its timeout types cannot be translated.
                    throw new NotSupportedException($"Unexpected Time-Out type encountered: {dto}.");
            }
        }
        /// <summary>
        /// Extension method that accepts only foul-related subtypes of the shared ActionSubtypeDto
        /// enum; None maps to None so a foul logged without a subtype still translates, while a
        /// turnover or timeout subtype throws.
        /// </summary>
        public static FoulSubtype ToFoulType(this ActionSubtypeDto value)
        {
            switch (value)
            {
                case ActionSubtypeDto.None: return FoulSubtype.None;
                // The feed's Foul prefix is dropped on the target side, for example FoulOffensive
                // becomes Offensive.
                case ActionSubtypeDto.FoulOffensive: return FoulSubtype.Offensive;
                case ActionSubtypeDto.FoulShooting: return FoulSubtype.Shooting;
                case ActionSubtypeDto.FoulNonShooting: return FoulSubtype.NonShooting;
                case ActionSubtypeDto.FoulTechnical: return FoulSubtype.Technical;
                case ActionSubtypeDto.FoulTechnicalLifting: return FoulSubtype.TechnicalLifting;
                case ActionSubtypeDto.FoulUnsportsmanlike: return FoulSubtype.Unsportsmanlike;
                case ActionSubtypeDto.FoulUnsportsmanlikeShooting: return FoulSubtype.UnsportsmanlikeShooting;
                case ActionSubtypeDto.FoulDisqualifying: return FoulSubtype.Disqualifying;
                case ActionSubtypeDto.FoulDisqualifyingShooting: return FoulSubtype.DisqualifyingShooting;
                case ActionSubtypeDto.FoulBenchTechnical: return FoulSubtype.BenchTechnical;
                case ActionSubtypeDto.FoulCoachTechnical: return FoulSubtype.CoachTechnical;
                case ActionSubtypeDto.FoulCoachDisqualifying: return FoulSubtype.CoachDisqualifying;
                case ActionSubtypeDto.FoulThrowIn: return FoulSubtype.ThrowIn;
                case ActionSubtypeDto.FoulFighting: return FoulSubtype.Fighting;
                case ActionSubtypeDto.FoulFightingActiveInvolvement: return FoulSubtype.FightingActiveInvolvement;
                case ActionSubtypeDto.FoulFightingLeavingBenchArea: return FoulSubtype.FightingLeavingBenchArea;
                case ActionSubtypeDto.FoulPersonal: return FoulSubtype.Personal;
                case ActionSubtypeDto.FoulLooseBall: return FoulSubtype.LooseBall;
                // From here on both enums use the same unprefixed names, such as Double, Flagrant1
                // and the class A and class B technicals, so these map straight across.
                case ActionSubtypeDto.Double: return FoulSubtype.Double;
                case ActionSubtypeDto.Flagrant1: return FoulSubtype.Flagrant1;
                case ActionSubtypeDto.Flagrant2: return FoulSubtype.Flagrant2;
                case ActionSubtypeDto.ClassATechnical: return FoulSubtype.ClassATechnical;
                case ActionSubtypeDto.ClassACoachTechnical: return FoulSubtype.ClassACoachTechnical;
                case ActionSubtypeDto.ClassABenchTechnical: return FoulSubtype.ClassABenchTechnical;
                case ActionSubtypeDto.ClassBTechnical: return FoulSubtype.ClassBTechnical;
                case ActionSubtypeDto.ClassBCoachTechnical: return FoulSubtype.ClassBCoachTechnical;
                case ActionSubtypeDto.ClassBBenchTechnical: return FoulSubtype.ClassBBenchTechnical;
                case ActionSubtypeDto.AdministrativeTechnical: return FoulSubtype.AdministrativeTechnical;
                case ActionSubtypeDto.DoubleTechnical: return FoulSubtype.DoubleTechnical;
                case ActionSubtypeDto.DoubleCoachTechnical: return FoulSubtype.DoubleCoachTechnical;
                case ActionSubtypeDto.DoubleBenchTechnical: return FoulSubtype.DoubleBenchTechnical;
                case ActionSubtypeDto.Flagrant2Technical: return FoulSubtype.Flagrant2Technical;
                case ActionSubtypeDto.ContactDeadBallTechnical: return FoulSubtype.ContactDeadBallTechnical;
                case ActionSubtypeDto.IndirectCoachTechnical: return FoulSubtype.IndirectCoachTechnical;
                case ActionSubtypeDto.DirectCoachTechnical: return FoulSubtype.DirectCoachTechnical;
                case ActionSubtypeDto.PlayerTechnical: return FoulSubtype.PlayerTechnical;
                case ActionSubtypeDto.Intentional: return FoulSubtype.Intentional;
                case ActionSubtypeDto.DelayHuddlesBenchTechnical: return FoulSubtype.DelayHuddlesBenchTechnical;
                case ActionSubtypeDto.DelayCourtNotReadyBenchTechnical: return FoulSubtype.DelayCourtNotReadyBenchTechnical;
                case ActionSubtypeDto.DelayBoundaryPlaneBenchTechnical: return FoulSubtype.DelayBoundaryPlaneBenchTechnical;
                case ActionSubtypeDto.DelayInterferingWithBallBenchTechnical: return FoulSubtype.DelayInterferingWithBallBenchTechnical;
                case ActionSubtypeDto.FakingBeingFouledBenchTechnical: return FoulSubtype.FakingBeingFouledBenchTechnical;
                // A new foul subtype in the DTO enum must be added here, or logging that foul
                // throws NotSupportedException.
                default: throw new NotSupportedException($"Unexpected Foul type encountered: {value}.");
            }
        }

        /// <summary>
        /// Extension method that accepts only turnover subtypes plus None, which maps to None;
        /// every other subtype throws.
        /// </summary>
        public static TurnoverSubtype ToTurnoverType(this ActionSubtypeDto value)
        {
            switch (value)
            {
                case ActionSubtypeDto.None: return TurnoverSubtype.None;
                // The one turnover case where the name changes: the feed's goal-tending turnover
                // becomes OffensiveGoalTending in the view model.
                case ActionSubtypeDto.TurnoverGoalTending: return TurnoverSubtype.OffensiveGoalTending;
                case ActionSubtypeDto.TurnoverBallHandling: return TurnoverSubtype.BallHandling;
                case ActionSubtypeDto.TurnoverBadPass: return TurnoverSubtype.BadPass;
                case ActionSubtypeDto.TurnoverOverAndBack: return TurnoverSubtype.OverAndBack;
                case ActionSubtypeDto.TurnoverBackCourt: return TurnoverSubtype.BackCourt;
                case ActionSubtypeDto.TurnoverDoubleDribble: return TurnoverSubtype.DoubleDribble;
                // The remaining turnover cases drop only the Turnover prefix, keeping the rest of
                // the name, so TurnoverSec24 becomes Sec24 and TurnoverOutofBounds keeps its
                // lowercase "of".
                case ActionSubtypeDto.TurnoverOutofBounds: return TurnoverSubtype.OutofBounds;
                case ActionSubtypeDto.TurnoverTravel: return TurnoverSubtype.Travel;
                case ActionSubtypeDto.TurnoverShotClock: return TurnoverSubtype.ShotClock;
                case ActionSubtypeDto.TurnoverOffensive: return TurnoverSubtype.Offensive;
                case ActionSubtypeDto.TurnoverSec3: return TurnoverSubtype.Sec3;
                case ActionSubtypeDto.TurnoverSec5: return TurnoverSubtype.Sec5;
                case ActionSubtypeDto.TurnoverSec8: return TurnoverSubtype.Sec8;
                case ActionSubtypeDto.TurnoverSec24: return TurnoverSubtype.Sec24;
                case ActionSubtypeDto.TurnoverOther: return TurnoverSubtype.Other;
                case ActionSubtypeDto.TurnoverLostBall: return TurnoverSubtype.LostBall;
                case ActionSubtypeDto.TurnoverPlayerOutOfBounds: return TurnoverSubtype.PlayerOutOfBounds;
                case ActionSubtypeDto.TurnoverDribbling: return TurnoverSubtype.Dribbling;
                case ActionSubtypeDto.TurnoverJumpBall: return TurnoverSubtype.JumpBall;
                case ActionSubtypeDto.TurnoverSec10BackCourt: return TurnoverSubtype.Sec10BackCourt;
                case ActionSubtypeDto.TurnoverLaneViolation: return TurnoverSubtype.LaneViolation;
                default: throw new NotSupportedException($"Unexpected Turnover type encountered: {value}.");
            }
        }
        
        /// <summary>
        /// Extension method mapping the six jump-ball situation subtypes to reasons of the same
        /// name; unlike the foul and turnover mappings there is no None case, so a jump ball
        /// without a reason throws.
        /// </summary>
        public static JumpBallSituationReason ToJumpBallSituationReason(this ActionSubtypeDto value)
        {
            switch (value)
            {
                case ActionSubtypeDto.HeldBall: return JumpBallSituationReason.HeldBall;
                case ActionSubtypeDto.LodgedBall: return JumpBallSituationReason.LodgedBall;
                case ActionSubtypeDto.ContestedRebound: return JumpBallSituationReason.ContestedRebound;
                case ActionSubtypeDto.OutOfBoundsRebound: return JumpBallSituationReason.OutOfBoundsRebound;
                case ActionSubtypeDto.OutOfBoundsLooseBall: return JumpBallSituationReason.OutOfBoundsLooseBall;
                case ActionSubtypeDto.BlockTieUp: return JumpBallSituationReason.BlockTieUp;
                default: throw new NotSupportedException($"Unexpected Jump Ball situation reason encountered: {value}.");
            }
        }

        /// <summary>
        /// Extension method mapping the player's class year; NotSpecified maps to NotSpecified, so
        /// a missing year still translates.
        /// </summary>
        public static PlayerYear ToPlayerYear(this PlayerYearDto value)
        {
            switch (value)
            {
                case PlayerYearDto.NotSpecified: return PlayerYear.NotSpecified;
                case PlayerYearDto.Freshman: return PlayerYear.Freshman;
                case PlayerYearDto.Sophomore: return PlayerYear.Sophomore;
                case PlayerYearDto.Junior: return PlayerYear.Junior;
                case PlayerYearDto.Senior: return PlayerYear.Senior;
                // Any value beyond the five listed years throws NotSupportedException.
                default: throw new NotSupportedException($"Unexpected timeout counting style type encountered: {value}.");
            }
        }

        /// <summary>
        /// A challenge outcome has only two accepted values; any other throws, so an outcome must
        /// be decided before it is translated.
        /// </summary>
        public static HeadCoachChallengeOutcome Translate(HeadCoachChallengeOutcomeDto outcome)
        {
            switch (outcome)
            {
                case HeadCoachChallengeOutcomeDto.Unsuccessful: return HeadCoachChallengeOutcome.Unsuccessful;
                case HeadCoachChallengeOutcomeDto.Successful: return HeadCoachChallengeOutcome.Successful;
                default: throw new NotSupportedException($"Unexpected challenge outcome encountered: {outcome}.");
            }
        }

        /// <summary>
        /// Takes and returns a nullable subtype so a challenge with no challenged action type stays
        /// null through translation instead of failing.
        /// </summary>
        public static HeadCoachChallengeSubType? Translate(HeadCoachChallengeSubTypeDto? challengedActionType)
        {
            // Each listed non-null member maps to the member of the same name, including the
            // InvolvmentInActOfViolence spelling, which both enums share.
            switch (challengedActionType)
            {
                case HeadCoachChallengeSubTypeDto.GameOrShotClock: return HeadCoachChallengeSubType.GameOrShotClock;
                case HeadCoachChallengeSubTypeDto.TwoPoints: return HeadCoachChallengeSubType.TwoPoints;
                case HeadCoachChallengeSubTypeDto.ThreePoints: return HeadCoachChallengeSubType.ThreePoints;
                case HeadCoachChallengeSubTypeDto.FreeThrowShooter: return HeadCoachChallengeSubType.FreeThrowShooter;
                case HeadCoachChallengeSubTypeDto.OutOfBounds: return HeadCoachChallengeSubType.OutOfBounds;
                case HeadCoachChallengeSubTypeDto.Foul: return HeadCoachChallengeSubType.Foul;
                case HeadCoachChallengeSubTypeDto.GoalTendingOrBasketInterference: return HeadCoachChallengeSubType.GoalTendingOrBasketInterference;
                case HeadCoachChallengeSubTypeDto.InvolvmentInActOfViolence: return HeadCoachChallengeSubType.InvolvmentInActOfViolence;
                // The null case is matched explicitly before default, so only a non-null unlisted
                // value reaches the exception below.
                case null: return null;
                default: throw new NotSupportedException($"Unexpected challenged action type encountered: {challengedActionType}.");
            }
        }
    }
}
