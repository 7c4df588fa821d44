/*
 * Sets up the desktop app's Autofac container for one league and one feature configuration, both
 * passed to the module's constructor. Load registers plain types, and factory methods for services
 * whose construction depends on the application type, the league or the environment configuration.
 * It then wraps three local storage repositories in decorators, registers the aggregators and
 * calculators, and calls the base module's Load last. Several factories resolve services
 * registered outside this module, such as the named event stores. Those must exist when a factory
 * runs, not when the container is built.
 */
namespace QuadeTra.LiveStats.Basketball.DesktopApp.Modules;

using System;
using System.Diagnostics.CodeAnalysis;
using Autofac;
using Autofac.Builder;
using Configuration;
using Connection;
using DataContracts.Printing;
using DataContracts.Resolvers;
using DesktopBase.Extensions;
using DesktopBase.Modules;
using GameLifecycle;
using Hubs.ExistingGames;
using Hubs.GameSetup;
using Hubs.Match;
using Hubs.Match.Aggregators;
using Hubs.Match.Flagging;
using Hubs.Match.Services;
using Hubs.Scoreboard;
using LiveStats.Domain;
using LocalStorage;
using LiveStats.LocalStorage.InVenueFeedSettings;
using LiveStats.LocalStorage.LocalGames;
using LocalStorage.Providers;
using LiveStats.LocalStorage.ReportsSettings;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;
using Prematch;
using Prematch.Settings;
using IPrematchClient = LiveStats.Prematch.Client.V1.IPrematchClient;
using ProcessManagers.Coordinators;
using RemoteDataPublisher.Translators;
using Rulesets;
using Rulesets.Defaults.Fiba;
using Rulesets.Services;
using SharedAggregators;
using SharedAggregators.ActionLogs;
using SharedAggregators.Rulesets;
using SharedAggregators.Services;
using SharedAggregators.Setups;
using SharedAggregators.Signatures;
using SharedAggregators.States;

/// <summary>
/// Keeps the league and feature configuration. Load reads them while the container is built, and
/// the factory methods read them again when their service is first resolved.
/// </summary>
[ExcludeFromCodeCoverage]
internal sealed class AppRegistrationModule : EnvironmentRegistrationModule
{
    private readonly League _league;
    private readonly Configuration.FeatureConfigurations.FeatureConfiguration _featureConfiguration;

    /// <summary>
    /// The environment goes to the base module; the league and feature configuration are only
    /// stored here.
    /// </summary>
    public AppRegistrationModule(LiveStats.Configuration.Environments.ILiveStatsEnvironment environment, League league, Configuration.FeatureConfigurations.FeatureConfiguration featureConfiguration)
        : base(environment)
    {
        _league = league;
        _featureConfiguration = featureConfiguration;
    }

