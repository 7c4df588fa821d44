/*
 * Registers the football aggregation services with Autofac. Most aggregators, translators and
 * calculators live per lifetime scope, so each scope gets its own set, while the ruleset,
 * resources, play-end, translator-factory and penalty services are container-wide singletons. The
 * feed side is built by hand: CreateFeedClient assembles a FeedClientWithRequest from the
 * sport-bound input connection service, a FootballMessageSerializer and the default
 * ParametersMessage. CreateEventStreamSubscriber wraps that client, and CreateAggregator joins the
 * subscriber with publishing, output builders and a file-name prefix. Flaggers and penalty
 * enforcement are registered by helper methods called at the end of Load.
 */
using System.Reflection;
using Autofac;
using AutoMapper.Contrib.Autofac.DependencyInjection;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.GameSetups;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Mappers;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Participation;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Services;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Statistics.Drives;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Statistics.Calculators;

#region AmericanFootball.Common

using QuadeTra.LiveStats.AmericanFootball.Domain.Shared.LeagueRulesets;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.ActionLogs;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Flagging;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.PlayByPlay;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.PlayByPlay.GameActionTranslatorFactory;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.PlayByPlay.PlayByPlayMessageUtilities;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.PlayEnd;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Penalties;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Penalties.Enforcements;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Properties;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Resources;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Statistics;

#endregion

#region AmericanFootball.Compatibility

using QuadeTra.LiveStats.AmericanFootball.Compatibility.PeriodAggregation;
using QuadeTra.LiveStats.AmericanFootball.Compatibility.Publishing;
using QuadeTra.LiveStats.AmericanFootball.Compatibility.Publishing.Pak.GameStats;
using QuadeTra.LiveStats.AmericanFootball.Compatibility.Publishing.Translations.PlayByPlayTranslation;

#endregion

using QuadeTra.LiveStats.Aggregation.V2;
using QuadeTra.LiveStats.AmericanFootball.Compatibility.Feed;
using QuadeTra.LiveStats.AmericanFootball.Compatibility.Feed.DataContracts;
using QuadeTra.LiveStats.ALTAVAN.Compatibility;
using QuadeTra.LiveStats.ALTAVAN.Compatibility.Domain.InputConnections;
using QuadeTra.LiveStats.ALTAVAN.Compatibility.Services.FeedClients;
using QuadeTra.LiveStats.ALTAVAN.Compatibility.Services.Publishing;
using QuadeTra.LiveStats.ALTAVAN.Compatibility.Shared;
using QuadeTra.LiveStats.ALTAVAN.Compatibility.Shared.Feed;
using QuadeTra.LiveStats.ALTAVAN.Compatibility.Shared.InputConnections;
using QuadeTra.LiveStats.ALTAVAN.Compatibility.Shared.Output;
using QuadeTra.LiveStats.ALTAVAN.Compatibility.Shared.Publishing;
using Module = Autofac.Module;
using ResourceManager = System.Resources.ResourceManager;

namespace QuadeTra.LiveStats.AmericanFootball.Compatibility.Infrastructure.RegistrationModules
{
    public class AggregatorsRegistrationModule : Module
    {
        protected override void Load(ContainerBuilder builder)
        {
            // Adds AutoMapper with the profiles found in the assembly that holds
            // SharedAggregatorsProfile.
            builder.RegisterAutoMapper(false, typeof(SharedAggregatorsProfile).Assembly);

            // AsSelf on this factory exposes the returned FootballEventStreamSubscriber type,
            // which CreateAggregator resolves directly; within one scope that resolve and any
            // IEventStreamSubscriber resolve give the same instance, and so the same feed client.
            builder.Register(CreateEventStreamSubscriber)
                   .As<IEventStreamSubscriber>()
                   .AsSelf()
                   .InstancePerLifetimeScope();

            // AsSelf plus AsImplementedInterfaces with one per-scope lifetime means the class and
            // each of its interfaces resolve to a single shared instance inside a scope.
            builder.RegisterType<TotalStatisticsService>()
                   .AsSelf()
                   .AsImplementedInterfaces()
                   .InstancePerLifetimeScope();

            builder.RegisterType<GameSetupAggregator>()
                   .AsSelf()
                   .AsImplementedInterfaces()
                   .InstancePerLifetimeScope();

            // Only the interface is exposed, so resolving ParticipationAggregator by its class
            // fails.
            builder.RegisterType<ParticipationAggregator>().As<IParticipationService>().InstancePerLifetimeScope();

            builder.RegisterType<ActionLogAggregator>()
                   .AsSelf()
                   .AsImplementedInterfaces()
                   .InstancePerLifetimeScope();

            #region Services

            // These three can be reached only through the interfaces listed.
            builder.RegisterType<PlayStatisticsAggregator>().As<IPlayStatisticsService>().InstancePerLifetimeScope();
            builder.RegisterType<DriveStatisticsAggregator>().As<IDriveStatisticsService>().InstancePerLifetimeScope();
            builder.RegisterType<PlayByPlayTranslator>().As<IPlayByPlayModelTranslatorService>().InstancePerLifetimeScope();
            
            #endregion

            builder.RegisterType<PlaysTranslator>().As<IStatCrewCommandTranslator>().InstancePerLifetimeScope();
            builder.RegisterType<PeriodAggregator>()
                   .AsSelf()
                   .AsImplementedInterfaces()
                   .InstancePerLifetimeScope();

            builder.RegisterType<GameInfoBuilder>().AsSelf().InstancePerLifetimeScope();
            builder.RegisterType<PlayStatisticsCalculator>().AsSelf().InstancePerLifetimeScope();
            // One instance for the whole container; as an Autofac singleton its own dependencies
            // come from the root scope, not from the scope that first asks for it.
            builder.RegisterType<OutputContentBuilderProvider>().AsImplementedInterfaces().SingleInstance();

            // Exposes FootballAggregator under its class and every interface it implements, one
            // per scope.
            builder.Register(CreateAggregator).AsSelf().AsImplementedInterfaces().InstancePerLifetimeScope();

            builder.RegisterType<AltavanLeagueRuleset>().AsSelf().AsImplementedInterfaces().SingleInstance();

            // Built once by CreateTranslationsResourceManagerMediator and shared as
            // IResourceManager<Resources>.
            builder.Register(CreateTranslationsResourceManagerMediator).As<IResourceManager<Resources>>().SingleInstance();

            builder.RegisterType<PlayEndService>().AsImplementedInterfaces().SingleInstance();
            builder.RegisterType<GameActionTranslatorFactory>().AsSelf().AsImplementedInterfaces().SingleInstance();
            builder.RegisterType<PlayByPlayMessageUtilities>().AsSelf().AsImplementedInterfaces().SingleInstance();

            // Flaggers get Autofac's default per-dependency lifetime, while penalty services are
            // singletons.
            RegisterFlaggers(builder);
            RegisterPenaltyEnforcementServices(builder);
        }

