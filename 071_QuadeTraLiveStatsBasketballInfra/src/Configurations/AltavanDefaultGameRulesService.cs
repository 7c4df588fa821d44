/*
 * Fills a game setup's existing rules object with this league's defaults: clock and break lengths,
 * foul limits, timeout options, and the allowed numbers of officials and team staff. SetDefaults
 * writes the fixed values first. It then calls ApplyGenderDefaults with the setup's gender, which
 * sets the period count, period length and team-foul thresholds. ApplyGenderDefaults is public, so
 * it can be run on its own to reapply only the gender-dependent part. Only indoor courts are
 * offered.
 */
using System;
using System.Collections.Generic;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.Hubs;
using QuadeTra.LiveStats.Basketball.Hubs.GameSetup;
using QuadeTra.LiveStats.Basketball.Hubs.GameSetup.GameRules;
using QuadeTra.LiveStats.Basketball.Hubs.GameSetup.TeamInfo;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels.TimeOut;
using QuadeTra.LiveStats.Utils.Extensions;

namespace QuadeTra.LiveStats.Basketball.Infrastructure.ALTAVAN.Configurations
{
    public class AltavanDefaultGameRulesService : IDefaultGameRulesService
    {
        public void SetDefaults(GameSetupViewModel gameSetupViewModel)
        {
            // Rules is filled in place, not created here. A null Rules therefore fails with
            // ArgumentException before anything is written.
            if (gameSetupViewModel.Rules == null)
            {
                throw new ArgumentException("Rules property cannot be null!", nameof (gameSetupViewModel));
            }

            var rules = gameSetupViewModel.Rules;

            // All lengths are stored as int milliseconds. For example, 25 s gives 25000 and 15
            // minutes gives 900000, both well within int range.
            rules.ShotClockLengthInMilliseconds = (int) TimeSpan.FromSeconds(25).TotalMilliseconds;
            rules.OverTimePeriodLengthInMilliseconds = (int)5.Minutes().TotalMilliseconds;
            rules.BreakHalfLengthInMilliseconds = (int)15.Minutes().TotalMilliseconds;
            rules.BreakPeriodLengthInMilliseconds = (int)75.Seconds().TotalMilliseconds;

            rules.FoulsPerPlayerPerGame = 5;
            rules.FoulsTechnical = 2;

            rules.TimeoutCountingStyle = TimeoutCountingStyleDto.TotalTakenDuringGame;
            rules.AvailableTimeoutTypes = new List<TimeOutSubtype> { TimeOutSubtype.Full, TimeOutSubtype.FiftySecond, TimeOutSubtype.TeamTimeout30Seconds };

            // Each entry pairs an official type with two counts passed to OfficialsCardinality.
            // Referee gets (1, 1) and Umpire (0, 2), while ScoreKeeper and StatsOperator get zero
            // for both.
            rules.OfficialCardinalities = new[]
            {
                new OfficialsCardinality(OfficialTypeDto.Referee, 1, 1),
                new OfficialsCardinality(OfficialTypeDto.Umpire, 0, 2),
                new OfficialsCardinality(OfficialTypeDto.ScoreKeeper, 0, 0),
                new OfficialsCardinality(OfficialTypeDto.StatsOperator, 0, 0)
            };

            rules.TeamStaffCardinalities = new[]
            {
                new TeamStaffCardinality(TeamMemberTypeDto.Coach, 1, 1),
                new TeamStaffCardinality(TeamMemberTypeDto.Assistant, 0, 2)
            };

            // Runs last, so the gender-specific values are written on top of the fixed ones.
            // GeneralInfo must be non-null here, or this line throws.
            ApplyGenderDefaults(rules, gameSetupViewModel.GeneralInfo.Gender);
        }

        public void ApplyGenderDefaults(GameRulesViewModel rules, Gender gender)
        {
            // Genders other than Male and Female leave the period and team-foul settings
            // untouched, so they keep whatever values they already held.
            if (gender == Gender.Male)
            {
                // Two 20-minute periods give 40 minutes of regulation play, the same total as the
                // female branch's four 10-minute periods.
                rules.NumberOfPeriods = 2;
                rules.PeriodLengthInMilliseconds = (int)(20.Minutes().TotalMilliseconds);
                rules.NumberOfTeamFoulsBeforeOneAndOne = 6;
                rules.FoulsPerTeamBeforeBonus = 9;
            }
            else if (gender == Gender.Female)
            {
                rules.NumberOfPeriods = 4;
                rules.PeriodLengthInMilliseconds = (int)(10.Minutes().TotalMilliseconds);
                rules.NumberOfTeamFoulsBeforeOneAndOne = 0;
                rules.FoulsPerTeamBeforeBonus = 4;
            }
        }

        /// <summary>
        /// The gender argument is not consulted. Every gender gets the same single indoor court
        /// type, in a new array on each call.
        /// </summary>
        public CourtTypeDto[] GetSupportedCourtTypes(Gender gender)
        {
            return new [] {CourtTypeDto.Indoor};
        }
    }
}