    /// <summary>
    /// The base Load runs after every registration here. Autofac lets the last registration of a
    /// service win by default, so a base registration of one of these services would replace it.
    /// </summary>
    protected override void Load(ContainerBuilder builder)
    {
        // Registers the constructor's instance, so every component asking for FeatureConfiguration
        // gets that same object.
        builder.RegisterInstance(_featureConfiguration)
            .AsSelf();

        // Registered as a single instance, so the ruleset choice in
        // CreateDefaultGameRulesetProvider is made once per container.
        builder.Register(CreateDefaultGameRulesetProvider)
            .AsImplementedInterfaces()
            .AsSelf()
            .SingleInstance();

        builder.RegisterType<GameSetupViewModelFactory>()
            .AsSelf();

        builder.RegisterType<LiveStatsWebcastUrlFormatter>()
            .AsSelf();

        // One shared instance: the three repository decorators and GameDataManager all resolve
        // ITestGameDataManager and so get this object.
        builder.RegisterType<TestGameDataManager>()
            .AsImplementedInterfaces()
            .SingleInstance();

        // Built by a factory because GameDataManager needs two event stores resolved by name,
        // which plain type registration would not pick.
        builder.Register(CreateGameDataManager)
            .AsImplementedInterfaces()
            .AsSelf()
            .SingleInstance();

        builder.RegisterType<EventV1BackwardsResolver>()
            .AsImplementedInterfaces()
            .SingleInstance();

        builder.Register(CreateSetupDataProvider)
            .AsImplementedInterfaces()
            .SingleInstance();

        builder.Register(CreatePrematchService)
            .AsImplementedInterfaces()
            .SingleInstance();

        builder.Register(CreateGameImagesHandler)
            .AsImplementedInterfaces()
            .SingleInstance();

        // Autofac applies the decorator to every resolved ILocalGameRepository. The repository
        // taken by GameDataManager, the existing-games provider, SetupDataV1Provider and
        // GameFinalizationCoordinator is therefore the decorated one.
        builder.RegisterDecorator<ILocalGameRepository>((context, _, instance) =>
            new LocalGameRepositoryDecorator(instance, context.Resolve<ITestGameDataManager>()));

        builder.RegisterDecorator<IInVenueFeedSettingsRepository>((context, _, instance) =>
            new InVenueFeedSettingsRepositoryDecorator(instance, context.Resolve<ITestGameDataManager>()));

        builder.RegisterDecorator<IReportsSettingsRepository>((context, _, instance) =>
            new ReportsSettingsRepositoryDecorator(instance, context.Resolve<ITestGameDataManager>()));

        builder.RegisterType<PublishingFixtureIdHelper>()
            .AsImplementedInterfaces()
            .SingleInstance();

        // The factory method has the same name as the type it builds; here it is used as a method
        // group.
        builder.Register(CachedExistingGamesProvider)
            .AsSelf()
            .SingleInstance();

        RegisterAggregators(builder);

        // No lifetime is set, so each resolution of IActionsFlagger creates a new ActionsFlagger.
        builder.RegisterType<ActionsFlagger>()
            .As<IActionsFlagger>();

        builder.RegisterType<GameSignatureService>()
            .AsImplementedInterfaces()
            .SingleInstance();

        // No As clause, so this is resolvable only by its concrete type MatchNotificationService,
        // not by any interface.
        builder.RegisterType<MatchNotificationService>()
            .SingleInstance();

        builder.Register(CreateGameFinalizationCoordinator)
            .AsSelf()
            .AsImplementedInterfaces()
            .SingleInstance();

        builder.RegisterType<HeadCoachChallengeCountingService>()
            .AsImplementedInterfaces()
            .SingleInstance();

        base.Load(builder);
    }

