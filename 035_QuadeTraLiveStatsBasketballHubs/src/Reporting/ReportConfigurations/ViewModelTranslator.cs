/*
 * Converts report configurations in both directions between the hub's serializable view models and
 * the reporting service's configuration types. Each direction is an extension overload named
 * Translate, so the compiler picks the overload from the static type of the argument. Every
 * overload treats a null input as a freshly constructed default instance, so none returns null;
 * from a null view model, all switches come back false and arrays come back null. Nested game book
 * configurations reuse the play-by-play overloads.
 */
using QuadeTra.LiveStats.Basketball.PlayByPlay.Model;
using QuadeTra.LiveStats.Basketball.ReportingService.ReportConfiguration.Configurations;
using QuadeTra.LiveStats.Basketball.ReportingService.ReportConfiguration.Configurations.FibaReports;
using QuadeTra.LiveStats.Basketball.ReportingService.ReportConfiguration.Configurations.AltavanReports;

namespace QuadeTra.LiveStats.Basketball.Hubs.Reporting.ReportConfigurations
{
	public static class ViewModelTranslator
	{
		public static FibaBoxScoreConfigurationViewModel Translate(this FibaBoxScoreConfiguration configuration)
		{
			// A null service configuration is replaced by its default-constructed instance, so the
			// result carries whatever defaults that constructor sets.
			var config = configuration ?? new FibaBoxScoreConfiguration();

			return new FibaBoxScoreConfigurationViewModel
			{
				ShowEfficiency = config.ShowEfficiency
			};
		}

		public static FibaBoxScoreConfiguration Translate(this FibaBoxScoreConfigurationViewModel configuration)
		{
			var config = configuration ?? new FibaBoxScoreConfigurationViewModel();

			return new FibaBoxScoreConfiguration
			{
				ShowEfficiency = config.ShowEfficiency
			};
		}

		public static StandardBoxScoreConfigurationViewModel Translate(this StandardBoxScoreConfiguration configuration)
		{
			var config = configuration ?? new StandardBoxScoreConfiguration();

			return new StandardBoxScoreConfigurationViewModel
			{
				Show2PointPercentage = config.Show2PointPercentage
			};
		}

		public static StandardBoxScoreConfiguration Translate(this StandardBoxScoreConfigurationViewModel configuration)
		{
			var config = configuration ?? new StandardBoxScoreConfigurationViewModel();

			return new StandardBoxScoreConfiguration
			{
				Show2PointPercentage = config.Show2PointPercentage
			};
		}

		/// <summary>
		/// Property names differ across the boundary: Include on the service side, Show on the view
		/// model, and TimeOuts against Timeouts.
		/// </summary>
		public static PlayByPlayConfigurationViewModel Translate(this PlayByPlayConfiguration configuration)
		{
			var config = configuration ?? new PlayByPlayConfiguration();

			return new PlayByPlayConfigurationViewModel
			{
				ShowMadeFreeThrows = config.IncludeMadeFreeThrows,
				ShowMissedFreeThrows = config.IncludeMissedFreeThrows,
				ShowMadeFieldGoals = config.IncludeMadeFieldGoals,
				ShowMissedFieldGoals = config.IncludeMissedFieldGoals,
				ShowFouls = config.IncludeFouls,
				ShowSubstitutions = config.IncludeSubstitutions,
				ShowTimeouts = config.IncludeTimeOuts,
				ShowTurnovers = config.IncludeTurnovers
			};
		}

		/// <summary>
		/// Example: a view model with only ShowFouls set yields IncludeFouls true and the other
		/// seven flags false.
		/// </summary>
		public static PlayByPlayConfiguration Translate(this PlayByPlayConfigurationViewModel configuration)
		{
			var config = configuration ?? new PlayByPlayConfigurationViewModel();

			return new PlayByPlayConfiguration
			{
				IncludeMadeFreeThrows = config.ShowMadeFreeThrows,
				IncludeMissedFreeThrows = config.ShowMissedFreeThrows,
				IncludeMadeFieldGoals = config.ShowMadeFieldGoals,
				IncludeMissedFieldGoals = config.ShowMissedFieldGoals,
				IncludeFouls = config.ShowFouls,
				IncludeSubstitutions = config.ShowSubstitutions,
				IncludeTimeOuts = config.ShowTimeouts,
				IncludeTurnovers = config.ShowTurnovers
			};
		}

		/// <summary>
		/// Player id arrays are assigned, not copied, so both objects share the same array
		/// instances; a null array stays null.
		/// </summary>
		public static ShotReportConfiguration Translate(this ShotReportConfigurationViewModel configuration)
		{
			var config = configuration ?? new ShotReportConfigurationViewModel();

			return new ShotReportConfiguration
			{
				Show2Pointers = config.Show2Pointers,
				Show3Pointers = config.Show3Pointers,
				ShowMade = config.ShowMade,
				ShowMissed = config.ShowMissed,
				Team1PlayerIds = config.Team1PlayerIds,
				Team2PlayerIds = config.Team2PlayerIds,
			};
		}

		public static ShotReportConfigurationViewModel Translate(this ShotReportConfiguration configuration)
		{
			var config = configuration ?? new ShotReportConfiguration();

			return new ShotReportConfigurationViewModel
			{
				Show2Pointers = config.Show2Pointers,
				Show3Pointers = config.Show3Pointers,
				ShowMade = config.ShowMade,
				ShowMissed = config.ShowMissed,
				Team1PlayerIds = config.Team1PlayerIds,
				Team2PlayerIds = config.Team2PlayerIds,
			};
		}

		/// <summary>
		/// The nested call resolves to the play-by-play overload, so a null nested configuration
		/// becomes a default-built one instead of staying null.
		/// </summary>
		public static GameBookConfigurationViewModel Translate(this GameBookConfiguration configuration)
		{
			var config = configuration ?? new GameBookConfiguration();
			// The report type array is passed through by reference, not copied.
			return new GameBookConfigurationViewModel
			{
				AdditionalReportTypes = config.AdditionalReportTypes,
				Configuration = Translate(config.Configuration)
			};
		}

		public static GameBookConfiguration Translate(this GameBookConfigurationViewModel configuration)
		{
			// Mirror of the method above; a null nested view model yields a play-by-play
			// configuration with every Include flag false.
			var config = configuration ?? new GameBookConfigurationViewModel();
			return new GameBookConfiguration
			{
				AdditionalReportTypes = config.AdditionalReportTypes,
				Configuration = Translate(config.Configuration)
			};
		}
	}
}
