/*
 * Builds the desktop app's dependency-injection container as an Autofac module, choosing between
 * two parallel sets of services by league. The constructor stores the environment configuration
 * and league; Autofac then calls Load, which registers shared singletons (the cached fixture
 * repository over the event store, machine id provider, game lifecycle services, licence image
 * client), optionally the remote store status service, and a lazily built fixture configuration.
 * Load then hands off to four helpers that register aggregators, flaggers, validations and command
 * handlers. Each helper switches on the same league value, and any league other than Intl or
 * Altavan throws ArgumentOutOfRangeException while Load runs, so the container cannot be built.
 */
using Autofac;
using QuadeTra.LiveStats.Configuration;
using QuadeTra.LiveStats.Configuration.Environments;
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Football.Aggregators.ActionLog;
using QuadeTra.LiveStats.Football.Aggregators.ActivePeriod;
using QuadeTra.LiveStats.Football.Aggregators.BoxStats;
using QuadeTra.LiveStats.Football.Aggregators.GameSetup;
using QuadeTra.LiveStats.Football.Aggregators.Metrics;
using QuadeTra.LiveStats.Football.Aggregators.PitchState;
using QuadeTra.LiveStats.Football.Aggregators.PlayByPlay;
using QuadeTra.LiveStats.Football.Aggregators.PlayerOnPitchTimeCalculator;
using QuadeTra.LiveStats.Football.Aggregators.PlayersOnPitchCalculator;
using QuadeTra.LiveStats.Football.Aggregators.Possession;
using QuadeTra.LiveStats.Football.Aggregators.ScoreStats;
using QuadeTra.LiveStats.Football.Configuration;
using QuadeTra.LiveStats.Football.Configuration.FixtureConfiguration;
using QuadeTra.LiveStats.Football.DesktopApp.Infrastructure;
using QuadeTra.LiveStats.Football.Domain;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.Bookings;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.Clocks;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.Goals;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.PenaltyShootouts;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.Shots;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.Substitutions;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.GameSetup.Formations;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.GameSetup.GameInformation;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.GameSetup.Players;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.GameSetup.TeamDetails;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.State;
using QuadeTra.LiveStats.Football.Hubs.Diagnostics;
using QuadeTra.LiveStats.Football.Hubs.ExistingGames;
using QuadeTra.LiveStats.Football.Hubs.Games;
using QuadeTra.LiveStats.Football.Hubs.Games.Flagging;
using QuadeTra.LiveStats.Football.Hubs.Games.Training;
using QuadeTra.LiveStats.Football.ReportingService.ReportDataAggregation;
using QuadeTra.LiveStats.Hubs.RemoteStorage.Interfaces;
using QuadeTra.LiveStats.Licensing.Clients;
using QuadeTra.LiveStats.Hubs.RemoteStorage.Services;
using QuadeTra.LiveStats.Publish.Interfaces;
using QuadeTra.LiveStats.RemoteStorage.Services;
using Microsoft.Extensions.Logging;
using System;

namespace QuadeTra.LiveStats.Football.DesktopApp.Modules
{
    /// <summary>
    /// Autofac runs Load once, when the module is passed to ContainerBuilder.RegisterModule; all
    /// registrations below happen at that point, not when services are resolved.
    /// </summary>
    public sealed class AppRegistrationModule : Module
    {
        /// <summary>
        /// Read only for IsRemoteDataStoreEnabled, which decides whether the remote store status
        /// service is registered.
        /// </summary>
        private readonly EnvironmentConfiguration _configuration;
        /// <summary>
        /// Drives every league switch in this class; it must be Intl or Altavan, since each switch
        /// throws for any other value.
        /// </summary>
        private readonly Configuration.League _league;

        /// <summary>
        /// Neither argument is checked here; a bad league value only surfaces later, when Load
        /// reaches the first league switch.
        /// </summary>
        public AppRegistrationModule(EnvironmentConfiguration configuration, Configuration.League league)
        {
            _configuration = configuration;
            _league = league;
        }

