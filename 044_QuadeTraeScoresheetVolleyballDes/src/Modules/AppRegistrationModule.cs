/*
 * Configures the Autofac container for the volleyball desktop app. It registers scoring services,
 * providers, event handlers, process managers, flaggers and UI handlers, most of them as one
 * shared instance per container. The league and feature toggle passed in at construction decide
 * which ruleset, game features and event backwards resolver are built. The base environment module
 * supplies the configuration, environment and metadata that the factory methods read. Factory
 * methods run on first resolution rather than when Load runs, and Load calls the base module after
 * its own registrations.
 */
using Autofac;
using QuadeTra.eScoresheet.Volleyball.Configuration;
using QuadeTra.eScoresheet.Volleyball.DesktopApp.Infrastructure;
using QuadeTra.eScoresheet.Volleyball.Domain;
using QuadeTra.eScoresheet.Volleyball.Domain.Events.Resolvers;
using QuadeTra.eScoresheet.Volleyball.Domain.ProcessManagers;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.Providers;
using QuadeTra.eScoresheet.Volleyball.LocalStorage.Providers;
using QuadeTra.eScoresheet.Volleyball.Prematch;
using QuadeTra.eScoresheet.Volleyball.RemoteDataPublisher;
using QuadeTra.eScoresheet.Volleyball.RemoteDataPublisher.Translators;
using QuadeTra.eScoresheet.Volleyball.Reporting.Services;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Aggregators;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Services;
using QuadeTra.eScoresheet.Volleyball.UiAggregation.ApplicationSupport;
using QuadeTra.eScoresheet.Volleyball.UiAggregation.ExistingGames;
using QuadeTra.eScoresheet.Volleyball.UiAggregation.Games;
using QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Flagging;
using QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Flagging.Sanctions;
using QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Services;
using QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Training;
using QuadeTra.eScoresheet.Volleyball.UiAggregation.RemoteDataStore;
using QuadeTra.LiveStats.Api.Settings;
using QuadeTra.LiveStats.Configuration.Environments;
using QuadeTra.LiveStats.DesktopBase.Modules;
using System.Diagnostics.CodeAnalysis;
using GameService = QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Services.GameService;

namespace QuadeTra.eScoresheet.Volleyball.DesktopApp.Modules;

[ExcludeFromCodeCoverage]
public sealed class AppRegistrationModule : EnvironmentRegistrationModule
{
    /// <summary>
    /// League chosen at construction; it selects the ruleset that is loaded and which event
    /// backwards resolver is created.
    /// </summary>
    private readonly League _league;
    /// <summary>
    /// Feature toggle from which the game features are loaded when the features provider is first
    /// resolved.
    /// </summary>
    private readonly FeatureToggle _featureToggle;

    public AppRegistrationModule(ILiveStatsEnvironment environment, League league, FeatureToggle featureToggle) : base(environment)
    {
        _league = league;
        _featureToggle = featureToggle;
    }

    protected override void Load(ContainerBuilder builder)
    {
        // The remote message aggregator and translator are registered only when publishing is
        // enabled in configuration; otherwise this module registers nothing for their interfaces.
        if (Configuration.IsPublisherEnabled)
        {
            builder.RegisterType<RemoteMessageAggregator>().AsSelf().AsImplementedInterfaces().SingleInstance();
            builder.RegisterType<MessageTranslator>().AsImplementedInterfaces().SingleInstance();
        }

        // These factories are only called the first time each service is resolved, and
        // SingleInstance keeps the result, so the ruleset and game features are loaded once per
        // container.
        builder.Register(CreateLeagueRulesetProvider).AsSelf().AsImplementedInterfaces().SingleInstance();
        builder.Register(CreateGameFeatureProvider).AsSelf().AsImplementedInterfaces().SingleInstance();
        builder.Register(CreatePrematchSettings).AsImplementedInterfaces().SingleInstance();
        builder.RegisterType<PrematchService>().AsImplementedInterfaces().SingleInstance();

        builder.Register(CreateSetupDataProvider).AsImplementedInterfaces().SingleInstance();

        builder.Register(CreateEventBackwardsResolver).AsImplementedInterfaces().SingleInstance();

        builder.RegisterType<VolleyballRepository>().AsSelf().AsImplementedInterfaces().SingleInstance();

        builder.RegisterType<GameLifecycleManager>().AsImplementedInterfaces().SingleInstance();
        // Without SingleInstance, each resolution of TrainingGameGenerator creates a new instance.
        builder.RegisterType<TrainingGameGenerator>().AsSelf();

        RegisterUiHandlers(builder);
        RegisterSharedAggregators(builder);
        RegisterDomainEventHandlers(builder);
        RegisterServices(builder);
        RegisterProcessManagers(builder);
        RegisterFlaggers(builder);
        // The base registrations come after this module's, and Autofac treats the last
        // registration of a service as its default, so any service both modules register resolves
        // to the base module's component.
        base.Load(builder);
    }

