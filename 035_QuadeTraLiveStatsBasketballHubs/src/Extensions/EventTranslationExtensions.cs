/*
 * Converts data-contract values into hub view-model types, and into domain command and
 * local-storage enums, through static extension methods that share no state and need no call
 * order. Most methods are one-to-one enum switches. The few that build objects (game rules,
 * licence details, relative position, foul notation) call the simpler mappers or split flag values
 * themselves. Handling of unexpected input differs by method: most throw, the two foul-notation
 * mappers fall back to a default value, and the game-rules and licence builders return an empty
 * result for a null DTO.
 */
using System;
using System.Linq;
using QuadeTra.LiveStats.Basketball.Domain.Commands;
using QuadeTra.LiveStats.Basketball.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.DataContracts;
using DomainMatchStartDelayReason = QuadeTra.LiveStats.Basketball.Domain.Commands.MatchStartDelayReason;
using DomainMatchInterruptionReason = QuadeTra.LiveStats.Basketball.Domain.Commands.MatchInterruptionReason;
using DomainLocation = QuadeTra.LiveStats.Basketball.Domain.Commands.Location;
using DomainTeamId = QuadeTra.LiveStats.Basketball.Domain.Commands.TeamId;
using DomainStatisticianRole = QuadeTra.LiveStats.Basketball.Domain.Commands.StatisticianRole;
using DomainCourtArea = QuadeTra.LiveStats.Basketball.Domain.Commands.CourtArea;
using DomainScoringPoints = QuadeTra.LiveStats.Basketball.Domain.Commands.ScoringPoints;
using DomainRelativeOrder = QuadeTra.LiveStats.Basketball.Domain.Commands.RelativeOrder;
using QuadeTra.LiveStats.Basketball.Hubs.Match;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels.HeadCoachChallenge;
using HeadCoachChallengeOutcomeDto = QuadeTra.LiveStats.Basketball.DataContracts.HeadCoachChallengeOutcomeDto;
using TeamAdvantageDto = QuadeTra.LiveStats.Basketball.DataContracts.Events.TeamAdvantageDto;
using TeamAdvantage = QuadeTra.LiveStats.Basketball.Hubs.GameSetup.TeamInfo.TeamAdvantage;
using Gender = QuadeTra.LiveStats.Basketball.Hubs.GameSetup.TeamInfo.Gender;
using GenderDto = QuadeTra.LiveStats.Basketball.DataContracts.Events.GenderDto;
using FieldGoalSubtype = QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels.Shots.FieldGoalSubtype;
using ShotTypeDto = QuadeTra.LiveStats.Basketball.DataContracts.ShotTypeDto;
using QuadeTra.LiveStats.Basketball.LocalStorage;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels.Turnover;
using TurnoverSubtype = QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels.Turnover.TurnoverSubtype;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels.JumpBall;
using JumpBallSituationReason = QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels.JumpBall.JumpBallSituationReason;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels.TimeOut;
using TimeOutSubtype = QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels.TimeOut.TimeOutSubtype;
using ActionSubtypeDto = QuadeTra.LiveStats.Basketball.DataContracts.ActionSubtypeDto;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels;
using ActionViewModels = QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels;
using PersonRoleDto = QuadeTra.LiveStats.Basketball.DataContracts.PersonRoleDto;
using QuadeTra.LiveStats.Basketball.Hubs.GameSetup.TeamInfo;
using PlayerYear = QuadeTra.LiveStats.Basketball.Hubs.GameSetup.TeamInfo.PlayerYear;
using PlayerYearDto = QuadeTra.LiveStats.Basketball.DataContracts.Events.PlayerYearDto;
using QuadeTra.LiveStats.Hubs.Game.Models;
using QuadeTra.LiveStats.Hubs.Licensing.Models;
using QuadeTra.LiveStats.Basketball.Hubs.GameSetup;
using QuadeTra.LiveStats.Basketball.Hubs.GameSetup.GameRules;
using DomainOfficialType = QuadeTra.LiveStats.Basketball.Domain.Commands.GameSetup.OfficialType;
using DomainTeamMemberType = QuadeTra.LiveStats.Basketball.Domain.Commands.GameSetup.TeamMemberType;
using FlagsNotationType = QuadeTra.LiveStats.Basketball.Aggregators.Common.FoulTracking.FoulNotationType;
using FlagsNotationFreeThrowsCount = QuadeTra.LiveStats.Basketball.Aggregators.Common.FoulTracking.FoulNotationFreeThrowsCount;
using FoulNotationTypeViewModel = QuadeTra.LiveStats.Basketball.Hubs.Match.FoulNotationTypeViewModel;

namespace QuadeTra.LiveStats.Basketball.Hubs.Extensions
{
    /// <summary>
    /// Each member depends only on its arguments. Nothing is cached or kept between calls, so the
    /// methods can be called in any order.
    /// </summary>
    internal static class EventTranslationExtensions
    {
        /// <summary>
        /// Builds the hub's clock view from an action's time info. GameTime is optional: when it is
        /// null, the null-conditional yields null and PeriodTimeInMilliseconds stays null, so a
        /// missing clock reading is not reported as zero.
        /// </summary>
        internal static InGameTimeViewModel ToHubInGameTime(this GameActionTimeInfoDto dto)
        {
            // The double TotalMilliseconds is cast to int?, which drops any fraction toward zero.
            // For example, a GameTime of 7 min 12.3456 s gives 432345.6 ms and is stored as
            // 432345.
            return new InGameTimeViewModel
            {
                Period = new Match.Period(dto.Period),
                PeriodTimeInMilliseconds = (int?)dto.GameTime?.TotalMilliseconds,
                ActualTimeUtc = dto.ActualTimeUtc
            };
        }