        protected override void Load(ContainerBuilder builder)
        {
            // The factory method is registered rather than the type, so the repository is built by
            // hand as a cache decorator around FixtureRepository. SingleInstance means one
            // decorator, and so one cache, is shared by every consumer for the container's
            // lifetime.
            builder.Register(CreateRepository).AsImplementedInterfaces().SingleInstance();

            builder.Register(CreateMachineIdProvider).AsImplementedInterfaces().SingleInstance();

            // Registered both as itself and by its interfaces with SingleInstance, so resolving
            // the class or any of its interfaces yields the same object.
            builder.RegisterType<GameLifecycleManager>().AsSelf().AsImplementedInterfaces().SingleInstance();

            // Only AsSelf, so consumers must ask for the concrete TrainingGameEventsGenerator
            // type; it is not reachable through any interface.
            builder.RegisterType<TrainingGameEventsGenerator>().AsSelf().SingleInstance();

            builder.RegisterType<GameLifecycleSignals>().AsImplementedInterfaces().SingleInstance();
            builder.RegisterType<LicenseImagesClient>().AsImplementedInterfaces().SingleInstance();

            // When the remote data store is disabled, this module provides no
            // IRemoteStoreStatusService, and the five dependencies that
            // CreateRemoteStoreStatusService resolves are never needed from here.
            if (_configuration.IsRemoteDataStoreEnabled)
            {
                builder.Register(CreateRemoteStoreStatusService).AsImplementedInterfaces().SingleInstance();
            }

            // The lambda ignores the component context and defers CreateFixtureConfiguration until
            // first resolution; with SingleInstance it then runs at most once. An unknown league
            // would throw there, but RegisterAggregators below throws first during Load.
            builder.Register(_ => CreateFixtureConfiguration()).AsSelf().SingleInstance();

            // From here the helpers register league-dependent sets. Each one throws for an unknown
            // league, so the first of them, RegisterAggregators, stops Load before any flagger,
            // validation or handler is added.
            RegisterAggregators(builder);

            RegisterFlaggers(builder);

            RegisterValidations(builder);

            RegisterCommandHandlers(builder);

            base.Load(builder);
        }

