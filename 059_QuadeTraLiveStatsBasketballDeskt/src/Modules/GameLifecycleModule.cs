/*
 * Extends the shared desktop game lifecycle registration with the basketball GameManager. The base
 * module's registrations load first. Then one shared GameManager is registered both as itself and
 * under every interface it implements. It is built by a factory that resolves all of its
 * collaborators from the container.
 */
using System.Collections.Generic;
using Autofac;
using QuadeTra.LiveStats.Aggregation.V2;
using QuadeTra.LiveStats.Authentication;
using QuadeTra.LiveStats.Basketball.Connection;
using QuadeTra.LiveStats.Basketball.Domain;
using QuadeTra.LiveStats.Basketball.Hubs.GameSetup;
using QuadeTra.LiveStats.Basketball.Hubs.Infrastructure;
using QuadeTra.LiveStats.Basketball.LocalStorage;
using QuadeTra.LiveStats.Basketball.LocalStorage.Providers;
using QuadeTra.LiveStats.Basketball.Prematch;
using QuadeTra.LiveStats.Configuration.Application;
using QuadeTra.LiveStats.Configuration.Environments;
using QuadeTra.LiveStats.Connection;
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.ExternalDevices.ScoreboardIntegration.Controllers;
using QuadeTra.LiveStats.ExternalDevices.ScoreboardIntegration.Output.Sports;
using QuadeTra.LiveStats.GameLifecycle;
using QuadeTra.LiveStats.GameLifecycle.Services.Settings;
using QuadeTra.LiveStats.Infrastructure.Commanding;
using QuadeTra.LiveStats.Licensing.Services;
using QuadeTra.LiveStats.LocalStorage.LocalGames;
using QuadeTra.LiveStats.ReportingStorage;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Options;

namespace QuadeTra.LiveStats.Basketball.DesktopApp.Modules
{
    /// <summary>
    /// The primary-constructor environment goes straight to the base module and is not kept here.
    /// </summary>
    internal sealed class GameLifecycleModule(ILiveStatsEnvironment environment) : DesktopBase.Modules.GameLifecycleModule(environment)
    {
        protected override void Load(ContainerBuilder builder)
        {
            // Calling base first puts these registrations after the base ones. Under Autofac's
            // default the last registration for a service wins, so any interface both modules
            // register resolves to GameManager.
            base.Load(builder);

            // AsSelf lets consumers request the concrete GameManager and receive the same shared
            // object that its interfaces resolve to.
            builder.Register(CreateGameManager)
                .AsSelf()
                .AsImplementedInterfaces()
                .SingleInstance();
        }

        /// <summary>
        /// The scoreboard controller uses ResolveOptional, so GameManager receives null when none
        /// is registered. Every other dependency must be registered or resolution fails.
        /// IEnumerable&lt;IEventStreamSubscriber&gt; gathers all registered subscribers and is
        /// empty when there are none.
        /// </summary>
        private GameManager CreateGameManager(IComponentContext context)
            => new(
                context.Resolve<ILogger<GameManager>>(),
                context.Resolve<IOptions<GameLifecycleManagerSettings>>(),
                context.Resolve<ILocalGameRepository>(),
                context.Resolve<ICommandSender>(),
                context.Resolve<IEnumerable<IEventStreamSubscriber>>(),
                context.Resolve<IAggregateRepository<Fixture, string>>(),
                context.ResolveOptional<IScoreboardInterfaceController<BasketballScoreboardModel>>(),
                context.Resolve<IPublishStateHandler>(),
                context.Resolve<IAuthenticationService>(),
                context.Resolve<IApplicationMetadata>(),
                context.Resolve<IPrematchService>(),
                context.Resolve<IActiveLicenseProvider>(),
                context.Resolve<GameSetupReadModelAggregator>(),
                context.Resolve<GameSetupViewModelFactory>(),
                context.Resolve<IGameDataManager>(),
                context.Resolve<ISetupDataProvider>(),
                context.Resolve<IPublishingFixtureIdHelper>(),
                context.Resolve<IReportsStorageService>(),
                context.Resolve<IUserAuthenticationSession>(),
                context.Resolve<IGameLifecycleDeleteService>(),
                context.Resolve<IGameLifecycleStatusService>());
    }
}