        /// <summary>
        /// Copies the court coordinates, area and point value unchanged, with no conversion or
        /// range check, so the view model keeps whatever X/Y scale the DTO uses.
        /// </summary>
        internal static ActionPositionViewModel ToHubActionPosition(this CourtLocationInfoDto dto)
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
        /// Copies the four identifiers into the game-setup IdViewModel. ToHubId below does the same
        /// for the match IdViewModel, a different type, so callers must pick the method whose
        /// target type they need.
        /// </summary>
        internal static GameSetup.IdViewModel ToHubSetupId(this QuadeTra.LiveStats.Basketball.DataContracts.Id value)
        {
            return new GameSetup.IdViewModel
            {
                LiveStatsId = value.LiveStatsId,
                QuadeTraId = value.QuadeTraId,
                StatsEngineId = value.StatsEngineId,
                StatsEngineExternalId = value.StatsEngineExternalId
            };
        }

        /// <summary>
        /// Match-side twin of ToHubSetupId: same four fields but a different target type. A change
        /// to the Id contract has to be mirrored in both methods.
        /// </summary>
        internal static Match.IdViewModel ToHubId(this DataContracts.Id value)
        {
            return new Match.IdViewModel
            {
                LiveStatsId = value.LiveStatsId,
                QuadeTraId = value.QuadeTraId,
                StatsEngineId = value.StatsEngineId,
                StatsEngineExternalId = value.StatsEngineExternalId
            };
        }

        /// <summary>
        /// Flattens the rules DTO into the view model, turning every TimeSpan into whole
        /// milliseconds. A null DTO yields a view model with that type's own defaults instead of
        /// throwing.
        /// </summary>
        internal static GameRulesViewModel ToHubGameRules(this GameRulesInfoDto dto)
        {
            if (dto == null)
                return new GameRulesViewModel();

            // Each (int) cast drops the fractional part of TotalMilliseconds: a 10-minute
            // PeriodLength gives 600000 and a 24-second shot clock gives 24000. Spans up to
            // int.MaxValue milliseconds, about 24.8 days, fit the int fields.
            // AvailableTimeoutTypes must be non-null, since Select on null throws
            // ArgumentNullException. ToList runs ToHubTimeOutType on every entry right here, so
            // one subtype other than Full, Short, Commercial or Officials makes this whole call
            // throw NotSupportedException.
            return new GameRulesViewModel()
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
                AvailableTimeoutTypes = dto.AvailableTimeoutTypes.Select(ToHubTimeOutType).ToList(),
                NumberOfTeamFoulsBeforeOneAndOne = dto.NumberOfTeamFoulsBeforeOneAndOne
            };
        }

        /// <summary>
        /// Maps the three known advantage values one to one. Any other numeric value, such as one
        /// cast from an int, throws NotSupportedException naming the value.
        /// </summary>
        internal static TeamAdvantage ToHubTeamAdvantage(this TeamAdvantageDto value)
        {
            return value switch
            {
                TeamAdvantageDto.Unknown => TeamAdvantage.Unknown,
                TeamAdvantageDto.Home => TeamAdvantage.Home,
                TeamAdvantageDto.Away => TeamAdvantage.Away,
                _ => throw new NotSupportedException($"Unexpected Team Advantage value encountered: {value}.")
            };
        }

        /// <summary>
        /// GenderDto.Unspecified becomes Gender.Unknown, the only arm whose names differ. Unlike
        /// most hub mappers here, an unlisted value throws ArgumentOutOfRangeException rather than
        /// NotSupportedException, so callers catching failures must expect both exception types.
        /// </summary>
        internal static Gender ToHubGender(this GenderDto value)
        {
            return value switch
            {
                GenderDto.Unspecified => Gender.Unknown,
                GenderDto.Male => Gender.Male,
                GenderDto.Female => Gender.Female,
                _ => throw new ArgumentOutOfRangeException(nameof(value), value, null)
            };
        }

        /// <summary>
        /// Maps each shot type to the field-goal subtype of the same meaning; FadeawayJumpShot
        /// lands on FadeAwayJumpShot, which differs only in casing. A shot type that has no arm
        /// here throws NotSupportedException when translated.
        /// </summary>
        internal static FieldGoalSubtype ToHubFieldGoalSubtype(this ShotTypeDto value)
        {
            return value switch
            {
                ShotTypeDto.None => FieldGoalSubtype.None,
                ShotTypeDto.Dunk => FieldGoalSubtype.Dunk,
                ShotTypeDto.Layup => FieldGoalSubtype.Layup,
                ShotTypeDto.JumpShot => FieldGoalSubtype.JumpShot,
                ShotTypeDto.AlleyOop => FieldGoalSubtype.AlleyOop,
                ShotTypeDto.FloatingJumpShot => FieldGoalSubtype.FloatingJumpShot,
                ShotTypeDto.FadeawayJumpShot => FieldGoalSubtype.FadeAwayJumpShot,
                ShotTypeDto.TurnaroundJumpShot => FieldGoalSubtype.TurnaroundJumpShot,
                ShotTypeDto.StepBackJumpShot => FieldGoalSubtype.StepBackJumpShot,
                ShotTypeDto.PullUpJumpShot => FieldGoalSubtype.PullUpJumpShot,
                ShotTypeDto.HookShot => FieldGoalSubtype.HookShot,
                ShotTypeDto.DrivingLayup => FieldGoalSubtype.DrivingLayup,
                ShotTypeDto.WrongBasket => FieldGoalSubtype.WrongBasket,
                ShotTypeDto.ReverseLayup => FieldGoalSubtype.ReverseLayup,
                ShotTypeDto.EuroStep => FieldGoalSubtype.EuroStep,
                ShotTypeDto.AlleyOopDunk => FieldGoalSubtype.AlleyOopDunk,
                ShotTypeDto.TipInDunk => FieldGoalSubtype.TipInDunk,
                ShotTypeDto.TipInLayup => FieldGoalSubtype.TipInLayup,
                _ => throw new NotSupportedException($"Unexpected Shot type encountered: {value}.")
            };
        }

