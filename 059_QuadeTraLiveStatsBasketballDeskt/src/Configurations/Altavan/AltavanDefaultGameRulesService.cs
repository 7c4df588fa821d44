/*
 * Fills a game setup's rules view model with fixed defaults: shot clock, overtime and break
 * lengths, foul limits, per-team timeout counting, the allowed timeout kinds and count pairs for
 * officials and team staff. After that, SetDefaults passes the general info's gender to
 * ApplyGenderDefaults, which sets the period count, period length and team-foul thresholds.
 * ApplyGenderDefaults is public, so it can also be called on its own. GetSupportedCourtTypes
 * reports only full court, whatever the gender.
 */
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.Hubs.GameSetup;
using QuadeTra.LiveStats.Basketball.Hubs.GameSetup.GameRules;
using QuadeTra.LiveStats.Basketball.Hubs.GameSetup.TeamInfo;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels.TimeOut;
using QuadeTra.LiveStats.Utils.Extensions;
using System;
using System.Collections.Generic;

namespace QuadeTra.LiveStats.Basketball.DesktopApp.Configurations.Altavan
{
    public sealed class AltavanDefaultGameRulesService : IDefaultGameRulesService
    {
        public void SetDefaults(GameSetupViewModel gameSetupViewModel)
        {
            // The check comes before any property is written, so a missing Rules object leaves
            // nothing half-set.
            if (gameSetupViewModel.Rules == null)
            {
                throw new ArgumentException("Rules property cannot be null!", nameof(gameSetupViewModel));
            }

            GameRulesViewModel rules = gameSetupViewModel.Rules;
            // Durations are stored as int milliseconds; for example 25 seconds becomes 25000 and
            // 15 minutes becomes 900000, well inside int range.
            rules.ShotClockLengthInMilliseconds = (int)TimeSpan.FromSeconds(25).TotalMilliseconds;
            rules.OverTimePeriodLengthInMilliseconds = (int)5.Minutes().TotalMilliseconds;
            rules.BreakHalfLengthInMilliseconds = (int)15.Minutes().TotalMilliseconds;
            rules.BreakPeriodLengthInMilliseconds = (int)75.Seconds().TotalMilliseconds;
            rules.FoulsPerPlayerPerGame = 5;
            rules.FoulsTechnical = 2;
            rules.TimeoutCountingStyle = TimeoutCountingStyleDto.PerTeam;
            rules.AvailableTimeoutTypes = new List<TimeOutSubtype>
            {
                TimeOutSubtype.CoachToCoachTimeOut,
                TimeOutSubtype.Official,
                TimeOutSubtype.Full                
            };
            rules.OfficialCardinalities = new[]
            {
                new OfficialsCardinality(OfficialTypeDto.Referee, 1, 1),
                new OfficialsCardinality(OfficialTypeDto.Umpire, 0, 2),
                new OfficialsCardinality(OfficialTypeDto.ScorerScorekeeper, 0, 0),
                new OfficialsCardinality(OfficialTypeDto.Other, 0, 0),
            };
            rules.TeamStaffCardinalities = new[]
            {
                new TeamStaffCardinality(TeamMemberTypeDto.HeadCoach, 1, 1),
                new TeamStaffCardinality(TeamMemberTypeDto.AssistantCoach, 0, 2)
            };

            // This runs last and only touches the period and team-foul fields, none of which are
            // set above.
            ApplyGenderDefaults(rules, gameSetupViewModel.GeneralInfo.Gender);
        }

        public void ApplyGenderDefaults(GameRulesViewModel rules, Gender gender)
        {
            // A gender that is neither Male nor Female changes nothing here, so those four fields
            // keep their earlier values.
            if ((Gender.Male) == gender)
            {
                rules.NumberOfPeriods = 2;
                // 20 minutes is 1200000 ms; two such periods give 40 minutes, the same total as
                // four 10-minute periods in the other branch.
                rules.PeriodLengthInMilliseconds = (int)20.Minutes().TotalMilliseconds;
                rules.NumberOfTeamFoulsBeforeOneAndOne = 6;
                rules.FoulsPerTeamBeforeBonus = 9;
            }
            else if (Gender.Female == gender)
            {
                rules.NumberOfPeriods = 4;
                rules.PeriodLengthInMilliseconds = (int)10.Minutes().TotalMilliseconds;
                rules.NumberOfTeamFoulsBeforeOneAndOne = 0;
                rules.FoulsPerTeamBeforeBonus = 4;
            }
        }

        /// <summary>
        /// The gender argument is ignored, and each call returns a new one-element array.
        /// </summary>
        public CourtTypeDto[] GetSupportedCourtTypes(Gender gender) => new[] { CourtTypeDto.FullCourt };
    }
}
