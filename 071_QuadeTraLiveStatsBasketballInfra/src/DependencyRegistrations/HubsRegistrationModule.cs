using Autofac;
using QuadeTra.LiveStats.Basketball.Aggregators.Common.FoulTracking;
using QuadeTra.LiveStats.Basketball.Configuration;
using QuadeTra.LiveStats.Basketball.Hubs;
using QuadeTra.LiveStats.Basketball.Hubs.ApplicationSupport;
using QuadeTra.LiveStats.Basketball.Hubs.GameSetup;
using QuadeTra.LiveStats.Basketball.Hubs.GameSetup.GameRules;
using QuadeTra.LiveStats.Basketball.Hubs.GameSetup.TeamInfo;
using QuadeTra.LiveStats.Basketball.Hubs.Match;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels.TimeOut;
using QuadeTra.LiveStats.Basketball.Infrastructure.DependencyRegistrations;
using QuadeTra.LiveStats.Basketball.Hubs.Extensions;
using QuadeTra.LiveStats.Basketball.Hubs.Match.Configuration;
using QuadeTra.LiveStats.Basketball.ReportingService.Scoresheet.Extensions;
using QuadeTra.LiveStats.Basketball.Rulesets.Services;
using QuadeTra.LiveStats.Basketball.SharedAggregators.Rulesets;
using QuadeTra.LiveStats.Basketball.Hubs.ExistingGames;
using QuadeTra.LiveStats.Basketball.Hubs.Infrastructure;
using QuadeTra.LiveStats.Basketball.Connection;
using QuadeTra.LiveStats.Basketball.LocalStorage.Providers;
using QuadeTra.LiveStats.Authentication;
using EnvironmentType = QuadeTra.LiveStats.Configuration.Environments.EnvironmentType;
using QuadeTra.LiveStats.GameLifecycle.Services;
using QuadeTra.LiveStats.GameLifecycle.Services.Settings;
using Microsoft.Extensions.Options;
using QuadeTra.LiveStats.Basketball.DataContracts.Resolvers;
using QuadeTra.LiveStats.Basketball.ScoreCalculation.Calculators;
using QuadeTra.LiveStats.DataContracts;
using QuadeTra.LiveStats.Utils.Extensions;

namespace QuadeTra.LiveStats.Basketball.Infrastructure.ALTAVAN.DependencyRegistrations
{
    /// <summary>
    /// Registers the league-specific rules, fouls, free throws, reporting and scoring calculators.
    /// </summary>
    public class HubsRegistrationModule : HubsRegistrationModuleBase
    {
        public HubsRegistrationModule(EnvironmentConfiguration configuration, Startup startup)
            : base(configuration, startup)
        {
        }

        protected override void RegisterApplicationSpecificDependencies(ContainerBuilder builder)
        {
            builder.Register(_ => Microsoft.Extensions.Options.Options.Create(new LiveStats.Licensing.Models.LicenseConfig(overrideTvFeedToEnabled: true))).SingleInstance();
            builder.Register(AltavanFixtureConfiguration)
                .As<Hubs.Match.Configuration.FixtureConfiguration>().SingleInstance();

            // The league's rules are the Altavan ruleset; the remote feature flags override
            // compensation fouls and empty period insertion.
            builder.Register(_ => new DefaultGameRulesetProvider(new Rulesets.Defaults.Altavan.LiveStatsRuleset(), Configuration.FeatureConfiguration?.EnableCompensationFouls, Configuration.FeatureConfiguration?.IsEmptyPeriodInsertionEnabled))
                .AsImplementedInterfaces().SingleInstance();
            builder.RegisterType<FoulTypesProvider>().As<IFoulTypesProvider>().SingleInstance();
            builder.RegisterType<GameRulesetAggregator>().AsAggregator();
            builder.RegisterType<EventV1BackwardsResolver>().AsImplementedInterfaces().SingleInstance();

            // The same foul tracker answers both foul tracking and player ejection, with a new
            // instance per resolve.
            builder.RegisterType<FoulTracker>()
                .As<IFoulTracker>()
                .As<IPlayerEjectionCalculator>();

            builder.RegisterType<AltavanFreeThrowSuggestionCalculator>()
                .As<IFreeThrowSuggestionCalculator>();

            // Lead changes are counted without treating a tie as a lead change.
            builder.RegisterType<TieNotAsALeadChangeCalculator>()
                .As<ScoringStatisticsCalculatorBase>();

            builder.RegisterType<ApplicationScreenShotProvider>()
                .As<IApplicationScreenShotProvider>();
        }