        /// <summary>
        /// Converts the aggregator's free-throw count to the hub-side count enum. Unlike most enum
        /// mappers in this class, it never throws: any value outside None, Cancelled, One, Two and
        /// Three becomes None.
        /// </summary>
        internal static FoulNotationFreeThrowsCount ToHubSimplifiedFoulFreeThrowsCount(this FlagsNotationFreeThrowsCount awardedNotationFreeThrows)
        {
            return awardedNotationFreeThrows switch
            {
                FlagsNotationFreeThrowsCount.None => FoulNotationFreeThrowsCount.None,
                FlagsNotationFreeThrowsCount.Cancelled => FoulNotationFreeThrowsCount.Cancelled,
                FlagsNotationFreeThrowsCount.One => FoulNotationFreeThrowsCount.One,
                FlagsNotationFreeThrowsCount.Two => FoulNotationFreeThrowsCount.Two,
                FlagsNotationFreeThrowsCount.Three => FoulNotationFreeThrowsCount.Three,
                _ => FoulNotationFreeThrowsCount.None
            };
        }

        /// <summary>
        /// Splits the aggregator's notation value into a foul type and a circled marker, the two
        /// constructor arguments of FoulNotationTypeViewModel. Circled is combined with a type as a
        /// bit, so it is removed before the type is matched and tested on its own afterwards.
        /// </summary>
        internal static FoulNotationTypeViewModel ToHubFoulNotationType(this FlagsNotationType flagsNotationType)
        {
            var mask = FlagsNotationType.Circled;

            // Clearing Circled with & ~mask leaves only the other bits. So Technical | Circled
            // matches the Technical arm below and the circled argument comes out true, while plain
            // Technical gives the same type with false.
            var withoutMask = flagsNotationType & ~mask;

            // The switch needs an exact match, so a value with two type bits set at once, or any
            // unlisted value, maps to FoulNotationType.Unknown instead of throwing.
            return new FoulNotationTypeViewModel(
                withoutMask switch
                {
                    FlagsNotationType.Personal => FoulNotationType.Personal,
                    FlagsNotationType.Technical => FoulNotationType.Technical,
                    FlagsNotationType.Unsportsmanlike => FoulNotationType.Unsportsmanlike,
                    FlagsNotationType.Disqualifying => FoulNotationType.Disqualifying,
                    FlagsNotationType.Bench => FoulNotationType.Bench,
                    FlagsNotationType.Coach => FoulNotationType.Coach,
                    FlagsNotationType.GameDisqualification => FoulNotationType.GameDisqualification,
                    FlagsNotationType.Fighting => FoulNotationType.Fighting,
                    FlagsNotationType.Disruptive => FoulNotationType.Disruptive,
                    FlagsNotationType.Flagrant => FoulNotationType.Flagrant,
                    FlagsNotationType.BenchDisqualifying => FoulNotationType.BenchDisqualifying,
                    _ => FoulNotationType.Unknown
                },
                (flagsNotationType & FlagsNotationType.Circled) == FlagsNotationType.Circled
                );
        }

        /// <summary>
        /// Maps the action-logging person role one to one. Any value other than Player, TeamMember
        /// or Official throws NotSupportedException.
        /// </summary>
        internal static Match.ActionLogging.PersonRole ToHubPersonRole(this PersonRoleDto dto)
        {
            return dto switch
            {
                PersonRoleDto.Player => Match.ActionLogging.PersonRole.Player,
                PersonRoleDto.TeamMember => Match.ActionLogging.PersonRole.TeamMember,
                PersonRoleDto.Official => Match.ActionLogging.PersonRole.Official,
                _ => throw new NotSupportedException($"Unexpected Time-Out type encountered: {dto}.")
            };
        }

        /// <summary>
        /// Accepts only the four time-out members of the shared ActionSubtypeDto enum. Every other
        /// member, None included, throws. ToHubGameRules runs each available time-out type through
        /// this method.
        /// </summary>
        internal static TimeOutSubtype ToHubTimeOutType(this ActionSubtypeDto dto)
        {
            return dto switch
            {
                ActionSubtypeDto.Full => TimeOutSubtype.Full,
                ActionSubtypeDto.Short => TimeOutSubtype.Short,
                ActionSubtypeDto.Commercial => TimeOutSubtype.Commercial,
                ActionSubtypeDto.Officials => TimeOutSubtype.Officials,
                _ => throw new NotSupportedException($"Unexpected Time-Out type encountered: {dto}.")
            };
        }

