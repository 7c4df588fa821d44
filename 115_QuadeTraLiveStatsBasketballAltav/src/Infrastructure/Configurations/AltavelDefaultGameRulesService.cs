/*
 * Fills an existing game-setup rules object with fixed defaults: four 10-minute periods, a
 * 25-second shot clock, timeout limits, allowed timeout types and official and staff counts. The
 * gender hook changes nothing, and the only court type offered is the full court.
 */
using System;
using System.Collections.Generic;
using QuadeTra.LiveStats.Basketball.Hubs.GameSetup;
using QuadeTra.LiveStats.Basketball.Hubs.GameSetup.GameRules;
using QuadeTra.LiveStats.Basketball.Hubs.GameSetup.TeamInfo;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels.TimeOut;
using QuadeTra.LiveStats.Basketball.DataContracts;

namespace QuadeTra.LiveStats.Basketball.Altavel.WinDesktopApp.Infrastructure.Configurations
{
	public class AltavelDefaultGameRulesService : IDefaultGameRulesService
	{
		public void SetDefaults(GameSetupViewModel gameSetupViewModel)
		{
			// Only a null Rules is reported with this exception; a null gameSetupViewModel fails
			// on this property access with a NullReferenceException instead.
			if (gameSetupViewModel.Rules == null)
			{
				throw new ArgumentException("Rules property cannot be null!", "gameSetupViewModel");
			}
			
			// Every value below is written into this existing object rather than a new one, so
			// anything already holding it sees the defaults.
			var rules = gameSetupViewModel.Rules;

			rules.NumberOfPeriods = 4;
			// Durations are stored as int milliseconds, for example 10 minutes gives 600000 and 25
			// seconds gives 25000, all well inside int range.
			rules.PeriodLengthInMilliseconds = (int)TimeSpan.FromMinutes(10).TotalMilliseconds;
			rules.OverTimePeriodLengthInMilliseconds = (int)TimeSpan.FromMinutes(5).TotalMilliseconds;
			rules.ShotClockLengthInMilliseconds = (int)TimeSpan.FromSeconds(25).TotalMilliseconds;
			rules.BreakHalfLengthInMilliseconds = (int)TimeSpan.FromMinutes(2).TotalMilliseconds;
			rules.BreakPeriodLengthInMilliseconds = (int)TimeSpan.FromMinutes(2).TotalMilliseconds;
			rules.FoulsPerPlayerPerGame = 5;
			rules.FoulsPerTeamBeforeBonus = 4;
			rules.FoulsTechnical = 2;
			rules.NumberOfTeamFoulsBeforeOneAndOne = 0;
			// Per-period and per-half maximums are all set here, whatever the counting style.
			rules.TimeoutCountingStyle = TimeoutCountingStyleDto.Static;
			rules.MaxTimeoutsCountPeriod1 = 2;
			rules.MaxTimeoutsCountPeriod2 = 2;
			rules.MaxTimeoutsCountPeriod3 = 2;
			rules.MaxTimeoutsCountPeriod4 = 2;
			rules.MaxTimeoutsCountHalf1 = 2;
			rules.MaxTimeoutsCountHalf2 = 3;
			rules.MaxTimeoutsCountOvertime = 1;

			// A new list is built on each call and replaces whatever list was there before.
			rules.AvailableTimeoutTypes = new List<TimeOutSubtype>
			{
				TimeOutSubtype.FullOfficialTimeout,
				TimeOutSubtype.TelevisionTimeOut
			};

			rules.OfficialCardinalities = new[]
			{
				new OfficialsCardinality(OfficialTypeDto.Referee, 1, 1),
				new OfficialsCardinality(OfficialTypeDto.ScorerAssistant, 0, 1),
				new OfficialsCardinality(OfficialTypeDto.ScoreBoardOperator, 0, 1),
				new OfficialsCardinality(OfficialTypeDto.ShotClockOperator, 0, 2)
			};

			rules.TeamStaffCardinalities = new[]
			{
				new TeamStaffCardinality(TeamMemberTypeDto.Coach, 1, 1),
				new TeamStaffCardinality(TeamMemberTypeDto.AssistantCoach, 0, 2)
			};
		}

		/// <summary>
		/// Intentionally empty, so the rules come out the same for every gender.
		/// </summary>
		public void ApplyGenderDefaults(GameRulesViewModel rules, Gender gender)
		{
		}

		/// <summary>
		/// Returns a new single-element array on each call, whatever the gender.
		/// </summary>
		public CourtTypeDto[] GetSupportedCourtTypes(Gender gender)
		{
			return new[] { CourtTypeDto.FullCourt };
		}
	}
}
