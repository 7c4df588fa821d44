/*
 * Translates hub-side view models and enums into domain command types, plus one event-contract
 * foul subtype and one aggregator person reference. Every enum pair is mapped by an explicit
 * switch, so a value with no case throws ArgumentOutOfRangeException; this includes an undefined
 * number cast to the enum, which is never passed through. Composite converters build command
 * objects from the smaller ones. For example, ToCommandTeamGeneralInfo calls ToCommandId and
 * ToCommandTeamAdvantage, and ToCommandGameRulesInfo combines view-model values with flags read
 * from an IGameRuleset. The nullable overloads and the statistician and official array overloads
 * return null for null input, but the team-member and player array overloads have no such check.
 * No method keeps state, so they can be called in any order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Basketball.Domain.Commands;
using QuadeTra.LiveStats.Basketball.Domain.Commands.GameSetup;
using QuadeTra.LiveStats.Basketball.Hubs.GameSetup;
using QuadeTra.LiveStats.Basketball.Hubs.GameSetup.GameRules;
using QuadeTra.LiveStats.Basketball.Hubs.Match;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels;
using QuadeTra.LiveStats.Basketball.Rulesets;
using QuadeTra.LiveStats.Basketball.Rulesets.Rules.Actions;
using QuadeTra.LiveStats.Utils.Extensions;
using PersonRole = QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.PersonRole;
using Gender = QuadeTra.LiveStats.Basketball.Hubs.GameSetup.TeamInfo.Gender;
using PlayerYear = QuadeTra.LiveStats.Basketball.Hubs.GameSetup.TeamInfo.PlayerYear;
using ShirtSet = QuadeTra.LiveStats.Basketball.Hubs.GameSetup.TeamInfo.ShirtSet;
using TeamAdvantage = QuadeTra.LiveStats.Basketball.Hubs.GameSetup.TeamInfo.TeamAdvantage;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels.Foul;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels.HeadCoachChallenge;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels.JumpBall;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels.Shots;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels.TimeOut;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels.Turnover;
using QuadeTra.LiveStats.Basketball.Domain.Commands.Fouls;
using QuadeTra.LiveStats.Basketball.Domain.Commands.HeadCoachChallenge;
using QuadeTra.LiveStats.Basketball.Domain.Commands.JumpBalls;
using IdViewModel = QuadeTra.LiveStats.Basketball.Hubs.GameSetup.IdViewModel;
using FieldGoalSubtype = QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels.Shots.FieldGoalSubtype;
using TurnoverSubtype = QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels.Turnover.TurnoverSubtype;
using JumpBallSituationReason = QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels.JumpBall.JumpBallSituationReason;
using FoulSubtype = QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels.Foul.FoulSubtype;
using TimeOutSubtype = QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels.TimeOut.TimeOutSubtype;
using HeadCoachChallengeOutcome = QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels.HeadCoachChallenge.HeadCoachChallengeOutcome;
using HeadCoachChallengeSubType = QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels.HeadCoachChallenge.HeadCoachChallengeSubType;

namespace QuadeTra.LiveStats.Basketball.Hubs.Extensions
{
    /// <summary>
    /// Holds only stateless extension methods. Each call reads its argument and returns a new
    /// command, contract or aggregator value. Where a conversion fails, the exception propagates to
    /// the caller and nothing partly built is returned.
    /// </summary>
    internal static class HubTranslationExtensions
    {
        /// <summary>
        /// Maps the screen's challenge outcome onto the command enum of the same name, one member
        /// to one member. For example, Successful becomes the command's Successful.
        /// </summary>
        internal static Domain.Commands.HeadCoachChallenge.HeadCoachChallengeOutcome ToCommandChallengeOutcome(this HeadCoachChallengeOutcome value)
        {
            switch (value)
            {
                case HeadCoachChallengeOutcome.Unsuccessful:
                    return Domain.Commands.HeadCoachChallenge.HeadCoachChallengeOutcome.Unsuccessful;
                case HeadCoachChallengeOutcome.Successful:
                    return Domain.Commands.HeadCoachChallenge.HeadCoachChallengeOutcome.Successful;
                default:
                    // Reached by any value outside the two named members, such as
                    // (HeadCoachChallengeOutcome)99. The exception carries the offending value as
                    // its ActualValue as well as in the message.
                    throw new ArgumentOutOfRangeException("value", value, $"Unexpected head coach challenge outcome: {value}");
            }
        }

        /// <summary>
        /// Nullable overload: a missing subtype stays missing rather than being forced to a default
        /// member, so callers can pass an optional challenge subtype straight through.
        /// </summary>
        internal static Domain.Commands.HeadCoachChallenge.HeadCoachChallengeSubType? ToCommandChallengeSubtype(this HeadCoachChallengeSubType? value)
        {
            if (!value.HasValue)
                return null;

            // After the HasValue check, GetValueOrDefault returns the held value. Passing a
            // non-nullable argument makes overload resolution pick the switch-based converter
            // below, not this method again, so there is no recursion.
            return ToCommandChallengeSubtype(value.GetValueOrDefault());
        }

        /// <summary>
        /// One-to-one mapping of the ten challengeable situations onto the command enum. A value
        /// that none of the ten cases names throws, so the nullable overload above throws too for
        /// such a value.
        /// </summary>
        internal static Domain.Commands.HeadCoachChallenge.HeadCoachChallengeSubType ToCommandChallengeSubtype(this HeadCoachChallengeSubType value)
        {
            switch (value)
            {
                case HeadCoachChallengeSubType.GameOrShotClock:
                    return Domain.Commands.HeadCoachChallenge.HeadCoachChallengeSubType.GameOrShotClock;
                case HeadCoachChallengeSubType.TwoPoints:
                    return Domain.Commands.HeadCoachChallenge.HeadCoachChallengeSubType.TwoPoints;
                case HeadCoachChallengeSubType.ThreePoints:
                    return Domain.Commands.HeadCoachChallenge.HeadCoachChallengeSubType.ThreePoints;
                case HeadCoachChallengeSubType.FreeThrowShooter:
                    return Domain.Commands.HeadCoachChallenge.HeadCoachChallengeSubType.FreeThrowShooter;
                case HeadCoachChallengeSubType.OutOfBounds:
                    return Domain.Commands.HeadCoachChallenge.HeadCoachChallengeSubType.OutOfBounds;
                case HeadCoachChallengeSubType.Foul:
                    return Domain.Commands.HeadCoachChallenge.HeadCoachChallengeSubType.Foul;
                case HeadCoachChallengeSubType.GoalTendingOrBasketInterference:
                    return Domain.Commands.HeadCoachChallenge.HeadCoachChallengeSubType.GoalTendingOrBasketInterference;
                case HeadCoachChallengeSubType.InvolvementInActOfViolence:
                    return Domain.Commands.HeadCoachChallenge.HeadCoachChallengeSubType.InvolvementInActOfViolence;
                case HeadCoachChallengeSubType.Possession:
                    return Domain.Commands.HeadCoachChallenge.HeadCoachChallengeSubType.Possession;
                case HeadCoachChallengeSubType.BackcourtViolation:
                    return Domain.Commands.HeadCoachChallenge.HeadCoachChallengeSubType.BackcourtViolation;
                default:
                    throw new ArgumentOutOfRangeException("value", value, $"Unexpected challenged action type: {value}");
            }
        }

        /// <summary>
        /// Builds the command's rule set from two sources. Counts and durations come from the view
        /// model; the dead-ball, possession, shooting-direction, bench and court-location flags are
        /// read from the ruleset, whatever the view model says about them.
        /// </summary>
        internal static GameRulesInfo ToCommandGameRulesInfo(this GameRulesViewModel value, IGameRuleset ruleset)
        {
            // Durations arrive as milliseconds and become TimeSpans. For example, a
            // PeriodLengthInMilliseconds of 600000 gives 10 minutes and a
            // ShotClockLengthInMilliseconds of 24000 gives 24 seconds. If any conversion or cast
            // in this initializer throws, no GameRulesInfo is returned.
            GameRulesInfo info = new GameRulesInfo
            {
                NumberOfPeriods = value.NumberOfPeriods,
                PeriodLength = TimeSpan.FromMilliseconds(value.PeriodLengthInMilliseconds),
                OverTimePeriodLength = TimeSpan.FromMilliseconds(value.OverTimePeriodLengthInMilliseconds),
                NumberOfAllowedPersonalFouls = value.FoulsPerPlayerPerGame,
                NumberOfTeamFoulsBeforeOneAndOne = value.NumberOfTeamFoulsBeforeOneAndOne,
                NumberOfTeamFoulsBeforeBonus = value.FoulsPerTeamBeforeBonus,
                BreakPeriodLength = TimeSpan.FromMilliseconds(value.BreakPeriodLengthInMilliseconds),
                BreakHalfLength = TimeSpan.FromMilliseconds(value.BreakHalfLengthInMilliseconds),
                ShotClockLength = TimeSpan.FromMilliseconds(value.ShotClockLengthInMilliseconds),
                NumberOfAllowedTechnicalFouls = value.FoulsTechnical,
                EfficiencyFormula = value.EfficiencyFormula,
                TimeoutCountingStyle = value.TimeoutCountingStyle,
                MaxTimeoutsCountPeriod1 = value.MaxTimeoutsCountPeriod1,
                MaxTimeoutsCountPeriod2 = value.MaxTimeoutsCountPeriod2,
                MaxTimeoutsCountPeriod3 = value.MaxTimeoutsCountPeriod3,
                MaxTimeoutsCountPeriod4 = value.MaxTimeoutsCountPeriod4,
                MaxTimeoutsCountHalf1 = value.MaxTimeoutsCountHalf1,
                MaxTimeoutsCountHalf2 = value.MaxTimeoutsCountHalf2,
                MaxTimeoutsCountOvertime = value.MaxTimeoutsCountOvertime,
                AvailableTimeoutTypes = value.AvailableTimeoutTypes?.Select(ToCommandActionSubtype).ToArray(),
                IsDeadBallRegistrationEnabled = ruleset.Game.IsDeadBallReboundEnabled,
                JumpBallStartsOvertimePeriods = ruleset.Game.JumpBallStartsOvertimePeriods,
                UseShotClockViolationInsteadOf24Sec = ruleset.Game.RegisterOffensiveReboundForShotClockViolation,
                PossessionHandlingPerPeriod = ruleset.Game.PossessionHandling.ToCommandPossessionHandling(),
                IsDeadBallAfterJumpBallTeamRebound = ruleset.Game.IsDeadBallAfterJumpBallTeamRebound,
                IsDeadBallReboundAfterShotClockViolation = ruleset.Game.IsDeadBallReboundAfterShotClockViolation,
                IsTurnoverCourtLocationSupported = ((CourtRules)ruleset.Turnover).IsCourtLocationSupported,
                IsFoulCourtLocationSupported = ((CourtRules)ruleset.Foul).IsCourtLocationSupported,
                IsShotCourtLocationSupported = ((CourtRules)ruleset.Shot).IsCourtLocationSupported,
                IsBallPossessionEnabled = ruleset.Game.IsBallPossessionEnabled,
                IsTurnoverEnabled = ruleset.Turnover.IsTurnoverEnabled,
                IsShootingDirectionEnabled = ruleset.Game.IsShootingDirectionEnabled,
                IsTeamBenchLocationEnabled = ruleset.Game.IsTeamBenchLocationEnabled,
            };
            // The AvailableTimeoutTypes list in the object above keeps null when the view model
            // sends none. Otherwise each entry goes through ToCommandActionSubtype, and one
            // unknown entry aborts the whole call. The turnover, foul and shot rules must be
            // CourtRules instances, or the casts throw InvalidCastException.
            return info;
        }

        /// <summary>
        /// Maps the four timeout subtypes onto the shared ActionSubtype enum, which other
        /// converters here also target for turnovers and fouls. No None case exists here, so None,
        /// if the screen enum has it, would throw.
        /// </summary>
        internal static ActionSubtype ToCommandActionSubtype(this TimeOutSubtype value)
        {
            switch (value)
            {
                case TimeOutSubtype.Full:
                    return ActionSubtype.Full;
                case TimeOutSubtype.Short:
                    return ActionSubtype.Short;
                case TimeOutSubtype.Commercial:
                    return ActionSubtype.Commercial;
                case TimeOutSubtype.Officials:
                    return ActionSubtype.Officials;
                default:
                    throw new ArgumentOutOfRangeException("value", value, $"Unexpected action type: {value}");
            }
        }

        /// <summary>
        /// Copies all four identifiers field by field into a new command Id. The argument must not
        /// be null, because the first member access then throws NullReferenceException. Every
        /// caller in this file that passes a view model's Id relies on that Id being set.
        /// </summary>
        internal static Domain.Commands.Id ToCommandId(this IdViewModel id)
        {
            return new Domain.Commands.Id { LiveStatsId = id.LiveStatsId, QuadeTraId = id.QuadeTraId, StatsEngineId = id.StatsEngineId, StatsEngineExternalId = id.StatsEngineExternalId };
        }

        /// <summary>
        /// Maps each field-goal subtype onto the same-named ShotType, including None. A shot with
        /// no chosen style therefore converts to ShotType.None rather than throwing.
        /// </summary>
        internal static ShotType ToCommandShotType(this FieldGoalSubtype value)
        {
            switch (value)
            {
                case FieldGoalSubtype.None:
                    return ShotType.None;
                case FieldGoalSubtype.Dunk:
                    return ShotType.Dunk;
                case FieldGoalSubtype.Layup:
                    return ShotType.Layup;
                case FieldGoalSubtype.ReverseLayup:
                    return ShotType.ReverseLayup;
                case FieldGoalSubtype.EuroStep:
                    return ShotType.EuroStep;
                case FieldGoalSubtype.AlleyOopDunk:
                    return ShotType.AlleyOopDunk;
                case FieldGoalSubtype.JumpShot:
                    return ShotType.JumpShot;
                case FieldGoalSubtype.AlleyOop:
                    return ShotType.AlleyOop;
                case FieldGoalSubtype.TipInDunk:
                    return ShotType.TipInDunk;
                case FieldGoalSubtype.TipInLayup:
                    return ShotType.TipInLayup;
                case FieldGoalSubtype.FloatingJumpShot:
                    return ShotType.FloatingJumpShot;
                case FieldGoalSubtype.FadeAwayJumpShot:
                    return ShotType.FadeAwayJumpShot;
                case FieldGoalSubtype.TurnaroundJumpShot:
                    return ShotType.TurnaroundJumpShot;
                case FieldGoalSubtype.StepBackJumpShot:
                    return ShotType.StepBackJumpShot;
                case FieldGoalSubtype.PullUpJumpShot:
                    return ShotType.PullUpJumpShot;
                case FieldGoalSubtype.HookShot:
                    return ShotType.HookShot;
                case FieldGoalSubtype.DrivingLayup:
                    return ShotType.DrivingLayup;
                case FieldGoalSubtype.WrongBasket:
                    return ShotType.WrongBasket;
                default:
                    throw new ArgumentOutOfRangeException("value", value, $"Unexpected action type: {value}");
            }
        }

        /// <summary>
        /// Maps each turnover subtype onto the same-named member of the shared ActionSubtype enum,
        /// including None. The timed violations Sec3, Sec5, Sec8, Sec10BackCourt and Sec24 each
        /// keep their own member.
        /// </summary>
        internal static ActionSubtype ToCommandActionType(this TurnoverSubtype value)
        {
            switch (value)
            {
                case TurnoverSubtype.None:
                    return ActionSubtype.None;
                case TurnoverSubtype.OffensiveGoalTending:
                    return ActionSubtype.OffensiveGoalTending;
                case TurnoverSubtype.BallHandling:
                    return ActionSubtype.BallHandling;
                case TurnoverSubtype.BadPass:
                    return ActionSubtype.BadPass;
                case TurnoverSubtype.OverAndBack:
                    return ActionSubtype.OverAndBack;
                case TurnoverSubtype.BackCourt:
                    return ActionSubtype.BackCourt;
                case TurnoverSubtype.DoubleDribble:
                    return ActionSubtype.DoubleDribble;
                case TurnoverSubtype.OutofBounds:
                    return ActionSubtype.OutofBounds;
                case TurnoverSubtype.Travel:
                    return ActionSubtype.Travel;
                case TurnoverSubtype.ShotClock:
                    return ActionSubtype.ShotClock;
                case TurnoverSubtype.Offensive:
                    return ActionSubtype.Offensive;
                case TurnoverSubtype.Sec3:
                    return ActionSubtype.Sec3;
                case TurnoverSubtype.Sec5:
                    return ActionSubtype.Sec5;
                case TurnoverSubtype.Sec8:
                    return ActionSubtype.Sec8;
                case TurnoverSubtype.Sec24:
                    return ActionSubtype.Sec24;
                case TurnoverSubtype.Other:
                    return ActionSubtype.Other;
                case TurnoverSubtype.LostBall:
                    return ActionSubtype.LostBall;
                case TurnoverSubtype.PlayerOutOfBounds:
                    return ActionSubtype.PlayerOutOfBounds;
                case TurnoverSubtype.JumpBall:
                    return ActionSubtype.JumpBall;
                case TurnoverSubtype.Sec10BackCourt:
                    return ActionSubtype.Sec10BackCourt;
                case TurnoverSubtype.LaneViolation:
                    return ActionSubtype.LaneViolation;
                case TurnoverSubtype.Dribbling:
                    return ActionSubtype.Dribbling;
                default:
                    throw new ArgumentOutOfRangeException("value", value, $"Unexpected action type: {value}");
            }
        }

        /// <summary>
        /// One-to-one mapping of the six reasons for a jump-ball situation onto the command enum.
        /// This enum has no None case, so every value must be one of the six named reasons.
        /// </summary>
        internal static Domain.Commands.JumpBalls.JumpBallSituationReason ToCommandJumpBallSituationReason(this JumpBallSituationReason value)
        {
            switch (value)
            {
                case JumpBallSituationReason.HeldBall:
                    return Domain.Commands.JumpBalls.JumpBallSituationReason.HeldBall;
                case JumpBallSituationReason.LodgedBall:
                    return Domain.Commands.JumpBalls.JumpBallSituationReason.LodgedBall;
                case JumpBallSituationReason.ContestedRebound:
                    return Domain.Commands.JumpBalls.JumpBallSituationReason.ContestedRebound;
                case JumpBallSituationReason.OutOfBoundsRebound:
                    return Domain.Commands.JumpBalls.JumpBallSituationReason.OutOfBoundsRebound;
                case JumpBallSituationReason.OutOfBoundsLooseBall:
                    return Domain.Commands.JumpBalls.JumpBallSituationReason.OutOfBoundsLooseBall;
                case JumpBallSituationReason.BlockTieUp:
                    return Domain.Commands.JumpBalls.JumpBallSituationReason.BlockTieUp;
                default:
                    throw new ArgumentOutOfRangeException("value", value, $"Unexpected action type: {value}");
            }
        }

        /// <summary>
        /// The event contract's subtype of a screen foul subtype: the command subtype, whose members
        /// the contract names alike.
        /// </summary>
        internal static DataContracts.ActionSubtypeDto ToEventActionSubtype(this FoulSubtype value)
        {
            // Goes through the command subtype so that the one renamed member is honoured. For
            // example, FoulSubtype.Double becomes ActionSubtype.DoublePersonal, and then the text
            // "DoublePersonal" is parsed. Enum.Parse matches names case-sensitively and throws
            // ArgumentException if the contract enum lacks that name.
            return Enum.Parse<DataContracts.ActionSubtypeDto>(value.ToCommandActionType().ToString());
        }

        /// <summary>
        /// Every foul subtype maps to the ActionSubtype member of the same name, with one
        /// exception: Double becomes DoublePersonal. When adding a foul subtype, add the case here,
        /// and also make sure DataContracts.ActionSubtypeDto has a member with the same name, or
        /// ToEventActionSubtype will fail at run time.
        /// </summary>
        internal static ActionSubtype ToCommandActionType(this FoulSubtype value)
        {
            switch (value)
            {
                case FoulSubtype.None:
                    return ActionSubtype.None;
                case FoulSubtype.Offensive:
                    return ActionSubtype.Offensive;
                case FoulSubtype.Shooting:
                    return ActionSubtype.Shooting;
                case FoulSubtype.NonShooting:
                    return ActionSubtype.NonShooting;
                case FoulSubtype.Technical:
                    return ActionSubtype.Technical;
                case FoulSubtype.TechnicalLifting:
                    return ActionSubtype.TechnicalLifting;
                case FoulSubtype.Unsportsmanlike:
                    return ActionSubtype.Unsportsmanlike;
                case FoulSubtype.UnsportsmanlikeShooting:
                    return ActionSubtype.UnsportsmanlikeShooting;
                case FoulSubtype.Disqualifying:
                    return ActionSubtype.Disqualifying;
                case FoulSubtype.DisqualifyingShooting:
                    return ActionSubtype.DisqualifyingShooting;
                case FoulSubtype.BenchTechnical:
                    return ActionSubtype.BenchTechnical;
                case FoulSubtype.CoachTechnical:
                    return ActionSubtype.CoachTechnical;
                case FoulSubtype.CoachDisqualifying:
                    return ActionSubtype.CoachDisqualifying;
                case FoulSubtype.ClassATechnical:
                    return ActionSubtype.ClassATechnical;
                case FoulSubtype.ClassACoachTechnical:
                    return ActionSubtype.ClassACoachTechnical;
                case FoulSubtype.ClassABenchTechnical:
                    return ActionSubtype.ClassABenchTechnical;
                case FoulSubtype.ClassBTechnical:
                    return ActionSubtype.ClassBTechnical;
                case FoulSubtype.ClassBCoachTechnical:
                    return ActionSubtype.ClassBCoachTechnical;
                case FoulSubtype.ClassBBenchTechnical:
                    return ActionSubtype.ClassBBenchTechnical;
                case FoulSubtype.AdministrativeTechnical:
                    return ActionSubtype.AdministrativeTechnical;
                case FoulSubtype.DoubleTechnical:
                    return ActionSubtype.DoubleTechnical;
                case FoulSubtype.DoubleCoachTechnical:
                    return ActionSubtype.DoubleCoachTechnical;
                case FoulSubtype.DoubleBenchTechnical:
                    return ActionSubtype.DoubleBenchTechnical;
                case FoulSubtype.Flagrant2Technical:
                    return ActionSubtype.Flagrant2Technical;
                case FoulSubtype.ContactDeadBallTechnical:
                    return ActionSubtype.ContactDeadBallTechnical;
                case FoulSubtype.IndirectCoachTechnical:
                    return ActionSubtype.IndirectCoachTechnical;
                case FoulSubtype.DirectCoachTechnical:
                    return ActionSubtype.DirectCoachTechnical;
                case FoulSubtype.PlayerTechnical:
                    return ActionSubtype.PlayerTechnical;
                case FoulSubtype.Personal:
                    return ActionSubtype.Personal;
                case FoulSubtype.LooseBall:
                    return ActionSubtype.LooseBall;
                case FoulSubtype.Double:
                    return ActionSubtype.DoublePersonal;
                case FoulSubtype.Flagrant1:
                    return ActionSubtype.Flagrant1;
                case FoulSubtype.Flagrant2:
                    return ActionSubtype.Flagrant2;
                case FoulSubtype.Intentional:
                    return ActionSubtype.Intentional;
                case FoulSubtype.ThrowIn:
                    return ActionSubtype.ThrowIn;
                case FoulSubtype.DelayHuddlesBenchTechnical:
                    return ActionSubtype.DelayHuddlesBenchTechnical;
                case FoulSubtype.DelayCourtNotReadyBenchTechnical:
                    return ActionSubtype.DelayCourtNotReadyBenchTechnical;
                case FoulSubtype.DelayBoundaryPlaneBenchTechnical:
                    return ActionSubtype.DelayBoundaryPlaneBenchTechnical;
                case FoulSubtype.DelayInterferingWithBallBenchTechnical:
                    return ActionSubtype.DelayInterferingWithBallBenchTechnical;
                case FoulSubtype.FakingBeingFouledBenchTechnical:
                    return ActionSubtype.FakingBeingFouledBenchTechnical;
                case FoulSubtype.Fighting:
                    return ActionSubtype.Fighting;
                case FoulSubtype.FightingLeavingBenchArea:
                    return ActionSubtype.FightingLeavingBenchArea;
                case FoulSubtype.FightingActiveInvolvement:
                    return ActionSubtype.FightingActiveInvolvement;
                case FoulSubtype.ExcessiveTimeoutTechnical:
                    return ActionSubtype.ExcessiveTimeoutTechnical;
                case FoulSubtype.TooManyPlayersParticipatingTechnical:
                    return ActionSubtype.TooManyPlayersParticipatingTechnical;
                case FoulSubtype.Flagrant:
                    return ActionSubtype.Flagrant;
                case FoulSubtype.FlagrantShooting:
                    return ActionSubtype.FlagrantShooting;
                case FoulSubtype.TechnicalCategory1:
                    return ActionSubtype.TechnicalCategory1;
                case FoulSubtype.TechnicalCategory2:
                    return ActionSubtype.TechnicalCategory2;
                case FoulSubtype.Disruptive:
                    return ActionSubtype.Disruptive;
                case FoulSubtype.DisruptiveShooting:
                    return ActionSubtype.DisruptiveShooting;
                case FoulSubtype.BenchTechnicalCategory1:
                    return ActionSubtype.BenchTechnicalCategory1;
                case FoulSubtype.CoachTechnicalCategory1:
                    return ActionSubtype.CoachTechnicalCategory1;
                default:
                    throw new ArgumentOutOfRangeException("value", value, $"Unexpected action type: {value}");
            }
        }

        /// <summary>
        /// Maps the number of free throws a foul awards, including the one-and-one case, onto the
        /// command enum. None is a real value here and is kept as None, not treated as missing.
        /// </summary>
        internal static Domain.Commands.Fouls.AwardedFreeThrows ToCommandAwardedFreeThrows(this QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels.Foul.AwardedFreeThrows value)
        {
            switch (value)
            {
                case QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels.Foul.AwardedFreeThrows.None:
                    return Domain.Commands.Fouls.AwardedFreeThrows.None;
                case QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels.Foul.AwardedFreeThrows.One:
                    return Domain.Commands.Fouls.AwardedFreeThrows.One;
                case QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels.Foul.AwardedFreeThrows.Two:
                    return Domain.Commands.Fouls.AwardedFreeThrows.Two;
                case QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels.Foul.AwardedFreeThrows.Three:
                    return Domain.Commands.Fouls.AwardedFreeThrows.Three;
                case QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels.Foul.AwardedFreeThrows.OneAndOne:
                    return Domain.Commands.Fouls.AwardedFreeThrows.OneAndOne;
                default:
                    throw new ArgumentOutOfRangeException("value", value, $"Unexpected type: {value}");
            }
        }

        /// <summary>
        /// Distinguishes "not stated" (null, kept null) from AwardedFreeThrows.None, which is a
        /// stated value and goes through the switch above.
        /// </summary>
        internal static Domain.Commands.Fouls.AwardedFreeThrows? ToCommandAwardedFreeThrows(this QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels.Foul.AwardedFreeThrows? awardedFreeThrows)
        {
            if (!awardedFreeThrows.HasValue)
            {
                return null;
            }

            return awardedFreeThrows.Value.ToCommandAwardedFreeThrows();
        }

        /// <summary>
        /// A null array gives null, not an empty array. A null element inside the array gives a
        /// null entry in the result, because the single-item converter below returns null for it.
        /// </summary>
        internal static StatisticianInfo[] ToCommandStatisticiansInfo(this GameSetup.StatisticiansInfo.StatisticianViewModel[] model)
        {
            if (model == null)
                return null;
            return model.Select(x => x.ToCommandStatisticianInfo()).ToArray();
        }

        internal static StatisticianInfo ToCommandStatisticianInfo(this GameSetup.StatisticiansInfo.StatisticianViewModel model)
        {
            // Null-tolerant: the role goes through ToCommandStatisticianRole. Id, role, name and
            // surname are passed in that order to the StatisticianInfo constructor.
            return model == null ? null : new StatisticianInfo(model.Id, model.Role.ToCommandStatisticianRole(), model.Name, model.Surname);
        }

        /// <summary>
        /// Private, used only by ToCommandGeneralGameInfo. Unknown is renamed to the command's
        /// Unspecified; Male and Female keep their names.
        /// </summary>
        private static Domain.Commands.Gender ToCommandGender(this Gender value)
        {
            switch (value)
            {
                case Gender.Unknown:
                    return Domain.Commands.Gender.Unspecified;
                case Gender.Male:
                    return Domain.Commands.Gender.Male;
                case Gender.Female:
                    return Domain.Commands.Gender.Female;
                default:
                    throw new ArgumentOutOfRangeException("value", value, $"Unexpected type: {value}");
            }
        }

        /// <summary>
        /// Maps the three kinds of person an action can refer to onto the command enum.
        /// ToAggregatorPersonRole below maps the same three members onto the aggregator enum, so a
        /// new role needs a case in both.
        /// </summary>
        internal static Domain.Commands.PersonRole ToCommandPersonRole(this PersonRole value)
        {
            switch (value)
            {
                case PersonRole.Player:
                    return Domain.Commands.PersonRole.Player;
                case PersonRole.TeamMember:
                    return Domain.Commands.PersonRole.TeamMember;
                case PersonRole.Official:
                    return Domain.Commands.PersonRole.Official;
                default:
                    throw new ArgumentOutOfRangeException("value", value, $"Unexpected type: {value}");
            }
        }

        /// <summary>
        /// Value must not be null, and neither may its Id, since neither is checked. Every field
        /// except the game number, the spectator count, the gender and the time zone is copied
        /// unchanged.
        /// </summary>
        internal static Domain.Commands.GeneralGameInfo ToCommandGeneralGameInfo(this GameSetup.GeneralGameInfo.GeneralGameInfoViewModel value)
        {
            // Surrounding whitespace is trimmed from the game number; a null number stays null.
            return new Domain.Commands.GeneralGameInfo
            {
                Id = value.Id.ToCommandId(),
                Number = value.Number?.Trim(),
                CompetitionName = value.CompetitionName,
                ScheduledOn = value.ScheduledOn,
                Country = value.Country,
                City = value.City,
                Venue = value.Venue,
                Court = value.Court,
                SpectatorsCount = value.SpectatorsCount ?? 0,
                VenueNameInternational = value.VenueNameInternational,
                CompetitionNameInternational = value.CompetitionNameInternational,
                LeagueAbbreviation = value.LeagueAbbrev,
                IsConferenceGame = value.IsConferenceGame,
                Gender = value.Gender.ToCommandGender(),
                IsNeutralVenue = value.IsNeutralVenue,
                GameType = value.GameType,
                CourtType = value.CourtType,
                TimeZone = DateTimeOffset.Now.Offset,
            };
        }

        /// <summary>
        /// A null position means no court location and gives null. Otherwise the area and the
        /// scoring points are always converted, and the coordinates are added only when both are
        /// present.
        /// </summary>
        internal static CourtLocationInfo ToCommandCourtLocationInfo(this ActionPositionViewModel viewModel)
        {
            if (viewModel == null)
            {
                return null;
            }

            // Both X and Y must be set to use the coordinate constructor. With X = 1.5 and Y
            // missing, the area-only constructor is chosen, and the lone X is dropped.
            return !viewModel.X.HasValue || !viewModel.Y.HasValue
                ? new CourtLocationInfo(viewModel.Area.ToCommandCourtArea(), viewModel.ScoringPoints.ToCommandScoringPointsDto())
                : new CourtLocationInfo(viewModel.X.Value, viewModel.Y.Value, viewModel.Area.ToCommandCourtArea(), viewModel.ScoringPoints.ToCommandScoringPointsDto());
        }

        /// <summary>
        /// Combines the screen's period and optional period time with a UTC timestamp that the
        /// caller supplies. Nothing in this method reads the clock.
        /// </summary>
        internal static Domain.Commands.InsertTime ToCommandInsertTime(this Match.InsertTime insertTime, DateTime insertTimeUtc)
        {
            return new Domain.Commands.InsertTime
            {
                ClockTime = new ClockTime(insertTime.PeriodTimeInMilliseconds?.Milliseconds(), insertTimeUtc),
                Period = new Domain.Commands.Period(insertTime.Period.Number, insertTime.Period.IsOvertime),
            };
        }

        /// <summary>
        /// Maps the three shirt sets onto the command enum, with Unknown kept as a real value
        /// rather than an error.
        /// </summary>
        internal static Domain.Commands.GameSetup.ShirtSet ToCommandShirtSet(this ShirtSet value)
        {
            switch (value)
            {
                case ShirtSet.Unknown:
                    return Domain.Commands.GameSetup.ShirtSet.Unknown;
                case ShirtSet.Home:
                    return Domain.Commands.GameSetup.ShirtSet.Home;
                case ShirtSet.Away:
                    return Domain.Commands.GameSetup.ShirtSet.Away;
                default:
                    throw new ArgumentOutOfRangeException("value", value, $"Unexpected type: {value}");
            }
        }

        /// <summary>
        /// A null list gives null. An official without a type in the list makes the whole
        /// conversion throw, so no partial array is returned.
        /// </summary>
        internal static Domain.Commands.GameSetup.Official[] ToCommandOfficials(this GameSetup.OfficialsInfo.OfficialViewModel[] value)
        {
            if (value == null)
            {
                return null;
            }

            return value.Select(x => x.ToCommandOfficial()).ToArray();
        }

        internal static Domain.Commands.GameSetup.Official ToCommandOfficial(this GameSetup.OfficialsInfo.OfficialViewModel viewModel)
        {
            // An official without a type is rejected with NotSupportedException. Team members in
            // the same situation get ArgumentException instead, so callers that catch these must
            // handle both types.
            if (!viewModel.OfficialType.HasValue)
            {
                throw new NotSupportedException("Official role not specified.");
            }
            // The second constructor argument is passed as 0 whatever the view model holds. The
            // type is mapped by ToCommandOfficialType only after the HasValue check above has
            // passed.
            return new Domain.Commands.GameSetup.Official(viewModel.Id.ToCommandId(),
                                                          0,
                                                          viewModel.ShirtNumber,
                                                          viewModel.Name,
                                                          viewModel.Surname,
                                                          viewModel.InternationalName,
                                                          viewModel.InternationalSurname,
                                                          viewModel.TvName,
                                                          viewModel.Nickname,
                                                          viewModel.Country,
                                                          viewModel.NamePronunciation,
                                                          viewModel.OfficialType.Value.ToCommandOfficialType(),
                                                          viewModel.IsActive);
        }

        /// <summary>
        /// A null team view model gives null. Otherwise every field is copied unchanged, except the
        /// team Id, which must be set, and the team advantage, which goes through the private
        /// mapper below.
        /// </summary>
        internal static TeamGeneralInfo ToCommandTeamGeneralInfo(this GameSetup.TeamInfo.GeneralTeamViewModel viewModel)
        {
            if (viewModel == null)
            {
                return null;
            }

            return new TeamGeneralInfo
            {
                TeamId = viewModel.TeamId.ToCommandId(),
                Name = viewModel.Name,
                ShortName = viewModel.ShortName,
                LongCode = viewModel.LongCode,
                ShortCode = viewModel.ShortCode,
                PrimaryColor = viewModel.PrimaryColor,
                SecondaryColor = viewModel.SecondaryColor,
                NameInternational = viewModel.NameInternational,
                ShortNameInternational = viewModel.ShortNameInternational,
                CodeInternational = viewModel.CodeInternational,
                Website = viewModel.Website,
                CompetitionWins = viewModel.CompetitionWins,
                CompetitionLosses = viewModel.CompetitionLosses,
                ConferenceWins = viewModel.ConferenceWins,
                ConferenceLosses = viewModel.ConferenceLosses,
                TeamAdvantage = viewModel.TeamAdvantage.ToCommandTeamAdvantage(),
                IsExhibitionGame = viewModel.IsExhibitionGame,
            };
        }

        /// <summary>
        /// Private, used only by ToCommandTeamGeneralInfo. Unknown, Home and Away keep their names;
        /// any other value throws.
        /// </summary>
        private static Domain.Commands.TeamAdvantage ToCommandTeamAdvantage(this TeamAdvantage value)
        {
            switch (value)
            {
                case TeamAdvantage.Unknown:
                    return Domain.Commands.TeamAdvantage.Unknown;
                case TeamAdvantage.Home:
                    return Domain.Commands.TeamAdvantage.Home;
                case TeamAdvantage.Away:
                    return Domain.Commands.TeamAdvantage.Away;
                default:
                    throw new ArgumentOutOfRangeException("value", value, $"Unexpected type: {value}");
            }
        }

        /// <summary>
        /// A null view model gives null. The two flags are passed positionally, backup computer
        /// first and capture of the backup log second, so their order must match the
        /// OperatingModeInfo constructor.
        /// </summary>
        internal static OperatingModeInfo ToCommandOperatingModeInfo(this GameSetup.OperatingMode.OperatingModeViewModel viewModel)
        {
            if (viewModel == null)
            {
                return null;
            }

            return new OperatingModeInfo(viewModel.IsBackupComputer, viewModel.IsCapturingBackupLog);
        }

        /// <summary>
        /// Unlike the official and statistician lists, a null sequence is not turned into null.
        /// LINQ's Select throws ArgumentNullException for it, and every member must also carry a
        /// type.
        /// </summary>
        internal static Domain.Commands.GameSetup.TeamMember[] ToCommandTeamMembers(this IEnumerable<GameSetup.TeamInfo.TeamMemberViewModel> viewModel)
        {
            return viewModel.Select(x => x.ToCommandTeamMember()).ToArray();
        }

        internal static Domain.Commands.GameSetup.TeamMember ToCommandTeamMember(this GameSetup.TeamInfo.TeamMemberViewModel viewModel)
        {
            // A member without a type stops the whole list conversion with ArgumentException.
            if (!viewModel.Type.HasValue)
            {
                throw new ArgumentException("Team member type not specified.");
            }
            // As with officials, the second argument is passed as 0. The type is mapped by
            // ToCommandTeamMemberType, and License is the last positional argument.
            return new Domain.Commands.GameSetup.TeamMember(viewModel.Id.ToCommandId(),
                                                            0,
                                                            viewModel.Type.Value.ToCommandTeamMemberType(),
                                                            viewModel.Name,
                                                            viewModel.Surname,
                                                            viewModel.InternationalName,
                                                            viewModel.InternationalSurname,
                                                            viewModel.TvName,
                                                            viewModel.Nickname,
                                                            viewModel.Country,
                                                            viewModel.NamePronunciation,
                                                            viewModel.IsActive,
                                                            viewModel.License);
        }

        /// <summary>
        /// Has no null check: a null array throws ArgumentNullException from Select, and a null
        /// element throws when ToCommandPlayer reads its Id.
        /// </summary>
        internal static Domain.Commands.GameSetup.Player[] ToCommandPlayers(this GameSetup.TeamInfo.PlayerViewModel[] viewModel)
        {
            return viewModel.Select(x => x.ToCommandPlayer()).ToArray();
        }

        /// <summary>
        /// Fills in defaults for values the screen can leave empty: a missing playing number
        /// becomes -1 and a missing position becomes an empty string. Gender and date of birth
        /// become text, and all other fields are copied unchanged.
        /// </summary>
        internal static Domain.Commands.GameSetup.Player ToCommandPlayer(this GameSetup.TeamInfo.PlayerViewModel viewModel)
        {
            return new Domain.Commands.GameSetup.Player
            {
                Id = viewModel.Id.ToCommandId(),
                Pno = viewModel.PlayingNumber ?? -1,
                Name = viewModel.Name,
                Surname = viewModel.Surname,
                InternationalName = viewModel.InternationalName,
                InternationalSurname = viewModel.InternationalSurname,
                Position = viewModel.Position ?? string.Empty,
                ShirtNumber = viewModel.ShirtNumber,
                IsCaptain = viewModel.IsCaptain,
                IsActive = viewModel.IsActive,
                Height = viewModel.Height,
                Classification = viewModel.Classification,
                Gender = viewModel.Gender?.ToString().ToUpper(),
                TvName = viewModel.TvName,
                Dob = viewModel.Dob?.ToString("yyyy-MM-dd", System.Globalization.DateTimeFormatInfo.InvariantInfo),
                Nickname = viewModel.Nickname,
                NationalityCodeIoc = viewModel.NationalityCodeIoc,
                NamePronunciation = viewModel.NamePronunciation,
                ScoreboardName = viewModel.ScoreboardName,
                NationalityCode = viewModel.NationalityCode,
                Nationality = viewModel.Nationality,
                Year = viewModel.Year.ToCommandPlayerYear(),
                SportClass = viewModel.SportClass,
                License = viewModel.License,
            };
        }

        /// <summary>
        /// Private, used only by ToCommandPlayer. NotSpecified is a real value and maps to the
        /// command's NotSpecified; only values outside the five named ones throw.
        /// </summary>
        private static Domain.Commands.GameSetup.PlayerYear ToCommandPlayerYear(this PlayerYear value)
        {
            switch (value)
            {
                case PlayerYear.NotSpecified:
                    return QuadeTra.LiveStats.Basketball.Domain.Commands.GameSetup.PlayerYear.NotSpecified;
                case PlayerYear.Freshman:
                    return QuadeTra.LiveStats.Basketball.Domain.Commands.GameSetup.PlayerYear.Freshman;
                case PlayerYear.Sophomore:
                    return QuadeTra.LiveStats.Basketball.Domain.Commands.GameSetup.PlayerYear.Sophomore;
                case PlayerYear.Junior:
                    return QuadeTra.LiveStats.Basketball.Domain.Commands.GameSetup.PlayerYear.Junior;
                case PlayerYear.Senior:
                    return QuadeTra.LiveStats.Basketball.Domain.Commands.GameSetup.PlayerYear.Senior;
                default:
                    throw new ArgumentOutOfRangeException("value", value, $"Unexpected type: {value}");
            }
        }

        /// <summary>
        /// Builds the foul-tracking reference from a person's role and Id, giving null for a null
        /// person. Unlike the command converters, the role maps to the aggregator's own PersonRole
        /// enum.
        /// </summary>
        internal static Aggregators.Common.FoulTracking.PersonReference ToAggregatorPersonReference(this PersonViewModelBase person)
        {
            if (person == null)
            {
                return null;
            }

            return new Aggregators.Common.FoulTracking.PersonReference
            {
                Role = ToAggregatorPersonRole(person.Role),
                PersonId = person.Id
            };
        }

        /// <summary>
        /// Mirrors ToCommandPersonRole member for member. Its exception names only the parameter
        /// and does not carry the value or a message.
        /// </summary>
        private static Aggregators.Common.FoulTracking.PersonRole ToAggregatorPersonRole(this PersonRole role)
        {
            switch (role)
            {
                case PersonRole.Player: return Aggregators.Common.FoulTracking.PersonRole.Player;
                case PersonRole.TeamMember: return Aggregators.Common.FoulTracking.PersonRole.TeamMember;
                case PersonRole.Official: return Aggregators.Common.FoulTracking.PersonRole.Official;
                default: throw new ArgumentOutOfRangeException(nameof(role));
            }
        }
    }
}