        /// <summary>
        /// ActionSubtypeDto is one enum shared by fouls, turnovers, time-outs and jump balls, and
        /// each mapper here accepts only its own subset. Offensive, for example, is valid both here
        /// and in ToHubTurnoverSubtype, giving a foul subtype in one and a turnover subtype in the
        /// other, while Full throws here. DoublePersonal is the only arm whose target name differs:
        /// it becomes FoulSubtype.Double.
        /// </summary>
        internal static ActionViewModels.Foul.FoulSubtype ToHubFoulSubtype(this ActionSubtypeDto value)
        {
            // None passes through as FoulSubtype.None. A foul subtype added to the contract needs
            // an arm here, or translating it throws NotSupportedException.
            return value switch
            {
                ActionSubtypeDto.None => ActionViewModels.Foul.FoulSubtype.None,
                ActionSubtypeDto.Offensive => ActionViewModels.Foul.FoulSubtype.Offensive,
                ActionSubtypeDto.Shooting => ActionViewModels.Foul.FoulSubtype.Shooting,
                ActionSubtypeDto.NonShooting => ActionViewModels.Foul.FoulSubtype.NonShooting,
                ActionSubtypeDto.Technical => ActionViewModels.Foul.FoulSubtype.Technical,
                ActionSubtypeDto.TechnicalLifting => ActionViewModels.Foul.FoulSubtype.TechnicalLifting,
                ActionSubtypeDto.Unsportsmanlike => ActionViewModels.Foul.FoulSubtype.Unsportsmanlike,
                ActionSubtypeDto.UnsportsmanlikeShooting => ActionViewModels.Foul.FoulSubtype.UnsportsmanlikeShooting,
                ActionSubtypeDto.Disqualifying => ActionViewModels.Foul.FoulSubtype.Disqualifying,
                ActionSubtypeDto.DisqualifyingShooting => ActionViewModels.Foul.FoulSubtype.DisqualifyingShooting,
                ActionSubtypeDto.BenchTechnical => ActionViewModels.Foul.FoulSubtype.BenchTechnical,
                ActionSubtypeDto.CoachTechnical => ActionViewModels.Foul.FoulSubtype.CoachTechnical,
                ActionSubtypeDto.BenchTechnicalCategory1 => ActionViewModels.Foul.FoulSubtype.BenchTechnicalCategory1,
                ActionSubtypeDto.CoachTechnicalCategory1 => ActionViewModels.Foul.FoulSubtype.CoachTechnicalCategory1,
                ActionSubtypeDto.CoachDisqualifying => ActionViewModels.Foul.FoulSubtype.CoachDisqualifying,
                ActionSubtypeDto.ThrowIn => ActionViewModels.Foul.FoulSubtype.ThrowIn,
                ActionSubtypeDto.Fighting => ActionViewModels.Foul.FoulSubtype.Fighting,
                ActionSubtypeDto.FightingActiveInvolvement => ActionViewModels.Foul.FoulSubtype.FightingActiveInvolvement,
                ActionSubtypeDto.FightingLeavingBenchArea => ActionViewModels.Foul.FoulSubtype.FightingLeavingBenchArea,
                ActionSubtypeDto.Personal => ActionViewModels.Foul.FoulSubtype.Personal,
                ActionSubtypeDto.LooseBall => ActionViewModels.Foul.FoulSubtype.LooseBall,
                ActionSubtypeDto.DoublePersonal => ActionViewModels.Foul.FoulSubtype.Double,
                ActionSubtypeDto.Flagrant1 => ActionViewModels.Foul.FoulSubtype.Flagrant1,
                ActionSubtypeDto.Flagrant2 => ActionViewModels.Foul.FoulSubtype.Flagrant2,
                ActionSubtypeDto.ClassATechnical => ActionViewModels.Foul.FoulSubtype.ClassATechnical,
                ActionSubtypeDto.ClassACoachTechnical => ActionViewModels.Foul.FoulSubtype.ClassACoachTechnical,
                ActionSubtypeDto.ClassABenchTechnical => ActionViewModels.Foul.FoulSubtype.ClassABenchTechnical,
                ActionSubtypeDto.ClassBTechnical => ActionViewModels.Foul.FoulSubtype.ClassBTechnical,
                ActionSubtypeDto.ClassBCoachTechnical => ActionViewModels.Foul.FoulSubtype.ClassBCoachTechnical,
                ActionSubtypeDto.ClassBBenchTechnical => ActionViewModels.Foul.FoulSubtype.ClassBBenchTechnical,
                ActionSubtypeDto.AdministrativeTechnical => ActionViewModels.Foul.FoulSubtype.AdministrativeTechnical,
                ActionSubtypeDto.DoubleTechnical => ActionViewModels.Foul.FoulSubtype.DoubleTechnical,
                ActionSubtypeDto.DoubleCoachTechnical => ActionViewModels.Foul.FoulSubtype.DoubleCoachTechnical,
                ActionSubtypeDto.DoubleBenchTechnical => ActionViewModels.Foul.FoulSubtype.DoubleBenchTechnical,
                ActionSubtypeDto.Flagrant2Technical => ActionViewModels.Foul.FoulSubtype.Flagrant2Technical,
                ActionSubtypeDto.ContactDeadBallTechnical => ActionViewModels.Foul.FoulSubtype.ContactDeadBallTechnical,
                ActionSubtypeDto.IndirectCoachTechnical => ActionViewModels.Foul.FoulSubtype.IndirectCoachTechnical,
                ActionSubtypeDto.DirectCoachTechnical => ActionViewModels.Foul.FoulSubtype.DirectCoachTechnical,
                ActionSubtypeDto.PlayerTechnical => ActionViewModels.Foul.FoulSubtype.PlayerTechnical,
                ActionSubtypeDto.Intentional => ActionViewModels.Foul.FoulSubtype.Intentional,
                ActionSubtypeDto.DelayHuddlesBenchTechnical => ActionViewModels.Foul.FoulSubtype.DelayHuddlesBenchTechnical,
                ActionSubtypeDto.DelayCourtNotReadyBenchTechnical => ActionViewModels.Foul.FoulSubtype.DelayCourtNotReadyBenchTechnical,
                ActionSubtypeDto.DelayBoundaryPlaneBenchTechnical => ActionViewModels.Foul.FoulSubtype.DelayBoundaryPlaneBenchTechnical,
                ActionSubtypeDto.DelayInterferingWithBallBenchTechnical => ActionViewModels.Foul.FoulSubtype.DelayInterferingWithBallBenchTechnical,
                ActionSubtypeDto.FakingBeingFouledBenchTechnical => ActionViewModels.Foul.FoulSubtype.FakingBeingFouledBenchTechnical,
                ActionSubtypeDto.ExcessiveTimeoutTechnical => ActionViewModels.Foul.FoulSubtype.ExcessiveTimeoutTechnical,
                ActionSubtypeDto.TooManyPlayersParticipatingTechnical => ActionViewModels.Foul.FoulSubtype.TooManyPlayersParticipatingTechnical,
                ActionSubtypeDto.Flagrant => ActionViewModels.Foul.FoulSubtype.Flagrant,
                ActionSubtypeDto.FlagrantShooting => ActionViewModels.Foul.FoulSubtype.FlagrantShooting,
                ActionSubtypeDto.TechnicalCategory1 => ActionViewModels.Foul.FoulSubtype.TechnicalCategory1,
                ActionSubtypeDto.TechnicalCategory2 => ActionViewModels.Foul.FoulSubtype.TechnicalCategory2,
                ActionSubtypeDto.Disruptive => ActionViewModels.Foul.FoulSubtype.Disruptive,
                ActionSubtypeDto.DisruptiveShooting => ActionViewModels.Foul.FoulSubtype.DisruptiveShooting,
                _ => throw new NotSupportedException($"Unexpected Foul type encountered: {value}.")
            };
        }

