/*
 * Builds a new GameController for a fixture on each call, resolving its command executor and event
 * publisher from the container. The two public entry points differ only in the named event store
 * they resolve: EventStore for normal games and InMemoryEventStore for test mode.
 */
using Autofac;
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.GameServer;
using QuadeTra.LiveStats.GameServer.Commanding;
using QuadeTra.LiveStats.GameServer.EventPublishing;
using QuadeTra.Logging;

namespace QuadeTra.LiveStats.Basketball.WinDesktop.Infrastructure
{
    public class GameControllerFactory : IGameControllerFactory
    {
        private static readonly ILogger Logger = LoggerManager.GetLogger<GameControllerFactory>();

        private readonly IComponentContext context;


        public GameControllerFactory(IComponentContext context)
        {
            this.context = context;
        }


        public IGameController Create(string fixtureId)
        {
            Logger.Info("Creating {0} instance for {1}.", nameof(GameController), fixtureId);

            var eventStore = context.ResolveNamed<IEventStore>("EventStore");
            return Create(fixtureId, eventStore);
        }

        public IGameController CreateInTestMode(string fixtureId)
        {
            Logger.Info("Creating {0} instance for {1} in test mode", nameof(GameController), fixtureId);

            var eventStore = context.ResolveNamed<IEventStore>("InMemoryEventStore");
            return Create(fixtureId, eventStore);
        }

        /// <summary>
        /// Dependencies are resolved from the context given to the constructor, so their lifetimes
        /// follow that context's registrations. The controller itself is never cached here.
        /// </summary>
        private IGameController Create(string fixtureId, IEventStore eventStore)
        {
            var commandExecutor = context.Resolve<ICommandExecutor>();
            var eventPublisher = context.Resolve<IEventPublisher>();
            return new GameController(fixtureId, commandExecutor, eventStore, eventPublisher);
        }
    }
}
