/*
 * Builds a GameController for a fixture id from components resolved out of the Autofac context.
 * The normal path uses the event store registered under the name "EventStore", and test mode uses
 * the one named "InMemoryEventStore". Both paths resolve the command executor and event publisher
 * the same way and return a new controller on each call.
 */
using Autofac;
using QuadeTra.LiveStats.GameServer;
using QuadeTra.LiveStats.GameServer.Commanding;
using QuadeTra.LiveStats.GameServer.EventPublishing;
using QuadeTra.LiveStats.Domain;
using QuadeTra.Logging;

namespace QuadeTra.LiveStats.Basketball.Infrastructure
{
    public class GameControllerFactory : IGameControllerFactory
    {
        private static readonly ILogger _logger = LoggerManager.GetLogger<GameControllerFactory>();
        private readonly IComponentContext _context;

        public GameControllerFactory(IComponentContext context)
        {
            _context = context;
        }

        public IGameController Create(string fixtureId)
        {
            _logger.Info("Creating {0} instance for {1}.", nameof(GameController), fixtureId);
            var eventStore = _context.ResolveNamed<IEventStore>("EventStore");
            return Create(fixtureId, eventStore);
        }

        public IGameController CreateInTestMode(string fixtureId)
        {
            _logger.Info("Creating {0} instance for {1} in test mode", nameof(GameController), fixtureId);
            var eventStore = _context.ResolveNamed<IEventStore>("InMemoryEventStore");
            return Create(fixtureId, eventStore);
        }

        /// <summary>
        /// The executor and publisher are resolved on every call, so whether controllers share them
        /// depends on how they are registered.
        /// </summary>
        private IGameController Create(string fixtureId, IEventStore eventStore)
        {
            var commandExecutor = _context.Resolve<ICommandExecutor>();
            var eventPublisher = _context.Resolve<IEventPublisher>();
            return new GameController(fixtureId, commandExecutor, eventStore, eventPublisher);
        }
    }
}