        /// <summary>
        /// Turnover subset of ActionSubtypeDto. None maps to TurnoverSubtype.None, so an
        /// unspecified turnover passes, but foul-only, time-out and jump-ball-reason members throw
        /// NotSupportedException. Offensive and JumpBall here produce turnover subtypes, separate
        /// from the foul subtype and the jump-ball reasons drawn from the same source enum.
        /// </summary>
        internal static TurnoverSubtype ToHubTurnoverSubtype(this ActionSubtypeDto value)
        {
            return value switch
            {
                ActionSubtypeDto.None => TurnoverSubtype.None,
                ActionSubtypeDto.OffensiveGoalTending => TurnoverSubtype.OffensiveGoalTending,
                ActionSubtypeDto.BallHandling => TurnoverSubtype.BallHandling,
                ActionSubtypeDto.BadPass => TurnoverSubtype.BadPass,
                ActionSubtypeDto.OverAndBack => TurnoverSubtype.OverAndBack,
                ActionSubtypeDto.BackCourt => TurnoverSubtype.BackCourt,
                ActionSubtypeDto.DoubleDribble => TurnoverSubtype.DoubleDribble,
                ActionSubtypeDto.OutofBounds => TurnoverSubtype.OutofBounds,
                ActionSubtypeDto.Travel => TurnoverSubtype.Travel,
                ActionSubtypeDto.ShotClock => TurnoverSubtype.ShotClock,
                ActionSubtypeDto.Offensive => TurnoverSubtype.Offensive,
                ActionSubtypeDto.Sec3 => TurnoverSubtype.Sec3,
                ActionSubtypeDto.Sec5 => TurnoverSubtype.Sec5,
                ActionSubtypeDto.Sec8 => TurnoverSubtype.Sec8,
                ActionSubtypeDto.Sec24 => TurnoverSubtype.Sec24,
                ActionSubtypeDto.Other => TurnoverSubtype.Other,
                ActionSubtypeDto.LostBall => TurnoverSubtype.LostBall,
                ActionSubtypeDto.PlayerOutOfBounds => TurnoverSubtype.PlayerOutOfBounds,
                ActionSubtypeDto.Dribbling => TurnoverSubtype.Dribbling,
                ActionSubtypeDto.JumpBall => TurnoverSubtype.JumpBall, 
                ActionSubtypeDto.Sec10BackCourt => TurnoverSubtype.Sec10BackCourt,
                ActionSubtypeDto.LaneViolation => TurnoverSubtype.LaneViolation,
                _ => throw new NotSupportedException($"Unexpected Turnover type encountered: {value}.")
            };
        }

        /// <summary>
        /// Jump-ball subset of ActionSubtypeDto. There is no None arm, so unlike the foul and
        /// turnover mappers, None throws NotSupportedException here; only the six listed reasons
        /// translate.
        /// </summary>
        internal static JumpBallSituationReason ToHubJumpBallSituationReason(this ActionSubtypeDto value)
        {
            return value switch
            {
                ActionSubtypeDto.HeldBall => JumpBallSituationReason.HeldBall,
                ActionSubtypeDto.LodgedBall => JumpBallSituationReason.LodgedBall,
                ActionSubtypeDto.ContestedRebound => JumpBallSituationReason.ContestedRebound,
                ActionSubtypeDto.OutOfBoundsRebound => JumpBallSituationReason.OutOfBoundsRebound,
                ActionSubtypeDto.OutOfBoundsLooseBall => JumpBallSituationReason.OutOfBoundsLooseBall,
                ActionSubtypeDto.BlockTieUp => JumpBallSituationReason.BlockTieUp,
                _ => throw new NotSupportedException($"Unexpected Jump Ball situation reason encountered: {value}.")
            };
        }

        /// <summary>
        /// Maps NotSpecified and the four class years one to one. Anything else throws
        /// NotSupportedException.
        /// </summary>
        internal static PlayerYear ToHubPlayerYear(this PlayerYearDto value)
        {
            return value switch
            {
                PlayerYearDto.NotSpecified => PlayerYear.NotSpecified,
                PlayerYearDto.Freshman => PlayerYear.Freshman,
                PlayerYearDto.Sophomore => PlayerYear.Sophomore,
                PlayerYearDto.Junior => PlayerYear.Junior,
                PlayerYearDto.Senior => PlayerYear.Senior,
                _ => throw new NotSupportedException($"Unexpected timeout counting style type encountered: {value}.")
            };
        }

        /// <summary>
        /// Accepts only Unsuccessful and Successful; any other value throws NotSupportedException
        /// naming it.
        /// </summary>
        internal static HeadCoachChallengeOutcome ToHubChallengeOutcome(this HeadCoachChallengeOutcomeDto outcome)
        {
            return outcome switch
            {
                HeadCoachChallengeOutcomeDto.Unsuccessful => HeadCoachChallengeOutcome.Unsuccessful,
                HeadCoachChallengeOutcomeDto.Successful => HeadCoachChallengeOutcome.Successful,
                _ => throw new NotSupportedException($"Unexpected challenge outcome encountered: {outcome}.")
            };
        }

