using System.Windows;
using Autofac;
using QuadeTra.Logging;
using QuadeTra.LiveStats.Basketball.Configuration;
using QuadeTra.LiveStats.Basketball.Infrastructure;
using QuadeTra.LiveStats.Basketball.LocalStorage;
using QuadeTra.LiveStats.Basketball.LocalStorage.Sqlite;

using QuadeTra.LiveStats.Configuration;
using QuadeTra.LiveStats.Core.Translators;
using QuadeTra.LiveStats.DataContracts.Events;
using QuadeTra.LiveStats.Domain.Events;
using QuadeTra.LiveStats.EventStore;
using QuadeTra.LiveStats.GameServer.Commanding;
using QuadeTra.LiveStats.Infrastructure.Commanding;
using IEventStore = QuadeTra.LiveStats.Domain.IEventStore;
using QuadeTra.LiveStats.LocalStorage.LocalGames;
using QuadeTra.LiveStats.LocalStorage.ReportsSettings;
using IServiceBus = QuadeTra.LiveStats.Messaging.ServiceBus.IServiceBus;

namespace QuadeTra.LiveStats.Basketball.Altavan.WinDesktopApp.Infrastructure.DependencyRegistrations
{
    /// <summary>
    /// The game data manager uses the stores registered under InfrastructureRegistrationModule's
    /// names, so both modules must agree on them.
    /// </summary>
    public class LocalStorageRegistrationModule : Module
    {
        private readonly EnvironmentConfiguration configuration;

        public LocalStorageRegistrationModule(EnvironmentConfiguration configuration)
        {
            this.configuration = configuration;
        }
        protected override void Load(ContainerBuilder builder)
        {
            builder.Register(CreateGameDataManager).As<IGameDataManager>().SingleInstance();
        }

        /// <summary>
        /// Both store lookups return the shared singleton instances.
        /// </summary>
        private IGameDataManager CreateGameDataManager(IComponentContext context)
        {
            return new GameDataManager(
                context.Resolve<ILocalGameRepository>(),
                context.Resolve<IReportsSettingsRepository>(),
                context.ResolveNamed<IEventStore>(InfrastructureRegistrationModule.CachedEventStoreComponentName),
                context.ResolveNamed<IEventStore>(InfrastructureRegistrationModule.InMemoryEventStoreComponentName),
                context.Resolve<ITestGameDataManager>());
        }
    }
}