    /// <summary>
    /// Most aggregators go through the AsAggregator extension. The two read model aggregators,
    /// MessageTranslator and RemoteMessageAggregator are instead registered directly as self and
    /// interfaces with a single instance.
    /// </summary>
    private void RegisterAggregators(ContainerBuilder builder)
    {
        builder.RegisterType<GameAggregator>()
            .AsAggregator();

        builder.RegisterType<ScoreboardReadModelAggregator>()
            .AsAggregator();

        builder.RegisterType<ActionLogAggregator>()
            .AsAggregator();

        builder.RegisterType<GameStateAggregator>()
            .AsAggregator();

        builder.RegisterType<GameSetupAggregator>()
            .AsAggregator();

        // The only non-aggregator among the first group; it is one shared instance behind
        // IFoulTypesProvider.
        builder.RegisterType<FoulTypesProvider>()
            .As<IFoulTypesProvider>()
            .SingleInstance();

        builder.RegisterType<GameRulesetAggregator>()
            .AsAggregator();

        builder.RegisterType<MatchReadModelAggregator>()
            .AsAggregator();

        builder.RegisterType<JumpBallReadModelAggregator>()
            .AsAggregator();

        builder.RegisterType<ExistingGamesReadModelAggregator>()
            .AsSelf()
            .AsImplementedInterfaces()
            .SingleInstance();

        builder.RegisterType<GameSetupReadModelAggregator>()
            .AsSelf()
            .AsImplementedInterfaces()
            .SingleInstance();

        builder.RegisterType<MessageTranslator>()
            .AsImplementedInterfaces()
            .SingleInstance();

        // The options object is created once, while Load runs, from the environment's configured
        // Source. A later change to that configuration does not reach this aggregator.
        builder.RegisterType<RemoteDataPublisher.RemoteMessageAggregator>()
            .AsSelf()
            .AsImplementedInterfaces()
            .WithParameter(new TypedParameter(
                typeof(IOptions<RemoteDataPublisher.RemoteMessageAggregatorOptions>),
                Options.Create(new RemoteDataPublisher.RemoteMessageAggregatorOptions
                {
                    Source = Environment.Configuration.Source
                })))
            .SingleInstance();

        builder.RegisterType<PlayByPlay.PlayByPlayService>()
            .AsAggregator();

        builder.RegisterType<ScoreCalculation.ScoreService>()
            .AsAggregator();

        builder.RegisterType<PlayersOnCourtCalculator.PlayersOnCourtReadModelAggregator>()
            .AsAggregator();

        builder.RegisterType<ReportingService.Scoresheet.ScoresheetService>()
            .AsAggregator();

        // The TypedParameter fills the constructor's PlusMinusCalculationType argument, fixing
        // plus-minus at player level for every BoxScoreService.
        builder.RegisterType<BoxScore.Services.BoxScoreService>()
            .WithParameter(new TypedParameter(typeof(BoxScore.PlusMinusCalculationType), BoxScore.PlusMinusCalculationType.AtPlayerLevel))
            .AsAggregator();

        // One instance per lifetime scope, so components resolved in the same scope share the
        // statistics service.
        builder.RegisterType<BoxScore.Services.StatisticsService>()
            .As<BoxScore.Services.IStatisticsService>()
            .InstancePerLifetimeScope();

        builder.RegisterType<Aggregators.Common.FoulTracking.FoulNotationCalculator>()
            .As<Aggregators.Common.FoulTracking.IFoulNotationCalculator>()
            .InstancePerLifetimeScope();

        // With no lifetime set, resolving IFoulTracker and IPlayerEjectionCalculator creates two
        // separate FoulTracker instances. They share no state.
        builder.RegisterType<Aggregators.Common.FoulTracking.FoulTracker>()
            .As<Aggregators.Common.FoulTracking.IFoulTracker>()
            .As<Aggregators.Common.FoulTracking.IPlayerEjectionCalculator>();

        builder.RegisterType<Aggregators.Common.FoulTracking.DisqualificationProcessor>()
            .As<Aggregators.Common.FoulTracking.IDisqualificationProcessor>();

        // Only Fiba and Altavan get a free-throw suggestion calculator and a scoring statistics
        // calculator; any other league throws here while the container is being built, so adding a
        // league needs a case here and a ruleset choice below.
        switch (_league)
        {
            case League.Fiba:
                builder.RegisterType<FibaFreeThrowSuggestionCalculator>()
                    .As<Hubs.Match.IFreeThrowSuggestionCalculator>();

                builder.RegisterType<ScoreCalculation.Calculators.FibaLegacyScoringStatsCalculator>()
                    .As<ScoreCalculation.Calculators.ScoringStatisticsCalculatorBase>();

                break;
            case League.Altavan:
                builder.RegisterType<AltavanFreeThrowSuggestionCalculator>()
                    .As<Hubs.Match.IFreeThrowSuggestionCalculator>();

                builder.RegisterType<ScoreCalculation.Calculators.TieNotAsALeadChangeCalculator>()
                    .As<ScoreCalculation.Calculators.ScoringStatisticsCalculatorBase>();

                break;
            default:
                throw new ArgumentOutOfRangeException();
        }
    }

    /// <summary>
    /// The named stores "EventStore" and "InMemoryEventStore" must be registered under exactly
    /// these names, or Autofac throws when this singleton is first resolved.
    /// </summary>
    private static IGameDataManager CreateGameDataManager(IComponentContext context)
    {
        IEventStore eventStore = context.ResolveNamed<IEventStore>("EventStore");
        IEventStore inMemoryEventStore = context.ResolveNamed<IEventStore>("InMemoryEventStore");

        return new GameDataManager(
            context.Resolve<ILocalGameRepository>(),
            context.Resolve<IReportsSettingsRepository>(),
            eventStore,
            inMemoryEventStore,
            context.Resolve<ITestGameDataManager>());
    }

    /// <summary>
    /// Passes true as the provider's last constructor argument. Through the decorator registration,
    /// the repository it receives is the decorated one.
    /// </summary>
    private static CachedExistingGamesProvider CachedExistingGamesProvider(IComponentContext context)
    {
        return new CachedExistingGamesProvider(
            context.Resolve<ILocalGameRepository>(),
            context.Resolve<IGameDataManager>(),
            context.Resolve<IGameLifecycleTracker>(),
            true);
    }