        /// <summary>
        /// Nullable front for the overload below. A null DTO returns null without throwing. A
        /// non-null value is unwrapped by ?. and passed to the non-nullable overload, which
        /// overload resolution selects because the unwrapped operand is the plain enum, so this
        /// method does not call itself.
        /// </summary>
        internal static HeadCoachChallengeSubType? ToHubChallengeSubtype(this HeadCoachChallengeSubTypeDto? challengedActionType)
        {
            return challengedActionType?.ToHubChallengeSubtype();
        }

        /// <summary>
        /// Maps each challenged action type one to one. An unlisted value throws
        /// NotSupportedException, which the nullable overload passes straight on to its caller.
        /// </summary>
        internal static HeadCoachChallengeSubType ToHubChallengeSubtype(this HeadCoachChallengeSubTypeDto challengedActionType)
        {
            return challengedActionType switch
            {
                HeadCoachChallengeSubTypeDto.GameOrShotClock => HeadCoachChallengeSubType.GameOrShotClock,
                HeadCoachChallengeSubTypeDto.TwoPoints => HeadCoachChallengeSubType.TwoPoints,
                HeadCoachChallengeSubTypeDto.ThreePoints => HeadCoachChallengeSubType.ThreePoints,
                HeadCoachChallengeSubTypeDto.FreeThrowShooter => HeadCoachChallengeSubType.FreeThrowShooter,
                HeadCoachChallengeSubTypeDto.OutOfBounds => HeadCoachChallengeSubType.OutOfBounds,
                HeadCoachChallengeSubTypeDto.Foul => HeadCoachChallengeSubType.Foul,
                HeadCoachChallengeSubTypeDto.GoalTendingOrBasketInterference => HeadCoachChallengeSubType.GoalTendingOrBasketInterference,
                HeadCoachChallengeSubTypeDto.InvolvementInActOfViolence => HeadCoachChallengeSubType.InvolvementInActOfViolence,
                HeadCoachChallengeSubTypeDto.Possession => HeadCoachChallengeSubType.Possession,
                HeadCoachChallengeSubTypeDto.BackcourtViolation => HeadCoachChallengeSubType.BackcourtViolation,
                _ => throw new NotSupportedException($"Unexpected challenged action type encountered: {challengedActionType}.")
            };
        }

        /// <summary>
        /// Builds licence details from optional options. For a null DTO it returns a fresh
        /// LicenseDetailedInfo with nothing assigned, so Name, Key, IsPersonal and LicenseOptions
        /// keep that type's own defaults.
        /// </summary>
        internal static LicenseDetailedInfo ToHubLicenseDetailedInfo(this LicenseOptionsDto? optionsDto)
        {
            var hubOptions = new LicenseDetailedInfo();

            if (optionsDto == null)
                return hubOptions;

            // Metadata may be null on its own. Then Name and Key become null and IsPersonal falls
            // back to false through ??, while the option flags below are still copied.
            hubOptions.Name = optionsDto.Metadata?.LicenseName;
            hubOptions.Key = optionsDto.Metadata?.LicenseKey;
            hubOptions.IsPersonal = optionsDto.Metadata?.IsPersonalLicense ?? false;

            // Flags are copied by matching name with one exception: the hub's
            // AllowEditPlayerExtendedInfo is fed from the DTO's AllowEditingPlayerDetails, so
            // renaming either property means checking this line.
            hubOptions.LicenseOptions = new QuadeTra.LiveStats.Hubs.Licensing.Models.LicenseOptions()
            {
                AllowChangeRulesets = optionsDto.AllowChangeRulesets,
                TurnoverLocationRequired = optionsDto.TurnoverLocationRequired,
                FoulLocationRequired = optionsDto.FoulLocationRequired,
                ApplyAutoTeamReboundsForFreeThrows = optionsDto.ApplyAutoTeamReboundsForFreeThrows,
                ApplyAutoDeadReboundsForFreeThrows = optionsDto.ApplyAutoDeadReboundsForFreeThrows,
                IncludeFreeThrowsAsSecondChancePoints = optionsDto.IncludeFreeThrowsAsSecondChancePoints,
                IncludeFreeThrowsAsPointsFromTurnovers = optionsDto.IncludeFreeThrowsAsPointsFromTurnovers,
                IncludeFreeThrowsAsFastBreakPoints = optionsDto.IncludeFreeThrowsAsFastBreakPoints,
                SetBoxScore = optionsDto.SetBoxScore,
                AllowChangeEfficiencyDisplay = optionsDto.AllowChangeEfficiencyDisplay,
                ChangeReportLanguage = optionsDto.ChangeReportLanguage,
                ChangeReportPack = optionsDto.ChangeReportPack,
                NameDisplayInternationalFormat = optionsDto.NameDisplayInternationalFormat,
                Scoreboard = optionsDto.Scoreboard,
                Tvfeed = optionsDto.Tvfeed,
                AllowUnregisteredPlayers = optionsDto.AllowUnregisteredPlayers,
                AllowEditingPlayers = optionsDto.AllowEditingPlayers,
                AllowAddingPlayers = optionsDto.AllowAddingPlayers,
                AllowEditingOfficials = optionsDto.AllowEditingOfficials,
                AllowAddingOfficials = optionsDto.AllowAddingOfficials,
                AllowEditingGameDetails = optionsDto.AllowEditingGameDetails,
                AllowEditPlayerExtendedInfo = optionsDto.AllowEditingPlayerDetails,
                ShowEfficiency = optionsDto.ShowEfficiency,
                AllowInstantMessaging = optionsDto.AllowInstantMessaging
            };

            return hubOptions;
        }