    private static void RegisterUiHandlers(ContainerBuilder builder)
    {
        builder.RegisterType<ApplicationSupportHandler>().AsImplementedInterfaces();
        builder.RegisterType<RemoteDataStoreHandler>().AsImplementedInterfaces();
        builder.RegisterType<SystemChecksHandler>().AsImplementedInterfaces();
    }

    private static void RegisterSharedAggregators(ContainerBuilder builder)
    {
        builder.RegisterType<SharedActionAggregator>().AsSelf().AsImplementedInterfaces().SingleInstance();
    }

    private static void RegisterDomainEventHandlers(ContainerBuilder builder)
    {
        // Registering of Domain Event Handlers
        var eventHandlerAssembly = typeof(IEventHandler).Assembly;
        // Every type in the assembly holding IEventHandler that is assignable to it is registered
        // only as IEventHandler and as a single instance, so resolving a collection of
        // IEventHandler yields one shared object per handler type.
        builder.RegisterAssemblyTypes(eventHandlerAssembly).Where(t => t.IsAssignableTo<IEventHandler>()).As<IEventHandler>().SingleInstance();
    }

    private void RegisterServices(ContainerBuilder builder)
    {
        builder.Register(CreateReportService).AsImplementedInterfaces().SingleInstance();

        builder.RegisterType<GameService>().AsSelf().AsImplementedInterfaces().SingleInstance();
        builder.RegisterType<GameActionService>().AsSelf().AsImplementedInterfaces().SingleInstance();
        builder.RegisterType<ExistingGamesService>().AsSelf().AsImplementedInterfaces().SingleInstance();
        builder.RegisterType<ScoreboardService>().AsSelf().AsImplementedInterfaces().SingleInstance();
        builder.RegisterType<CountRecalculationService>().AsSelf().AsImplementedInterfaces().SingleInstance();
        builder.RegisterType<MedicalAssistanceService>().AsSelf().AsImplementedInterfaces().SingleInstance();
        builder.RegisterType<InjuryService>().AsSelf().AsImplementedInterfaces().SingleInstance();
        builder.RegisterType<SanctionService>().AsSelf().AsImplementedInterfaces().SingleInstance();
        builder.RegisterType<CourtStateService>().AsSelf().AsImplementedInterfaces().SingleInstance();
    }

    private static void RegisterProcessManagers(ContainerBuilder builder)
    {
        // Process managers are found the same way in their interface's assembly, but are exposed
        // both as themselves and under every interface they implement, each as one shared
        // instance.
        builder.RegisterAssemblyTypes(typeof(IProcessManager).Assembly)
            .Where(x => x.IsAssignableTo<IProcessManager>())
            .AsImplementedInterfaces().AsSelf().SingleInstance();
    }