    /// <summary>
    /// Runs once because the registration is a single instance. The two flags are read from the
    /// feature configuration at that moment.
    /// </summary>
    private IDefaultGameRulesetProvider CreateDefaultGameRulesetProvider(IComponentContext context)
    {
        // A Fiba league picks between the LiveStats and Scoresheet rulesets by application type;
        // every other pairing, including any Altavan one, falls back to the Altavan LiveStats ruleset
        // rather than failing.
        IGameRuleset rulesRuleset = Metadata.ApplicationType switch
        {
            LiveStats.Configuration.Application.ApplicationType.LiveStats when _league == League.Fiba => new LiveStatsRuleset(),
            LiveStats.Configuration.Application.ApplicationType.Scoresheet when _league == League.Fiba => new ScoresheetRuleset(),
            _ => new Rulesets.Defaults.Altavan.LiveStatsRuleset()
        };

        // Compensation fouls and empty period insertion are passed straight from the feature
        // configuration to the provider.
        return new DefaultGameRulesetProvider(
            rulesRuleset,
            _featureConfiguration.EnableCompensationFouls,
            _featureConfiguration.IsEmptyPeriodInsertionEnabled);
    }

    /// <summary>
    /// Only the Scoresheet application type gets the handler built on setup data and the image
    /// client. Every other type gets the licence-based handler, so only that branch's licensing
    /// services need to be resolvable.
    /// </summary>
    private IGameImagesHandler CreateGameImagesHandler(IComponentContext context)
    {
        IGameImagesHandler gameImagesHandler;

        if (Metadata.ApplicationType == LiveStats.Configuration.Application.ApplicationType.Scoresheet)
        {
            gameImagesHandler = new GameImagesPrematchHandler(
                context.Resolve<ILogger<GameImagesPrematchHandler>>(),
                context.Resolve<IPrintManager>(),
                context.Resolve<ISetupDataProvider>(),
                context.Resolve<LiveStats.Api.Clients.IImageClient>());
        }
        else
        {
            gameImagesHandler = new GameImagesLicenseHandler(
                context.Resolve<ILogger<GameImagesLicenseHandler>>(),
                context.Resolve<IPrintManager>(),
                context.Resolve<LiveStats.Licensing.Services.IActiveLicenseProvider>(),
                context.Resolve<LiveStats.Licensing.Services.ILicenseDataService>());
        }

        return gameImagesHandler;
    }

    /// <summary>
    /// Wraps the repository resolved at first use, which is the decorated one because of the
    /// decorator registration in Load.
    /// </summary>
    private ISetupDataProvider CreateSetupDataProvider(IComponentContext context)
    {
        return new SetupDataV1Provider(context.Resolve<ILocalGameRepository>());
    }

    /// <summary>
    /// SportId is fixed at 4. ApplicationId is the integer value of the application type enum. The
    /// league comes from the environment's GetLeague, not from the league passed to the
    /// constructor.
    /// </summary>
    private IPrematchService CreatePrematchService(IComponentContext context)
    {
        var settings = new PrematchSettings
        {
            SportId = 4,
            League = Environment.GetLeague(),
            ApplicationId = (int)Metadata.ApplicationType
        };

        return new PrematchService(
            context.Resolve<IPrematchClient>(),
            context.Resolve<ILogger<PrematchService>>(),
            Options.Create(settings));
    }

    /// <summary>
    /// Both switches come from the environment configuration when this singleton is first resolved.
    /// They are read once and wrapped in options for the coordinator.
    /// </summary>
    private GameFinalizationCoordinator CreateGameFinalizationCoordinator(IComponentContext context)
    {
        var settings = new GameFinalizationCoordinatorSettings
        {
            IsReportUploadEnabled = Environment.Configuration.IsReportsStorageEnabled,
            IsSignaturesCleardownEnabled = Environment.Configuration.AutomaticSignaturesCleardownEnabled
        };

        return new GameFinalizationCoordinator(
            context.Resolve<IGameStateAggregator>(),
            context.Resolve<IGameSignatureService>(),
            context.Resolve<LiveStats.ReportingStorage.IReportsStorageService>(),
            context.Resolve<ILocalGameRepository>(),
            context.Resolve<LiveStats.ReportingStorage.IReportsStorageStateService>(),
            context.Resolve<ILogger<GameFinalizationCoordinator>>(),
            Options.Create(settings));
    }
}