        /// <summary>
        /// A Completed match needs finishState to be either Regular or Early. Any other finish
        /// state fails both guards and falls to the default arm, which throws
        /// ArgumentOutOfRangeException. The finish state is read only for Completed and ignored for
        /// every other match state.
        /// </summary>
        internal static GameState ToHubGameState(this MatchStateDto value, FinishStateDto finishState)
        {
            // Several states are renamed on the hub side: PreGame becomes SetupCompleted, InGame
            // becomes InProgress and Cancelled becomes Abandoned. Arms are tried top to bottom,
            // but each pattern matches a distinct state, so their order only matters for the two
            // guarded Completed arms.
            return value switch
            {
                MatchStateDto.NotStarted => GameState.NotStarted,
                MatchStateDto.PreGame => GameState.SetupCompleted,
                MatchStateDto.InGame => GameState.InProgress,
                MatchStateDto.Finished => GameState.Finished,
                MatchStateDto.Completed when finishState == FinishStateDto.Regular => GameState.Completed,
                MatchStateDto.Completed when finishState == FinishStateDto.Early => GameState.EndedEarly,
                MatchStateDto.Cancelled => GameState.Abandoned,
                _ => throw new ArgumentOutOfRangeException(nameof(value), value, null)
            };
        }

        /// <summary>
        /// Pairs the referenced action id with its order converted to the domain enum. The order
        /// conversion throws ArgumentOutOfRangeException for anything but Before or After, so no
        /// position is built from an unknown order.
        /// </summary>
        internal static GameActionRelativePosition ToCommandGameActionRelativePosition(this GameActionRelativePositionDto value)
        {
            return new GameActionRelativePosition(value.GameActionId, value.Order.ToCommandRelativeOrder());
        }

        /// <summary>
        /// The ToCommand methods produce domain command values, and an unlisted input throws
        /// ArgumentOutOfRangeException carrying the value and a message naming it. Delay reasons
        /// map one to one, with Unspecified passing through.
        /// </summary>
        internal static DomainMatchStartDelayReason ToCommandMatchStartDelayReason(this MatchStartDelayReasonDto value)
        {
            return value switch
            {
                MatchStartDelayReasonDto.Unspecified => DomainMatchStartDelayReason.Unspecified,
                MatchStartDelayReasonDto.TeamLate => DomainMatchStartDelayReason.TeamLate,
                MatchStartDelayReasonDto.PreviousGame => DomainMatchStartDelayReason.PreviousGame,
                MatchStartDelayReasonDto.Early => DomainMatchStartDelayReason.Early,
                MatchStartDelayReasonDto.Equipment => DomainMatchStartDelayReason.Equipment,
                MatchStartDelayReasonDto.Venue => DomainMatchStartDelayReason.Venue,
                MatchStartDelayReasonDto.Weather => DomainMatchStartDelayReason.Weather,
                MatchStartDelayReasonDto.Spectator => DomainMatchStartDelayReason.Spectator,
                MatchStartDelayReasonDto.Medical => DomainMatchStartDelayReason.Medical,
                _ => throw new ArgumentOutOfRangeException(nameof(value), value, $"Unexpected type: {value}")
            };
        }
        
        /// <summary>
        /// Interruption reasons map one to one with Unspecified passing through. The set differs
        /// from the delay reasons: PlayUnderReview appears here, while TeamLate, PreviousGame and
        /// Early do not.
        /// </summary>
        internal static DomainMatchInterruptionReason ToCommandMatchInterruptionReason(this MatchInterruptionReasonDto value)
        {
            return value switch
            {
                MatchInterruptionReasonDto.Unspecified => DomainMatchInterruptionReason.Unspecified,
                MatchInterruptionReasonDto.Equipment => DomainMatchInterruptionReason.Equipment,
                MatchInterruptionReasonDto.Weather => DomainMatchInterruptionReason.Weather,
                MatchInterruptionReasonDto.Venue => DomainMatchInterruptionReason.Venue,
                MatchInterruptionReasonDto.Spectator => DomainMatchInterruptionReason.Spectator,
                MatchInterruptionReasonDto.Medical => DomainMatchInterruptionReason.Medical,
                MatchInterruptionReasonDto.PlayUnderReview => DomainMatchInterruptionReason.PlayUnderReview,
                _ => throw new ArgumentOutOfRangeException(nameof(value), value, $"Unexpected type: {value}")
            };
        }

        /// <summary>
        /// Same three locations as ToCommandLocation below, but into the local-storage enum. Both
        /// methods switch on LocationDto, so a new LocationDto value needs an arm in each.
        /// </summary>
        internal static QuadeTra.LiveStats.Basketball.LocalStorage.Location ToLocalStorageLocation(this LocationDto value)
        {
            return value switch
            {
                LocationDto.Right => QuadeTra.LiveStats.Basketball.LocalStorage.Location.Right,
                LocationDto.Left => QuadeTra.LiveStats.Basketball.LocalStorage.Location.Left,
                LocationDto.Undefined => QuadeTra.LiveStats.Basketball.LocalStorage.Location.Undefined,
                _ => throw new ArgumentOutOfRangeException(nameof(value), value, $"Unexpected type: {value}")
            };
        }
        
        internal static DomainLocation ToCommandLocation(this LocationDto value)
        {
            // Domain counterpart of ToLocalStorageLocation. Undefined passes through rather than
            // throwing.
            return value switch
            {
                LocationDto.Right => DomainLocation.Right,
                LocationDto.Left => DomainLocation.Left,
                LocationDto.Undefined => DomainLocation.Undefined,
                _ => throw new ArgumentOutOfRangeException(nameof(value), value, $"Unexpected type: {value}")
            };
        }
        