        /// <summary>
        /// Built by hand so it can receive a new FileNameDecorator with the fbgame prefix; the
        /// other four arguments come from the container, and the subscriber is resolved by its
        /// concrete type.
        /// </summary>
        private FootballAggregator CreateAggregator(IComponentContext context)
        {
            return new FootballAggregator(context.Resolve<IPublishingService>(),
                                          new FileNameDecorator(FootballConstants.DefaultFileNamePrefix),
                                          context.Resolve<FootballEventStreamSubscriber>(),
                                          context.Resolve<IOutputContentBuilderProvider>(),
                                          context.Resolve<IPlayService>());
        }

        /// <summary>
        /// The same client object fills both constructor parameters, so whatever is done through
        /// one argument acts on the one instance.
        /// </summary>
        private FootballEventStreamSubscriber CreateEventStreamSubscriber(IComponentContext context)
        {
            var feedClient = CreateFeedClient(context);

            return new FootballEventStreamSubscriber(feedClient, feedClient);
        }

        /// <summary>
        /// Called once per subscriber, so each lifetime scope gets its own client, serializer and
        /// ParametersMessage instead of sharing them across the container.
        /// </summary>
        private FeedClientWithRequest CreateFeedClient(IComponentContext context)
        {
            var inputConnectionRepository = context.Resolve<InputConnectionRepository>();
            // Wraps the container's repository together with SportType.AmericanFootball.
            var inputConnectionService = new InputConnectionServiceBySport(inputConnectionRepository, SportType.AmericanFootball);
            var messageSerializer = new FootballMessageSerializer();
            // CreateDefault yields a fresh message asking for Events from id 0, which no other
            // client shares.
            var parametersMessage = ParametersMessage.CreateDefault();
            var feedClient = new FeedClientWithRequest(inputConnectionService, messageSerializer, parametersMessage);

            return feedClient;
        }

        /// <summary>
        /// Mediator over a single ResourceManager, the one belonging to Resources.
        /// </summary>
        private ResourceManagerMediator<Resources> CreateTranslationsResourceManagerMediator(IComponentContext d)
        {
            return new ResourceManagerMediator<Resources>(new[] { Resources.ResourceManager });
        }

        /// <summary>
        /// No lifetime is given, so each resolve creates a new flagger. Where several expose the
        /// same interface, resolving an IEnumerable of it returns all of them, and a single resolve
        /// returns the one registered last.
        /// </summary>
        private static void RegisterFlaggers(ContainerBuilder builder)
        {
            builder.RegisterType<GameActionAndPlayFlagger>().AsSelf().AsImplementedInterfaces();
            builder.RegisterType<NextPlayFlagger>().AsSelf().AsImplementedInterfaces();
            builder.RegisterType<GameClockPlayFlagger>().AsSelf().AsImplementedInterfaces();
            builder.RegisterType<ExceedingTimeoutFlagger>().AsSelf().AsImplementedInterfaces();
            builder.RegisterType<InvalidScoringPossessionFlagger>().AsSelf().AsImplementedInterfaces();
            builder.RegisterType<MissingPlayerFlagger>().AsSelf().AsImplementedInterfaces();
            builder.RegisterType<MissingYardLineFlagger>().AsSelf().AsImplementedInterfaces();
            builder.RegisterType<OvertimeGameActionFlagger>().AsSelf().AsImplementedInterfaces();
            builder.RegisterType<HolderPositionFlagger>().AsSelf().AsImplementedInterfaces();
        }

        /// <summary>
        /// The strategy, spot resolver and service are each one instance for the container, shared
        /// by every scope.
        /// </summary>
        private static void RegisterPenaltyEnforcementServices(ContainerBuilder builder)
        {
            builder.RegisterType<DefaultPenaltyEnforcementStrategy>().AsSelf().AsImplementedInterfaces().SingleInstance();
            builder.RegisterType<DefaultEnforcementSpotResolver>().AsSelf().AsImplementedInterfaces().SingleInstance();
            builder.RegisterType<PenaltyEnforcementService>().AsSelf().AsImplementedInterfaces().SingleInstance();
        }
    }
}
