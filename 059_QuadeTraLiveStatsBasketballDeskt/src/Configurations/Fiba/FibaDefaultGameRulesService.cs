/*
 * Fills a game setup's rules with FIBA-style defaults. SetDefaults checks that the rules object
 * exists. It then overwrites, in place, the period, break and shot clock lengths, the foul limits,
 * the timeout allowances and the allowed counts of officials and team staff. The gender hook
 * changes nothing, and every gender is offered only the main court type.
 */
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.Hubs.GameSetup;
using QuadeTra.LiveStats.Basketball.Hubs.GameSetup.GameRules;
using QuadeTra.LiveStats.Basketball.Hubs.GameSetup.TeamInfo;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels.TimeOut;
using System;
using System.Collections.Generic;

namespace QuadeTra.LiveStats.Basketball.DesktopApp.Configurations.Fiba
{
	public sealed class FibaDefaultGameRulesService : IDefaultGameRulesService
	{
		public void SetDefaults(GameSetupViewModel gameSetupViewModel)
		{
			// Rules must already exist because the values are written into that object rather than
			// replacing it. A null raises an ArgumentException that names the parameter.
			if (gameSetupViewModel.Rules == null)
			{
				throw new ArgumentException("Rules property cannot be null!", nameof(gameSetupViewModel));
			}
			var rules = gameSetupViewModel.Rules;
			rules.NumberOfPeriods = 4;
			// Durations are stored as int milliseconds, so 10 minutes gives 600000.
			rules.PeriodLengthInMilliseconds = (int)TimeSpan.FromMinutes(10).TotalMilliseconds;
			rules.OverTimePeriodLengthInMilliseconds = (int)TimeSpan.FromMinutes(5).TotalMilliseconds;
			rules.ShotClockLengthInMilliseconds = (int)TimeSpan.FromSeconds(25).TotalMilliseconds;
			rules.BreakHalfLengthInMilliseconds = (int)TimeSpan.FromMinutes(2).TotalMilliseconds;
			rules.BreakPeriodLengthInMilliseconds = (int)TimeSpan.FromMinutes(2).TotalMilliseconds;

			rules.FoulsPerPlayerPerGame = 5;
			rules.FoulsPerTeamBeforeBonus = 4;
			rules.FoulsTechnical = 2;
			rules.NumberOfTeamFoulsBeforeOneAndOne = 0;

			rules.TimeoutCountingStyle = TimeoutCountingStyleDto.StructuralTimeoutsCountPerHalf;
			rules.MaxTimeoutsCountPeriod1 = 2;
			rules.MaxTimeoutsCountPeriod2 = 2;
			rules.MaxTimeoutsCountPeriod3 = 2;
			rules.MaxTimeoutsCountPeriod4 = 2;
			rules.MaxTimeoutsCountHalf1 = 2;
			// The second half allows three timeouts against two in the first, and overtime allows
			// one.
			rules.MaxTimeoutsCountHalf2 = 3;
			rules.MaxTimeoutsCountOvertime = 1;
			rules.AvailableTimeoutTypes = new List<TimeOutSubtype> { TimeOutSubtype.Team, TimeOutSubtype.Team2 };
			// New arrays replace any earlier lists rather than merging with them.
			rules.OfficialCardinalities = new[]
			{
				new OfficialsCardinality(OfficialTypeDto.Referee, 1, 1),
				new OfficialsCardinality(OfficialTypeDto.FIBATimer, 0, 1),
				new OfficialsCardinality(OfficialTypeDto.ShotClockOperator, 0, 1),
				new OfficialsCardinality(OfficialTypeDto.Umpire, 0, 2),
			};
			rules.TeamStaffCardinalities = new[]
			{
				new TeamStaffCardinality(TeamMemberTypeDto.Coach, 1, 1),
				new TeamStaffCardinality(TeamMemberTypeDto.AssistantCoach, 0, 2),
			};
		}

		public void ApplyGenderDefaults(GameRulesViewModel rules, Gender gender)
		{
		}

		public CourtTypeDto[] GetSupportedCourtTypes(Gender gender) => new[] { CourtTypeDto.Main };
	}
}
