/*
 * Converts data-contract DTOs for game time, court location and game rules into the view models
 * the hubs use. TimeSpan durations become int millisecond counts by casting TotalMilliseconds,
 * which drops any fractional part. Timeout subtypes pass through a private switch that rejects
 * values it does not know. A null location DTO gives a null view model, while null game rules give
 * a default view model.
 */
using System.Linq;

using QuadeTra.LiveStats.Basketball.Altavel.DataContracts;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.Altavel.Hubs.Match;
using QuadeTra.LiveStats.Basketball.Altavel.Hubs.Match.ActionLogging.ActionViewModels;
using QuadeTra.LiveStats.Basketball.Altavel.Hubs.Match.ActionLogging.ActionViewModels.TimeOut;
using QuadeTra.LiveStats.Basketball.Altavel.Hubs.GameSetup.GameRules;

namespace QuadeTra.LiveStats.Basketball.Altavel.Hubs.Extensions
{
    internal static class DtoExtensions
    {
        /// <summary>
        /// A game time of 7 minutes 30 seconds becomes PeriodTimeInMilliseconds 450000. The period
        /// number is wrapped in a Period object, and the UTC wall-clock time is copied unchanged.
        /// </summary>
        public static InGameTimeViewModel ToViewModel(this GameActionTimeInfoDto dto)
        {
            return new InGameTimeViewModel()
            {
                Period = new Period(dto.Period),
                PeriodTimeInMilliseconds = (int)dto.GameTime.TotalMilliseconds,
                ActualTimeUtc = dto.ActualTimeUtc,
            };
        }

        public static ActionPositionViewModel ToViewModel(this CourtLocationInfoDto dto)
        {
            // Returning null lets actions without a court position map straight through, so
            // callers must handle a null result.
            if (dto == null)
            {
                return null;
            }
            return new ActionPositionViewModel
            {
                X = dto.X,
                Y = dto.Y,
                Area = dto.Area,
                ScoringPoints = dto.Points
            };
        }

        public static GameRulesViewModel ToViewModel(this GameRulesInfoDto dto)
        {
            // Callers always get a non-null rules object, because missing rules fall back to
            // whatever defaults GameRulesViewModel sets itself.
            if(dto == null)
            {
                return new GameRulesViewModel();
            }

            // Each duration is converted the same way, so a 10-minute period becomes 600000.
            // AvailableTimeoutTypes is converted eagerly by ToList, so one unsupported subtype
            // throws here and no rules view model is returned.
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
                AvailableTimeoutTypes = dto.AvailableTimeoutTypes.Select(ToViewModelTimeOutSubType).ToList()
            };
        }

        /// <summary>
        /// Maps the four timeout subtypes one to one by name. Any other ActionSubtypeDto value
        /// reaches the default branch and throws NotSupportedException with the value in the
        /// message.
        /// </summary>
        private static TimeOutSubtype ToViewModelTimeOutSubType(this ActionSubtypeDto dto)
        {
            switch (dto)
            {
                case ActionSubtypeDto.Full:
                    return TimeOutSubtype.Full;
                case ActionSubtypeDto.Short:
                    return TimeOutSubtype.Short;
                case ActionSubtypeDto.Commercial:
                    return TimeOutSubtype.Commercial;
                case ActionSubtypeDto.Officials:
                    return TimeOutSubtype.Officials;
                default: throw new System.NotSupportedException($"Unexpected time out type encoutered: {dto}.");
            }
        }
    }
}