        /// <summary>
        /// Team2 is listed before Team1, but arm order has no effect because each arm matches one
        /// distinct constant. Unspecified passes through instead of throwing.
        /// </summary>
        internal static DomainTeamId ToCommandTeamId(this TeamIdDto value)
        {
            return value switch
            {
                TeamIdDto.Team2 => DomainTeamId.Team2,
                TeamIdDto.Team1 => DomainTeamId.Team1,
                TeamIdDto.Unspecified => DomainTeamId.Unspecified,
                _ => throw new ArgumentOutOfRangeException(nameof(value), value, $"Unexpected type: {value}")
            };
        }

        /// <summary>
        /// Only Opertator and Caller are accepted; any other role throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        internal static DomainStatisticianRole ToCommandStatisticianRole(this StatisticianRoleDto value)
        {
            return value switch
            {
                StatisticianRoleDto.Opertator => DomainStatisticianRole.Opertator,
                StatisticianRoleDto.Caller => DomainStatisticianRole.Caller,
                _ => throw new ArgumentOutOfRangeException(nameof(value), value, $"Unexpected type: {value}")
            };
        }

        /// <summary>
        /// Maps each court zone one to one, including Undefined and BackCourt, so an action without
        /// a zone still translates. Only a value outside these fourteen throws.
        /// </summary>
        internal static DomainCourtArea ToCommandCourtArea(this CourtAreaDto value)
        {
            return value switch
            {
                CourtAreaDto.Undefined => DomainCourtArea.Undefined,
                CourtAreaDto.UnderBasket => DomainCourtArea.UnderBasket,
                CourtAreaDto.InThePaint => DomainCourtArea.InThePaint,
                CourtAreaDto.InsideRightWing => DomainCourtArea.InsideRightWing,
                CourtAreaDto.InsideRight => DomainCourtArea.InsideRight,
                CourtAreaDto.InsideCenter => DomainCourtArea.InsideCenter,
                CourtAreaDto.InsideLeft => DomainCourtArea.InsideLeft,
                CourtAreaDto.InsideLeftWing => DomainCourtArea.InsideLeftWing,
                CourtAreaDto.OutsideRightWing => DomainCourtArea.OutsideRightWing,
                CourtAreaDto.OutsideRight => DomainCourtArea.OutsideRight,
                CourtAreaDto.OutsideCenter => DomainCourtArea.OutsideCenter,
                CourtAreaDto.OutsideLeft => DomainCourtArea.OutsideLeft,
                CourtAreaDto.OutsideLeftWing => DomainCourtArea.OutsideLeftWing,
                CourtAreaDto.BackCourt => DomainCourtArea.BackCourt,
                _ => throw new ArgumentOutOfRangeException(nameof(value), value, $"Unexpected type: {value}")
            };
        }
        
        /// <summary>
        /// Only Two and Three are accepted. Any other ScoringPointsDto value throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        internal static DomainScoringPoints ToCommandScoringPointsDto(this ScoringPointsDto value)
        {
            return value switch
            {
                ScoringPointsDto.Two => DomainScoringPoints.Two,
                ScoringPointsDto.Three => DomainScoringPoints.Three,
                _ => throw new ArgumentOutOfRangeException(nameof(value), value, $"Unexpected type: {value}")
            };
        }
        
        /// <summary>
        /// ToCommandGameActionRelativePosition relies on this method. It accepts only After and
        /// Before and throws for anything else.
        /// </summary>
        internal static DomainRelativeOrder ToCommandRelativeOrder(this RelativeOrderDto value)
        {
            return value switch
            {
                RelativeOrderDto.After => DomainRelativeOrder.After,
                RelativeOrderDto.Before => DomainRelativeOrder.Before,
                _ => throw new ArgumentOutOfRangeException(nameof(value), value, $"Unexpected type: {value}")
            };
        }
        
        /// <summary>
        /// Maps each official role one to one, keeping Umpire, Umpire1 and Umpire2 as separate
        /// domain values rather than merging them.
        /// </summary>
        internal static DomainOfficialType ToCommandOfficialType(this OfficialTypeDto value)
        {
            return value switch
            {
                OfficialTypeDto.Umpire => DomainOfficialType.Umpire,
                OfficialTypeDto.Commissioner => DomainOfficialType.Commissioner,
                OfficialTypeDto.TechnicalDelegate => DomainOfficialType.TechnicalDelegate,
                OfficialTypeDto.Umpire2 => DomainOfficialType.Umpire2,
                OfficialTypeDto.Umpire1 => DomainOfficialType.Umpire1,
                OfficialTypeDto.Referee => DomainOfficialType.Referee,
                OfficialTypeDto.Scorekeeper => DomainOfficialType.Scorekeeper,
                OfficialTypeDto.AsstScorekeeper => DomainOfficialType.AsstScorekeeper,
                OfficialTypeDto.Timekeeper => DomainOfficialType.Timekeeper,
                OfficialTypeDto.ShotClockOperator => DomainOfficialType.ShotClockOperator,
                _ => throw new ArgumentOutOfRangeException(nameof(value), value, $"Unexpected type: {value}")
            };
        }

        /// <summary>
        /// Maps the four team-member kinds one to one. Any other value throws
        /// ArgumentOutOfRangeException naming it.
        /// </summary>
        internal static DomainTeamMemberType ToCommandTeamMemberType(this TeamMemberTypeDto value)
        {
            return value switch

            {
                TeamMemberTypeDto.AssistantCoach => DomainTeamMemberType.AssistantCoach,
                TeamMemberTypeDto.Coach => DomainTeamMemberType.Coach,
                TeamMemberTypeDto.AccompanyingDelegationMember => DomainTeamMemberType.AccompanyingDelegationMember,
                TeamMemberTypeDto.PlayerAsCoach => DomainTeamMemberType.PlayerAsCoach,
                _ => throw new ArgumentOutOfRangeException(nameof(value), value, $"Unexpected type: {value}")
            };
        }
    }
}