        /// <summary>
        /// Built from the default game ruleset when first resolved, as the application support hub
        /// builds its global rules.
        /// </summary>
        private static FixtureConfiguration AltavanFixtureConfiguration(IComponentContext context)
        {
            var gameRuleset = context.Resolve<IGameRulesetProvider>().GetDefaultGameRuleset();
            return new FixtureConfiguration
            {
                IsTeamAdvantageEnabled = gameRuleset.Setup.Configuration.IsTeamAdvantageEnabled,
                AreHomeAwayShirtNumbersUsed = gameRuleset.Setup.Configuration.AreHomeAwayShirtNumbersUsed,
                UseExternalIdForLeagueMatchId = gameRuleset.Setup.Configuration.UseExternalIdForLeagueMatchId,
                MaxRosterSize = gameRuleset.Setup.Configuration.MaxRosterSize,
                IsCaptainMandatory = gameRuleset.Setup.Configuration.IsCaptainMandatory,
                IsConferenceGameEnabled = gameRuleset.Setup.Configuration.IsConferenceGameEnabled,
                IsPlayersYearEnabled = gameRuleset.Setup.Configuration.IsPlayersYearEnabled,
                IsNeutralVenueEnabled = gameRuleset.Setup.Configuration.IsNeutralVenueEnabled,
                IsExhibitionTeamTypeEnabled = gameRuleset.Setup.Configuration.IsExhibitionTeamTypeEnabled,
                IsGameNumberMandatory = gameRuleset.Setup.Configuration.IsGameNumberMandatory,
                IsWheelchairBasketballAvailable = gameRuleset.Setup.Configuration.IsWheelchairBasketballAvailable,
                IsGenderSelectionEnabled = gameRuleset.Setup.Configuration.IsGenderSelectionEnabled,
                IsTeamRecordEnabled = gameRuleset.Setup.Configuration.IsTeamRecordEnabled,
                AreTimeoutNotificationsEnabled = gameRuleset.Game.Configuration.AreTimeoutNotificationsEnabled,
                HeightFormat = gameRuleset.Setup.Configuration.HeightFormat.ToHubHeightFormat(),
                DisplayTimeoutsRegistered = gameRuleset.Game.Configuration.DisplayTimeoutsRegistered,
                IsCommentsEnabled = gameRuleset.Game.Configuration.IsCommentsEnabled,
                IsCourtSelectionEnabled = gameRuleset.Game.Configuration.IsCourtSelectionEnabled,
                TimeBeforePeriodEndToEnableNoReboundInMilliseconds = (int)gameRuleset.Game.Configuration.TimeBeforePeriodEndToEnableNoReboundInSeconds.Seconds().TotalMilliseconds,
                IsDeadBallAfterJumpBallTeamRebound = gameRuleset.Game.IsDeadBallAfterJumpBallTeamRebound,
                IsEmptyPeriodInsertionEnabled = gameRuleset.Game.Configuration.IsEmptyPeriodInsertionEnabled,
                IsScoreboardEnabled = gameRuleset.Scoreboard.Configuration.IsScoreboardEnabled,
                DoesScoreboardViewExist = gameRuleset.Scoreboard.Configuration.DoesScoreboardViewExist,
                IsDeadBallReboundAfterShotClockViolation = gameRuleset.Game.IsDeadBallReboundAfterShotClockViolation,
                IsReselectStartersButtonAllowed = gameRuleset.Game.Configuration.IsReselectStartersButtonAllowed,
                IsNoReboundEnabled = gameRuleset.Game.IsNoReboundEnabled,
                IsWrongBasketAllowed = gameRuleset.Game.IsWrongBasketAllowed,
                ShouldMarkTimeoutsDeficiency = gameRuleset.Game.Configuration.ShouldMarkTimeoutsDeficiency,
                DefaultCourtType = gameRuleset.Game.Configuration.DefaultCourtType.ToEventCourtType(),
                JumpBallStartsGame = gameRuleset.Game.JumpBallStartsGame,
                JumpBallStartsOvertimePeriods = gameRuleset.Game.JumpBallStartsOvertimePeriods,
                AvailableCourtTypes = gameRuleset.Game.ToEventAvailableCourtTypes(),
                JumpBallSituationReasons = gameRuleset.Game.ToHubJumpBallSituationReasons(),
                JumpBallSituationReasonsTurnoverWithSteal = gameRuleset.Game.ToHubJumpBallSituationReasonsTurnoverWithSteal(),
                UseCompensationFouls = gameRuleset.Foul.Configuration.UseCompensationFouls,
                ShowFoulDescriptions = gameRuleset.Foul.Configuration.ShowFoulDescriptions,
                IsLegacyFoulTypesAvailable = gameRuleset.Foul.Configuration.IsLegacyFoulTypesAvailable,
                IsTechnicalFoulButtonVisible = gameRuleset.Foul.Configuration.IsTechnicalFoulButtonVisible,
                ShouldDisplayFoulsLimitWarning = gameRuleset.Foul.Configuration.ShouldDisplayFoulsLimitWarning,
                ShouldMarkLastFoulBeforeBonus = gameRuleset.Foul.Configuration.ShouldMarkLastFoulBeforeBonus,
                IsAssistEnabledForFreeThrow = gameRuleset.FreeThrow.Configuration.IsAssistEnabledForFreeThrow,
                ShouldResumeClockAfterFreeThrow = gameRuleset.FreeThrow.Configuration.ShouldResumeClockAfterFreeThrow,
                InkConfiguration = new InkConfiguration
                {
                    RedInkHex = gameRuleset.Report.Configuration.Scoresheet.ReportInk.RedInk.ToHex(),
                    BlueInkHex = gameRuleset.Report.Configuration.Scoresheet.ReportInk.BlueInk.ToHex(),
                    BlackInkHex = gameRuleset.Report.Configuration.Scoresheet.ReportInk.BlackInk.ToHex(),
                    FirstPeriodInkHex = gameRuleset.Report.Configuration.Scoresheet.ReportInk.FirstPeriodInk.ToHex(),
                    SecondPeriodInkHex = gameRuleset.Report.Configuration.Scoresheet.ReportInk.SecondPeriodInk.ToHex(),
                    ThirdPeriodInkHex = gameRuleset.Report.Configuration.Scoresheet.ReportInk.ThirdPeriodInk.ToHex(),
                    FourthPeriodInkHex = gameRuleset.Report.Configuration.Scoresheet.ReportInk.FourthPeriodInk.ToHex(),
                    OvertimePeriodInkHex = gameRuleset.Report.Configuration.Scoresheet.ReportInk.OvertimePeriodsInk.ToHex()
                },
                IsFightingFoulEnabled = gameRuleset.FightingFoul.FightingFoulEnabled,
                IsReportFooterEnabled = gameRuleset.Setup.Configuration.IsReportFooterEnabled,
                IsReportInternationalNamesEnabled = gameRuleset.Setup.Configuration.IsReportInternationalNamesEnabled,
                IsPregamePlayerAsCoachSelectionEnabled = gameRuleset.Setup.Configuration.IsPregamePlayerAsCoachSelectionEnabled
            };
        }
    }
}
