/*
 * Registers, in one Load call, the shared action aggregator, the domain event handlers, the
 * application services, the process managers and the flaggers with Autofac. Most of them are
 * container-wide singletons exposed both as their concrete class and as every interface they
 * implement, so a consumer asking by class or by interface gets the same object. Event handlers
 * and process managers are found by scanning the assembly that declares their marker interface, so
 * a new implementation there is picked up without editing this module. Every flagger except
 * GameActionFlagger has no lifetime set, so Autofac's default applies: a new instance on each
 * resolution.
 */
using Autofac;
using QuadeTra.eScoresheet.Volleyball.Domain.ProcessManagers;
using QuadeTra.eScoresheet.Volleyball.Reporting.Services;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Aggregators;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Services;
using QuadeTra.eScoresheet.Volleyball.UiAggregation.ExistingGames;
using QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Flagging;
using QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Flagging.Sanctions;
using QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Services;
using System.Diagnostics.CodeAnalysis;
using SharedAggregators_ActionLogs_Services_ScoreboardService = QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Services.ScoreboardService;
using SharedAggregators_ActionLogs_Services_CountRecalculationService = QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Services.CountRecalculationService;

namespace QuadeTra.eScoresheet.Volleyball.Infrastructure.DependencyRegistrations
{
    [ExcludeFromCodeCoverage]
    public class AggregatorsRegistrationModule : Module
    {
        protected override void Load(ContainerBuilder builder)
        {
            RegisterSharedAggregators(builder);
            RegisterDomainEventHandlers(builder);
            RegisterServices(builder);
            RegisterProcessManagers(builder);
            RegisterFlaggers(builder);

            base.Load(builder);
        }
        
        private void RegisterSharedAggregators(ContainerBuilder builder)
        {
            // A single SharedActionAggregator is shared across the container, so whatever it holds
            // is seen by every consumer, whichever of its types they asked for.
            builder
                .RegisterType<SharedActionAggregator>()
                .AsImplementedInterfaces()
                .AsSelf()
                .SingleInstance();
        }

        private void RegisterDomainEventHandlers(ContainerBuilder builder)
        {
            // Only the assembly that declares IEventHandler is scanned, not this one, so handlers
            // defined in other assemblies are not registered here.
            var ap = typeof(IEventHandler).Assembly;
            // As<IEventHandler>() exposes only that interface, so handlers cannot be resolved by
            // their concrete type. They can be received together as IEnumerable<IEventHandler>,
            // and resolving a single IEventHandler yields only the last one registered.
            builder
                .RegisterAssemblyTypes(ap)
                .Where(t => t.IsAssignableTo<IEventHandler>())
                .As<IEventHandler>()
                .SingleInstance();
        }

        private void RegisterServices(ContainerBuilder builder)
        {
            // Each service below is a singleton under its class and its interfaces. If two of them
            // implement the same interface, resolving that interface alone returns whichever was
            // registered later in this method.
            builder
                .RegisterType<GameService>()
                .AsImplementedInterfaces()
                .AsSelf()
                .SingleInstance();
            
            builder
                .RegisterType<GameActionService>()
                .AsImplementedInterfaces()
                .AsSelf()
                .SingleInstance();
            
            builder
                .RegisterType<ReportService>()
                .AsImplementedInterfaces()
                .AsSelf()
                .SingleInstance();
            
            builder
                .RegisterType<ExistingGamesService>()
                .AsImplementedInterfaces()
                .AsSelf()
                .SingleInstance();

            // The alias names the exact ScoreboardService type from
            // SharedAggregators.ActionLogs.Services, so the registration does not depend on which
            // same-named type the other imported namespaces might offer.
            builder
                .RegisterType<SharedAggregators_ActionLogs_Services_ScoreboardService>()
                .AsImplementedInterfaces()
                .AsSelf()
                .SingleInstance();

            builder
                .RegisterType<SharedAggregators_ActionLogs_Services_CountRecalculationService>()
                .AsImplementedInterfaces()
                .AsSelf()
                .SingleInstance();

            builder
                .RegisterType<InjuryService>()
                .AsImplementedInterfaces()
                .AsSelf()
                .SingleInstance();

            builder
                .RegisterType<MedicalAssistanceService>()
                .AsImplementedInterfaces()
                .AsSelf()
                .SingleInstance();

            builder
                .RegisterType<SanctionService>()
                .AsImplementedInterfaces()
                .AsSelf()
                .SingleInstance();

            builder
                .RegisterType<CourtStateService>()
                .AsImplementedInterfaces()
                .AsSelf()
                .SingleInstance();
        }

        private static void RegisterProcessManagers(ContainerBuilder builder)
        {
            // Unlike the event handlers, process managers stay resolvable by their own type and by
            // every interface, not only IProcessManager, each as one shared instance.
            builder
                .RegisterAssemblyTypes(typeof(IProcessManager).Assembly)
                .Where(t => t.IsAssignableTo<IProcessManager>())
                .AsImplementedInterfaces()
                .AsSelf()
                .SingleInstance();
        }

        private void RegisterFlaggers(ContainerBuilder builder)
        {
            // GameActionFlagger is the only flagger given SingleInstance, so it alone is shared
            // across the container.
            builder
                .RegisterType<GameActionFlagger>()
                .AsImplementedInterfaces()
                .AsSelf()
                .SingleInstance();
            
            // From here on no lifetime is set, so each resolution creates a fresh flagger. A
            // singleton that takes one in its constructor keeps that single instance for as long
            // as the singleton lives.
            builder
                .RegisterType<PlayerOnCourtFlagger>()
                .AsImplementedInterfaces()
                .AsSelf();

            builder
                .RegisterType<SubstitutionCountExceededFlagger>()
                .AsImplementedInterfaces()
                .AsSelf();
            
            builder
                .RegisterType<TimeoutActionFlagger>()
                .AsImplementedInterfaces()
                .AsSelf();
            
            builder
                .RegisterType<HigherSanctionWasGivenFlagger>()
                .AsImplementedInterfaces()
                .AsSelf();
            
            builder
                .RegisterType<PenaltySanctionWasGivenForTeamFlagger>()
                .AsImplementedInterfaces()
                .AsSelf();
            
            builder
                .RegisterType<SanctionAlreadyGivenFlagger>()
                .AsImplementedInterfaces()
                .AsSelf();
            
            builder
                .RegisterType<SanctionDelayWarningIsMissingFlagger>()
                .AsImplementedInterfaces()
                .AsSelf();
            
            builder
                .RegisterType<SanctionPenaltyLimitExceededFlagger>()
                .AsImplementedInterfaces()
                .AsSelf();
            
            builder
                .RegisterType<ProtestWithoutRallyFlagger>()
                .AsImplementedInterfaces()
                .AsSelf();
            
            builder
                .RegisterType<InjuredPlayerOnCourtFlagger>()
                .AsImplementedInterfaces()
                .AsSelf();
            
            builder
                .RegisterType<ChallengeCountExceededFlagger>()
                .AsImplementedInterfaces()
                .AsSelf();
            
            // Flaggers are listed by hand rather than scanned, so a new flagger needs its own
            // block like this one before it can be resolved.
            builder
                .RegisterType<RecoveryInterruptionActionFlagger>()
                .AsImplementedInterfaces()
                .AsSelf();
        }
    }
}