        /// <summary>
        /// Both leagues register the same nine handler class names, which sit in different
        /// namespaces: Domain.CommandHandlers.Football for Intl and Domain.CommandHandlers.Soccer
        /// for Altavan. The names are fully qualified because the short names collide. Adding a
        /// handler for one league usually means adding its counterpart in the other case.
        /// </summary>
        private void RegisterCommandHandlers(ContainerBuilder builder)
        {
            switch (_league)
            {
                case Configuration.League.Intl:
                    // AsCommandHandler is a project registration extension; each line adds one
                    // handler type through it with no lifetime set here.
                    builder.RegisterType<Domain.CommandHandlers.Football.Clock.StartClockCommandHandler>().AsCommandHandler();
                    builder.RegisterType<Domain.CommandHandlers.Football.Shots.AssignShotOutcomeCommandHandler>().AsCommandHandler();
                    builder.RegisterType<Domain.CommandHandlers.Football.Shots.InsertShotCommandHandler>().AsCommandHandler();
                    builder.RegisterType<Domain.CommandHandlers.Football.Shots.EditShotCommandHandler>().AsCommandHandler();
                    builder.RegisterType<Domain.CommandHandlers.Football.Penalties.AssignPenaltyOutcomeCommandHandler>().AsCommandHandler();
                    builder.RegisterType<Domain.CommandHandlers.Football.PenaltyShootouts.AssignPenaltyShootoutOutcomeCommandHandler>().AsCommandHandler();
                    builder.RegisterType<Domain.CommandHandlers.Football.Cards.AssignCardTypeCommandHandler>().AsCommandHandler();
                    builder.RegisterType<Domain.CommandHandlers.Football.Cards.AllocateCardToTeamMemberCommandHandler>().AsCommandHandler();
                    builder.RegisterType<Domain.CommandHandlers.Football.State.EditPhaseEndCommandHandler>().AsCommandHandler();
                    break;
                case Configuration.League.Altavan:
                    builder.RegisterType<Domain.CommandHandlers.Soccer.Clock.StartClockCommandHandler>().AsCommandHandler();
                    builder.RegisterType<Domain.CommandHandlers.Soccer.Shots.AssignShotOutcomeCommandHandler>().AsCommandHandler();
                    builder.RegisterType<Domain.CommandHandlers.Soccer.Shots.InsertShotCommandHandler>().AsCommandHandler();
                    builder.RegisterType<Domain.CommandHandlers.Soccer.Shots.EditShotCommandHandler>().AsCommandHandler();
                    builder.RegisterType<Domain.CommandHandlers.Soccer.Penalties.AssignPenaltyOutcomeCommandHandler>().AsCommandHandler();
                    builder.RegisterType<Domain.CommandHandlers.Soccer.PenaltyShootouts.AssignPenaltyShootoutOutcomeCommandHandler>().AsCommandHandler();
                    builder.RegisterType<Domain.CommandHandlers.Soccer.Cards.AssignCardTypeCommandHandler>().AsCommandHandler();
                    builder.RegisterType<Domain.CommandHandlers.Soccer.Cards.AllocateCardToTeamMemberCommandHandler>().AsCommandHandler();
                    builder.RegisterType<Domain.CommandHandlers.Soccer.State.EditPhaseEndCommandHandler>().AsCommandHandler();
                    break;
                default:
                    // Thrown without a parameter name or message, so the exception does not say
                    // which league value was rejected.
                    throw new ArgumentOutOfRangeException();
            }
        }
        /// <summary>
        /// Two validations are registered for every league. Each league then adds 26 of its own,
        /// covering the same commands with a Football or Altavan prefix. None sets a lifetime, so
        /// Autofac's default of a new instance per dependency applies.
        /// </summary>
        private void RegisterValidations(ContainerBuilder builder)
        {
            // Placed before the switch because these two validations are shared by both leagues.
            builder.RegisterType<DeclarePlayersOnPitchCommandValidation>().AsImplementedInterfaces();
            builder.RegisterType<PrepareForKickOffCommandValidation>().AsImplementedInterfaces();

            switch (_league)
            {
                case Configuration.League.Intl:
                    // The Intl list is ordered differently from the Altavan list (for example,
                    // insert-injury-time sits here but near the end there). When adding a
                    // validation, check both cases by name, not by position.
                    builder.RegisterType<FootballUpdateTeamDetailsCommandValidation>().AsImplementedInterfaces();
                    builder.RegisterType<FootballUpdatePlayersCommandValidation>().AsImplementedInterfaces();
                    builder.RegisterType<FootballUpdateTeamFormationsCommandValidation>().AsImplementedInterfaces();
                    builder.RegisterType<FootballClockCommandValidation>().AsImplementedInterfaces();
                    builder.RegisterType<FootballSetClockCommandValidation>().AsImplementedInterfaces();
                    builder.RegisterType<FootballUpdateGameInformationCommandValidation>().AsImplementedInterfaces();
                    builder.RegisterType<FootballAddInjuryTimeCommandValidation>().AsImplementedInterfaces();
                    builder.RegisterType<FootballEditInjuryTimeCommandValidation>().AsImplementedInterfaces();
                    builder.RegisterType<FootballInsertInjuryTimeCommandValidation>().AsImplementedInterfaces();
                    builder.RegisterType<FootballAddSecondAssistCommandValidation>().AsImplementedInterfaces();
                    builder.RegisterType<FootballEditGoalCommandValidation>().AsImplementedInterfaces();
                    builder.RegisterType<FootballInsertGoalCommandValidation>().AsImplementedInterfaces();
                    builder.RegisterType<FootballAssignSaveOnShotCommandValidation>().AsImplementedInterfaces();
                    builder.RegisterType<FootballEditShotCommandValidation>().AsImplementedInterfaces();
                    builder.RegisterType<FootballInsertShotCommandValidation>().AsImplementedInterfaces();
                    builder.RegisterType<FootballAssignBookingReasonCommandValidation>().AsImplementedInterfaces();
                    builder.RegisterType<FootballEditBookingCommandValidation>().AsImplementedInterfaces();
                    builder.RegisterType<FootballInsertBookingCommandValidation>().AsImplementedInterfaces();
                    builder.RegisterType<FootballWaveSubstitutionCommandValidation>().AsImplementedInterfaces();
                    builder.RegisterType<FootballAssignCardTypeCommandValidation>().AsImplementedInterfaces();
                    builder.RegisterType<FootballAllocateCardToTeamMemberCommandValidation>().AsImplementedInterfaces();
                    builder.RegisterType<FootballAllocateGoalToPlayerCommandValidation>().AsImplementedInterfaces();
                    builder.RegisterType<FootballAbandonGameCommandValidation>().AsImplementedInterfaces();
                    builder.RegisterType<FootballChangePlayersForPenaltyShootoutCommandValidation>().AsImplementedInterfaces();
                    builder.RegisterType<FootballStartCurrentPhaseCommandValidation>().AsImplementedInterfaces();
                    builder.RegisterType<FootballChangePotentialInjuryTimeCommandValidation>().AsImplementedInterfaces();
                    break;
                case Configuration.League.Altavan:
                    // Altavan counterparts of the Intl validations above, one for one by command
                    // name.
                    builder.RegisterType<AltavanUpdateTeamDetailsCommandValidation>().AsImplementedInterfaces();
                    builder.RegisterType<AltavanUpdatePlayersCommandValidation>().AsImplementedInterfaces();
                    builder.RegisterType<AltavanUpdateTeamFormationsCommandValidation>().AsImplementedInterfaces();
                    builder.RegisterType<AltavanClockCommandValidation>().AsImplementedInterfaces();
                    builder.RegisterType<AltavanSetClockCommandValidation>().AsImplementedInterfaces();
                    builder.RegisterType<AltavanUpdateGameInformationCommandValidation>().AsImplementedInterfaces();
                    builder.RegisterType<AltavanAddInjuryTimeCommandValidation>().AsImplementedInterfaces();
                    builder.RegisterType<AltavanEditInjuryTimeCommandValidation>().AsImplementedInterfaces();
                    builder.RegisterType<AltavanAddSecondAssistCommandValidation>().AsImplementedInterfaces();
                    builder.RegisterType<AltavanEditGoalCommandValidation>().AsImplementedInterfaces();
                    builder.RegisterType<AltavanInsertGoalCommandValidation>().AsImplementedInterfaces();
                    builder.RegisterType<AltavanAssignBookingReasonCommandValidation>().AsImplementedInterfaces();
                    builder.RegisterType<AltavanEditBookingCommandValidation>().AsImplementedInterfaces();
                    builder.RegisterType<AltavanInsertBookingCommandValidation>().AsImplementedInterfaces();
                    builder.RegisterType<AltavanAssignSaveOnShotCommandValidation>().AsImplementedInterfaces();
                    builder.RegisterType<AltavanEditShotCommandValidation>().AsImplementedInterfaces();
                    builder.RegisterType<AltavanInsertShotCommandValidation>().AsImplementedInterfaces();
                    builder.RegisterType<AltavanWaveSubstitutionCommandValidation>().AsImplementedInterfaces();
                    builder.RegisterType<AltavanAssignCardTypeCommandValidation>().AsImplementedInterfaces();
                    builder.RegisterType<AltavanAllocateCardToTeamMemberCommandValidation>().AsImplementedInterfaces();
                    builder.RegisterType<AltavanAllocateGoalToPlayerCommandValidation>().AsImplementedInterfaces();
                    builder.RegisterType<AltavanAbandonGameCommandValidation>().AsImplementedInterfaces();
                    builder.RegisterType<AltavanChangePlayersForPenaltyShootoutCommandValidation>().AsImplementedInterfaces();
                    builder.RegisterType<AltavanStartCurrentPhaseCommandValidation>().AsImplementedInterfaces();
                    builder.RegisterType<AltavanInsertInjuryTimeCommandValidation>().AsImplementedInterfaces();
                    builder.RegisterType<AltavanChangePotentialInjuryTimeCommandValidation>().AsImplementedInterfaces();
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Fourteen aggregators are registered the same way for every league through the project's
        /// AsAggregator extension. The switch then adds exactly one box stats calculator, chosen by
        /// league.
        /// </summary>
        private void RegisterAggregators(ContainerBuilder builder)
        {
            // Registration order only changes which component Autofac returns by default when
            // several share a service and a single instance is resolved; a list of all of them
            // follows this order.
            builder.RegisterType<ExistingGamesAggregator>().AsAggregator();
            builder.RegisterType<GameAggregator>().AsAggregator();
            builder.RegisterType<DiagnosticsAggregator>().AsAggregator();
            builder.RegisterType<ActionLogAggregator>().AsAggregator();
            builder.RegisterType<ReportDataAggregator>().AsAggregator();
            builder.RegisterType<PhaseAggregator>().AsAggregator();
            builder.RegisterType<PlayByPlayCalculator>().AsAggregator();
            builder.RegisterType<GameSetupAggregator>().AsAggregator();
            builder.RegisterType<MetricsLoggerAggregator>().AsAggregator();
            builder.RegisterType<ScoreCalculator>().AsAggregator();
            builder.RegisterType<PlayersOnPitchAggregator>().AsAggregator();
            builder.RegisterType<PlayerPlayTimeCalculator>().AsAggregator();
            builder.RegisterType<BallMovementAggregator>().AsAggregator();
            builder.RegisterType<PossessionCalculator>().AsAggregator();

            switch (_league)
            {
                case Configuration.League.Intl:
                    builder.RegisterType<FootballBoxStatsCalculator>().As<BoxStatsCalculator>().AsAggregator();
                    break;
                case Configuration.League.Altavan:
                    builder.RegisterType<SoccerBoxStatsCalculator>().As<BoxStatsCalculator>().AsAggregator();
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Thirteen flaggers are shared by both leagues, plus ActionContainerFlagger, which is
        /// registered as its concrete type only. The league switch adds substitution-related
        /// flaggers: Intl gets two and Altavan gets one.
        /// </summary>
        private void RegisterFlaggers(ContainerBuilder builder)
        {
            // AsSelf only, unlike the flaggers below, so this class is reachable only by its own
            // type and not through any interface it implements.
            builder.RegisterType<ActionContainerFlagger>().AsSelf();
            builder.RegisterType<NoActiveGkFlagger>().AsImplementedInterfaces();
            builder.RegisterType<EjectedByCardFlagger>().AsImplementedInterfaces();
            builder.RegisterType<PlayerNotOnPitchFlagger>().AsImplementedInterfaces();
            builder.RegisterType<SecondYellowWithoutFirstFlagger>().AsImplementedInterfaces();
            builder.RegisterType<ExcessiveYellowCardsFlagger>().AsImplementedInterfaces();
            builder.RegisterType<YellowCardWithVarFlagger>().AsImplementedInterfaces();
            builder.RegisterType<InjuryOffPitchFlagger>().AsImplementedInterfaces();
            builder.RegisterType<VarLinkToDifferentActionThanTypeFlagger>().AsImplementedInterfaces();
            builder.RegisterType<GoalKeeperChangeWithNotActiveKeeperFlagger>().AsImplementedInterfaces();
            builder.RegisterType<EffectActionWithEarlierTimeThanCauseActionFlagger>().AsImplementedInterfaces();
            builder.RegisterType<EffectActionWithSameTeamAsCauseActionFlagger>().AsImplementedInterfaces();
            builder.RegisterType<KickOffWithoutScoringFlagger>().AsImplementedInterfaces();
            builder.RegisterType<ScoringActionWithoutKickOffFlagger>().AsImplementedInterfaces();

            switch (_league)
            {
                case Configuration.League.Intl:
                    // Intl is the only league that registers a substitution-limit flagger; Altavan
                    // registers only its own return-substitution flagger.
                    builder.RegisterType<ReturnSubstitutionFlagger>().AsImplementedInterfaces();
                    builder.RegisterType<LimitOfSubstitutionsFlagger>().AsImplementedInterfaces();
                    break;
                case Configuration.League.Altavan:
                    builder.RegisterType<AltavanReturnSubstitutionFlagger>().AsImplementedInterfaces();
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// Builds a fresh FixtureConfiguration from the league's static factory on every call; the
        /// singleton registration in Load is what limits it to one call per container. For example,
        /// with _league set to Altavan it returns
        /// AltavanFixtureConfiguration.CreateFixtureConfiguration(), and for any value other than
        /// Intl or Altavan it throws.
        /// </summary>
        public FixtureConfiguration CreateFixtureConfiguration()
        {
            FixtureConfiguration config;

            switch (_league)
            {
                case Configuration.League.Intl:
                    config = InternationalFixtureConfiguration.CreateFixtureConfiguration();
                    break;
                case Configuration.League.Altavan:
                    config = AltavanFixtureConfiguration.CreateFixtureConfiguration();
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }

            return config;
        }

        /// <summary>
        /// Static because it uses no module state. IEventStore must be registered in the same
        /// container; otherwise Autofac throws a DependencyResolutionException on first resolution
        /// of the repository. The FixtureRepository is created only inside the decorator, so
        /// nothing can reach it undecorated through this registration.
        /// </summary>
        private static IAggregateRepository<Football.Domain.Fixture, string> CreateRepository(IComponentContext context)
        {
            // Keyed by string id and typed to the Football domain Fixture aggregate. Because the
            // registration is SingleInstance, this decorator and its cache are built once and
            // shared by all consumers.
            return new AggregateRepositoryCacheDecorator<Football.Domain.Fixture, string>(
                new FixtureRepository(context.Resolve<IEventStore>()));
        }

        /// <summary>
        /// The context parameter is unused; it exists only so the method fits the
        /// Func&lt;IComponentContext, T&gt; shape that builder.Register expects.
        /// </summary>
        private static IMachineIdProvider CreateMachineIdProvider(IComponentContext context)
        {
            return new MachineIdProvider();
        }

        /// <summary>
        /// Used only when IsRemoteDataStoreEnabled is true. It resolves five collaborators
        /// explicitly, and each must be registered in the container, or the first resolution of
        /// IRemoteStoreStatusService fails. Because the registration is SingleInstance, these
        /// collaborators are resolved once and captured for the container's lifetime.
        /// </summary>
        private IRemoteStoreStatusService CreateRemoteStoreStatusService(IComponentContext context)
        {
            // The arguments are resolved in constructor parameter order, so this list must be
            // updated to match whenever the RemoteStoreStatusService constructor signature
            // changes.
            return new RemoteStoreStatusService(
                context.Resolve<ILogger<RemoteStoreStatusService>>(),
                context.Resolve<IRemoteDataStoreSendingServicesManager>(),
                context.Resolve<IRemoteStoreHubClientNotifier>(),
                context.Resolve<IRemoteFixtureService>(),
                context.Resolve<Connection.IPublishStateHandler>()
            );
        }
    }
}