    private static void RegisterFlaggers(ContainerBuilder builder)
    {
        // GameActionFlagger is the only shared flagger here; every other flagger gets a new
        // instance on each resolution.
        builder.RegisterType<GameActionFlagger>().AsImplementedInterfaces().AsSelf().SingleInstance();
        builder.RegisterType<PlayerOnCourtFlagger>().AsImplementedInterfaces().AsSelf();
        builder.RegisterType<SubstitutionCountExceededFlagger>().AsImplementedInterfaces().AsSelf();
        builder.RegisterType<TimeoutActionFlagger>().AsImplementedInterfaces().AsSelf();
        builder.RegisterType<HigherSanctionWasGivenFlagger>().AsImplementedInterfaces().AsSelf();
        builder.RegisterType<PenaltySanctionWasGivenForTeamFlagger>().AsImplementedInterfaces().AsSelf();
        builder.RegisterType<SanctionAlreadyGivenFlagger>().AsImplementedInterfaces().AsSelf();
        builder.RegisterType<SanctionDelayWarningIsMissingFlagger>().AsImplementedInterfaces().AsSelf();
        builder.RegisterType<SanctionPenaltyLimitExceededFlagger>().AsImplementedInterfaces().AsSelf();
        builder.RegisterType<ProtestWithoutRallyFlagger>().AsImplementedInterfaces().AsSelf();
        builder.RegisterType<InjuredPlayerOnCourtFlagger>().AsImplementedInterfaces().AsSelf();
        builder.RegisterType<ChallengeCountExceededFlagger>().AsImplementedInterfaces().AsSelf();
        builder.RegisterType<RecoveryInterruptionActionFlagger>().AsImplementedInterfaces().AsSelf();
    }

    private ReportService CreateReportService(IComponentContext context)
    {
        // Each argument is resolved from the container in the constructor's order; since the
        // registration is SingleInstance this runs once and all consumers share the resulting
        // service.
        return new ReportService(
            context.Resolve<Microsoft.Extensions.Logging.ILogger<ReportService>>(),
            context.Resolve<QuadeTra.LiveStats.Reporting.IReportFileWriter>(),
            context.Resolve<QuadeTra.eScoresheet.Volleyball.Reporting.Printing.IPrintManager>(),
            context.Resolve<QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Actions.Interfaces.ISharedActionAggregator>(),
            context.Resolve<QuadeTra.LiveStats.Reporting.IReportPdfGenerator>(),
            context.Resolve<RazorLight.IRazorLightEngine>());
    }

    private LeagueRulesetProvider CreateLeagueRulesetProvider(IComponentContext context)
    {
        return new LeagueRulesetProvider(RulesetLoader.LoadLeagueRuleset(_league));
    }

    private GameFeaturesProvider CreateGameFeatureProvider(IComponentContext context)
    {
        return new GameFeaturesProvider(RulesetLoader.LoadGameFeatures(_featureToggle));
    }

    private Microsoft.Extensions.Options.IOptions<PrematchSettings> CreatePrematchSettings(IComponentContext context)
    {
        // Options.Create wraps the settings so consumers can take IOptions<PrematchSettings>. The
        // values are read from the base module's configuration, environment and metadata once, on
        // first resolution. ApplicationId stores the application type enum as its integer value.
        return Microsoft.Extensions.Options.Options.Create(new PrematchSettings
        {
            SportId = Configuration.SportId,
            League = Environment.GetLeague(),
            ApplicationId = (int)Metadata.ApplicationType,
        });
    }

    private IEventBackwardsResolver CreateEventBackwardsResolver(IComponentContext context)
    {
        // Superleague and Baden_1_Bundesliga both get EventV1BackwardsResolver; any other league
        // falls to the discard arm and gets EventBackwardsResolver.
        IEventBackwardsResolver backwardsResolver = _league switch
        {
            League.Superleague => new EventV1BackwardsResolver(),
            League.Baden_1_Bundesliga => new EventV1BackwardsResolver(),
            _ => new EventBackwardsResolver()
        };
        return backwardsResolver;
    }

    private ISetupDataProvider CreateSetupDataProvider(IComponentContext context)
    {
        // The V1 setup data provider is built for every league, backed by the local game
        // repository resolved from the container.
        return new SetupDataV1Provider(context.Resolve<QuadeTra.LiveStats.LocalStorage.LocalGames.ILocalGameRepository>());
    }
}
