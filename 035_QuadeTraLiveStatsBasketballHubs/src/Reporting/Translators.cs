/*
 * Builds reporting-service play-by-play request models from hub view models. Both request builders
 * copy the fixture, language and name format, and validate the time range through
 * GetMatchTimeRange, so an invalid range throws before any model is returned.
 * ToPlayByPlayFilterModel collapses the eight play-by-play switches into a filter, using a preset
 * filter where the switches match it exactly.
 */
using QuadeTra.LiveStats.Basketball.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.PlayByPlay.Model;

namespace QuadeTra.LiveStats.Basketball.Hubs.Reporting
{
	public static class Translators
	{
		public static FilteredPlayByPlayRequestModel ToFilteredPlayByPlayRequestModel(this FilteredPlayByPlayRequestViewModel request, GameRulesInfoDto gameRules)
		{
			// A missing name format falls back to the enum's default value; a null configuration
			// leaves Filter null.
			return new FilteredPlayByPlayRequestModel
			{
				FixtureId = request.FixtureId,
				Language = request.Language,
				PersonNameFormat = request.PersonNameFormat ?? default(Basketball.DataContracts.NamesFormat),
				TimeRange = request.GetMatchTimeRange(gameRules),
				Filter = request.Configuration == null ? null : ToPlayByPlayFilterModel(request.Configuration)
			};
		}

		public static FilteredPlayByPlayRequestModel ToFilteredPlayByPlayScoringRequestModel(this ReportRequestViewModel request, GameRulesInfoDto gameRules)
		{
			// The filter is fixed to made free throws, two-pointers and three-pointers; no other
			// flag is set here.
			return new FilteredPlayByPlayRequestModel
			{
				FixtureId = request.FixtureId,
				Language = request.Language,
				PersonNameFormat = request.PersonNameFormat ?? default(Basketball.DataContracts.NamesFormat),
				TimeRange = request.GetMatchTimeRange(gameRules),
				Filter = new PlayByPlayFilterModel
				{
					IncludeMadeFreeThrows = true,
					IncludeMadeTwoPointers = true,
					IncludeMadeThreePointers = true
				}
			};
		}
		
		public static PlayByPlayFilterModel ToPlayByPlayFilterModel(this ReportConfigurations.PlayByPlayConfigurationViewModel configuration)
		{
			// Dereferences configuration directly, so a null argument throws
			// NullReferenceException; the request builder above checks for null first.
			if (configuration.ShowFouls &&
				configuration.ShowSubstitutions &&
				configuration.ShowTimeouts &&
				configuration.ShowTurnovers &&
				configuration.ShowMadeFieldGoals &&
				configuration.ShowMadeFreeThrows &&
				configuration.ShowMissedFieldGoals &&
				configuration.ShowMissedFreeThrows)
			{
				return PlayByPlayFilterModel.Full();
			}

			if (configuration.ShowMadeFieldGoals &&
				configuration.ShowMadeFreeThrows &&
				!configuration.ShowFouls &&
				!configuration.ShowSubstitutions &&
				!configuration.ShowTimeouts &&
				!configuration.ShowTurnovers &&
				!configuration.ShowMissedFieldGoals &&
				!configuration.ShowMissedFreeThrows)
			{
				return PlayByPlayFilterModel.ScoringActions();
			}

			// Field-goal switches fan out to both point values. Example: turning on only
			// ShowMadeFieldGoals and ShowFouls matches neither preset, giving IncludeFouls plus
			// both the made two-pointer and made three-pointer flags.
			return new PlayByPlayFilterModel
			{
				IncludeFouls = configuration.ShowFouls,
				IncludeSubstitutions = configuration.ShowSubstitutions,
				IncludeMadeFreeThrows = configuration.ShowMadeFreeThrows,
				IncludeMadeThreePointers = configuration.ShowMadeFieldGoals,
				IncludeMadeTwoPointers = configuration.ShowMadeFieldGoals,
				IncludeTurnovers = configuration.ShowTurnovers,
				IncludeMissedFreeThrows = configuration.ShowMissedFreeThrows,
				IncludeTimeOuts = configuration.ShowTimeouts,
				IncludeMissedThreePointers = configuration.ShowMissedFieldGoals,
				IncludeMissedTwoPointers = configuration.ShowMissedFieldGoals
			};
		}
	}
}
