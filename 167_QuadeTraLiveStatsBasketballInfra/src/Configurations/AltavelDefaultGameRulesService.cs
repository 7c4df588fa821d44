/*
 * Fills a game setup's rules with this league's defaults and reports which court types it
 * supports. SetDefaults writes every rule value in place on the Rules object that the caller
 * passes in; no state is kept between calls.
 */
using System;
using System.Collections.Generic;

using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Enums.ActionResultSubType;
using QuadeTra.LiveStats.Basketball.Hubs.GameSetup;
using QuadeTra.LiveStats.Basketball.Hubs.GameSetup.GameRules;
using QuadeTra.LiveStats.Basketball.Hubs.GameSetup.TeamInfo;

namespace QuadeTra.LiveStats.Basketball.Infrastructure.ALTAVEL.Configurations
{
    /// <summary>
    /// Service to apply default game rules.
    /// </summary>
    public class AltavelDefaultGameRulesService : IDefaultGameRulesService
    {
        /// <summary>
        /// Sets the defaults.
        /// </summary>
        /// <exception cref="ArgumentException">Rules property cannot be null!</exception>
        /// <param name="gameSetupViewModel">The <see cref="GameSetupViewModel"/>.<see cref="GameRulesViewModel"/></param>
        public void SetDefaults(GameSetupViewModel gameSetupViewModel)
        {
            // Rules is edited in place rather than replaced, so a missing Rules object is rejected
            // before any value is written, leaving the view model unchanged.
            if (gameSetupViewModel.Rules == null) throw new ArgumentException("Rules property cannot be null!", nameof(gameSetupViewModel));
            var gameRulesViewModel = gameSetupViewModel.Rules;
            gameRulesViewModel.NumberOfPeriods = 4;
            // Durations are stored as whole milliseconds: 10 minutes gives 600000, overtime 5
            // minutes gives 300000, the 25-second shot clock gives 25000 and each 2-minute break
            // gives 120000. All of these fit easily in an int.
            gameRulesViewModel.PeriodLengthInMilliseconds = (int)TimeSpan.FromMinutes(10).TotalMilliseconds;
            gameRulesViewModel.OverTimePeriodLengthInMilliseconds = (int)TimeSpan.FromMinutes(5).TotalMilliseconds;
            gameRulesViewModel.ShotClockLengthInMilliseconds = (int)TimeSpan.FromSeconds(25).TotalMilliseconds;
            gameRulesViewModel.BreakHalfLengthInMilliseconds = (int)TimeSpan.FromMinutes(2).TotalMilliseconds;
            gameRulesViewModel.BreakPeriodLengthInMilliseconds = (int)TimeSpan.FromMinutes(2).TotalMilliseconds;
            gameRulesViewModel.FoulsPerPlayerPerGame = 5;
            gameRulesViewModel.FoulsPerTeamBeforeBonus = 4;
            gameRulesViewModel.FoulsTechnical = 2;
            gameRulesViewModel.NumberOfTeamFoulsBeforeOneAndOne = 0;
            // Timeouts are counted per period at 2 each. The per-half limits (2 then 3) and the
            // single overtime timeout are filled in as well, so switching the counting style still
            // finds values set.
            gameRulesViewModel.TimeoutCountingStyle = TimeoutCountingStyleDto.Periods;
            gameRulesViewModel.MaxTimeoutsCountPeriod1 = 2;
            gameRulesViewModel.MaxTimeoutsCountPeriod2 = 2;
            gameRulesViewModel.MaxTimeoutsCountPeriod3 = 2;
            gameRulesViewModel.MaxTimeoutsCountPeriod4 = 2;
            gameRulesViewModel.MaxTimeoutsCountHalf1 = 2;
            gameRulesViewModel.MaxTimeoutsCountHalf2 = 3;
            gameRulesViewModel.MaxTimeoutsCountOvertime = 1;
            // A new list replaces any earlier choice, so only the regular and full coach timeouts
            // are offered after defaults are applied.
            gameRulesViewModel.AvailableTimeoutTypes = new List<Hubs.Match.ActionLogging.ActionViewModels.TimeOut.TimeOutSubtype>
            {
               Hubs.Match.ActionLogging.ActionViewModels.TimeOut.TimeOutSubtype.CoachRegular,
               Hubs.Match.ActionLogging.ActionViewModels.TimeOut.TimeOutSubtype.CoachFull
            };
            // Each entry pairs a role with two counts. For example, the shot clock operator gets 0
            // and 2, while the unknown-type official is fixed at 1 and 1.
            gameRulesViewModel.OfficialCardinalities = new[]
            {
                new OfficialsCardinality(OfficialTypeDto.Unknown, 1, 1),
                new OfficialsCardinality(OfficialTypeDto.ScoreKeeper, 0, 1),
                new OfficialsCardinality(OfficialTypeDto.Timekeeper, 0, 1),
                new OfficialsCardinality(OfficialTypeDto.ShotClockOperator, 0, 2)
            };
            gameRulesViewModel.TeamStaffCardinalities = new[]
            {
                new TeamStaffCardinality(TeamMemberTypeDto.HeadCoach, 1, 1),
                new TeamStaffCardinality(TeamMemberTypeDto.AssistantCoach, 0, 2),
            };

        }

        /// <summary>
        /// Applies the gender defaults.
        /// </summary>
        /// <param name="rules">The <see cref="GameRulesViewModel"/></param>
        /// <param name="gender">The <see cref="Gender"/></param>
        public void ApplyGenderDefaults(GameRulesViewModel rules, Gender gender)
        {
        }

        /// <summary>
        /// The gender argument is not consulted, and each call builds a new one-element array.
        /// </summary>
        public CourtTypeDto[] GetSupportedCourtTypes(Gender gender)
        {
            return new[] { CourtTypeDto.Standard };
        }

    }
}
