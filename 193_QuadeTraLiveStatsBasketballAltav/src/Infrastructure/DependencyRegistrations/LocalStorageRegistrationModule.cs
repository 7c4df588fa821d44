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
        /// <summary>
        /// Local game data lives in its own database, LocalDataDatabaseName, apart from the event
        /// store database. Both store lookups return the shared singleton instances.
        /// </summary>
        private IGameDataManager CreateGameDataManager(IComponentContext context)
        {
            return new GameDataManager(
                new Repository(this.configuration.LocalDataDatabaseName),
                context.ResolveNamed<IEventStore>(InfrastructureRegistrationModule.CachedEventStoreComponentName),
                context.ResolveNamed<IEventStore>(InfrastructureRegistrationModule.InMemoryEventStoreComponentName),
                context.Resolve<ITwoWayTranslator<Event, EventDto>>());
        }
    }
}
