/*
 * Runs commands for one fixture and gets the resulting events published. ProcessCommand validates
 * a command, then hands it to the command executor under a lock shared with Start, Stop and
 * GetAllEvents, and turns any failure into a CommandResult instead of throwing. Publishing is
 * driven by the event store: between Start and Stop the controller listens to its EventsStored
 * event and forwards the events to the publisher only while in Master mode. Start must run before
 * ProcessCommand, which throws while the controller is not running; Stop undoes Start.
 */
using System;
using System.Linq;
using QuadeTra.LiveStats.Core.Extensions;
using QuadeTra.LiveStats.DataContracts;
using QuadeTra.LiveStats.DataContracts.Commands;
using QuadeTra.LiveStats.DataContracts.Events;
using QuadeTra.LiveStats.GameServer.Commanding;
using QuadeTra.LiveStats.GameServer.EventPublishing;
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Instrumentation;
using QuadeTra.LiveStats.Instrumentation.Model;
using QuadeTra.Logging;

namespace QuadeTra.LiveStats.GameServer
{
    /// <summary>
    /// Controls the state of the game with the series of Commands.
    /// </summary>
    public class GameController : IGameController
    {
        /// <summary>
        /// Static, so every controller instance shares one logger and one metric name generator.
        /// </summary>
        private static readonly ILogger _logger = LoggerManager.GetLogger<GameController>();
        private static readonly MetricNameGenerator _metricNameGenerator = MetricNameGenerator.Create<GameController>("-");

        private readonly ICommandExecutor _commandExecutor;
        private readonly IEventPublisher _eventPublisher;
        private readonly IEventStore _eventStore;
        /// <summary>
        /// Set and cleared only inside _commandLock, in Start and Stop; ProcessCommand reads it
        /// under the same lock.
        /// </summary>
        private bool _isRunning;

        public ControllerMode Mode { get; private set; }
        public string FixtureId { get; }

        /// <summary>
        /// Read on every call, so a SwitchMode changes the outcome of the next HandleEventsStored
        /// without restarting the controller.
        /// </summary>
        public bool IsMaster => Mode == ControllerMode.Master;

        /// <summary>
        /// Serialises command execution, event loading and Start/Stop, so a fixture never runs two
        /// commands at once.
        /// </summary>
        private readonly object _commandLock = new();

        /// <summary>
        /// Create new instance of GameController
        /// </summary>
        /// <param name="fixtureId">The identifier for the fixture</param>
        /// <param name="commandExecutor">The executor that applies commands to the state of the game.</param>
        /// <param name="eventStore">An eventStore which the controller can use to save and retrieve events.</param>
        /// <param name="eventPublisher">The publisher of events to use</param>
        public GameController(string fixtureId, ICommandExecutor commandExecutor, IEventStore eventStore,
            IEventPublisher eventPublisher)
        {
            FixtureId = fixtureId;

            _commandExecutor = commandExecutor;
            _eventStore = eventStore;
            _eventPublisher = eventPublisher;
        }

        /// <summary>
        /// The store may report events for any fixture, so the id check keeps other fixtures'
        /// events out, and non-master controllers publish nothing.
        /// </summary>
        private void HandleEventsStored(string fixtureId, Event[] events)
        {
            if (IsMaster && FixtureId == fixtureId)
            {
                _eventPublisher.Publish(fixtureId, events);
            }
        }

        /// <summary>
        /// Process incoming command, compute all data, store all events and publish them to listeners.
        /// </summary>
        public CommandResult ProcessCommand(Command command)
        {
            var commandType = command.GetType().Name;
            var metricContext = MetricContextBuilder.New().Add(nameof(FixtureId), FixtureId)
                .Add(nameof(command.CorrelationId), command.CorrelationId.ToString())
                .Add("CommandType", commandType).Build();
            // This timing covers validation and the wait for the lock; the inner AcquiredLock
            // timing covers only the work after the lock is taken, so the gap between them shows
            // lock contention.
            using (Instrument.BeginTiming(_metricNameGenerator.ReflectedName(), metricContext))
            {
                // Validation runs before the lock and before the running check, so an invalid
                // command gets a Validation error result even when the controller is stopped.
                var validationErrors = CommandValidator.ValidateCommand(command);
                if (validationErrors.Any())
                {
                    _logger.Warn("Command rejected. Invalid data received. FixtureId: {0}, CommandType: {1}", FixtureId,
                        commandType);
                    var validationErrorMessage = "Validation errors: " + string.Join(";", validationErrors);
                    return CommandResult.Error(command, validationErrorMessage,
                        false, ErrorKind.Validation);
                }

                lock (_commandLock)
                {
                    // Checked under the lock so that a concurrent Stop cannot finish between this
                    // check and the command execution.
                    if (!_isRunning)
                    {
                        throw new InvalidOperationException(
                            "Cannot process command, because controller is not running!");
                    }

                    using (Instrument.BeginTiming(_metricNameGenerator.ReflectedName("AcquiredLock"), metricContext))
                    {
                        // Failures are returned as error results, not rethrown; a DomainException
                        // keeps its own ErrorKind and Code, and any other exception is reported as
                        // Unclassified.
                        try
                        {
                            _commandExecutor.Execute(command);
                        }
                        catch (DomainException domainEx)
                        {
                            _logger.Error(domainEx,
                                "Failed to process command. FixtureId: {0}, CommandType: {1}, UserId: {2}, Source: {3}.",
                                FixtureId, commandType, command.UserId, command.Source);
                            return CommandResult.Error(command, domainEx.Message,
                                true, domainEx.ErrorKind, domainEx.Code);
                        }
                        catch (Exception ex)
                        {
                            _logger.Error(ex,
                                "Failed to process command. FixtureId: {0}, CommandType: {1}, UserId: {2}, Source: {3}.",
                                FixtureId, commandType, command.UserId, command.Source);
                            return CommandResult.Error(command, ex.Message, true, ErrorKind.Unclassified);
                        }
                    }
                }

                return CommandResult.Success(command);
            }
        }

        /// <summary>
        /// Gets all events that have ever been persisted for this fixture.
        /// </summary>
        public Event[] GetAllEvents()
        {
            try
            {
                // Any failure here, including one from the store, is rethrown as a
                // GameControllerException naming the fixture.
                var metricContext =
                    MetricContextBuilder.New().Add(nameof(FixtureId), FixtureId).Build();
                using (Instrument.BeginTiming(_metricNameGenerator.ReflectedName(), metricContext))
                {
                    // Taking the command lock keeps the load from interleaving with a running
                    // command, and ToArray enumerates the result before the lock is released.
                    lock (_commandLock)
                    {
                        return _eventStore.Load(FixtureId).ToArray();
                    }
                }
            }
            catch (Exception ex)
            {
                throw new GameControllerException(
                    string.Format("Couldn't retrieve persisted events for fixture {0}.", FixtureId), ex);
            }
        }

        /// <summary>
        /// Changes Mode without the lock and without a running check, so it works whether or not
        /// the controller has been started.
        /// </summary>
        public void SwitchMode(ControllerMode mode)
        {
            Mode = mode;
        }

        /// <summary>
        /// A second Start without a Stop throws, which also keeps the store handler from being
        /// attached twice.
        /// </summary>
        public void Start(ControllerMode mode)
        {
            lock (_commandLock)
            {
                if (_isRunning)
                {
                    throw new InvalidOperationException("Cannot start controller, because controller is already running!");
                }

                Mode = mode;
                // The handler is attached before OnStart and _isRunning is set last, so commands
                // are accepted only after the start steps have run.
                _eventStore.EventsStored += HandleEventsStored;
                OnStart();
                _isRunning = true;
            }
        }

        /// <summary>
        /// Stops the controller processing new commands and bootstrap requests.
        /// </summary>
        public void Stop()
        {
            lock (_commandLock)
            {
                // Stopping an already stopped controller only logs a warning and returns.
                if (!_isRunning)
                {
                    _logger.Warn("Attempt to stop GameController that is not running. Fixture: {0}", FixtureId);
                    return;
                }

                _logger.Debug("Stopping GameController for Fixture: {0}", FixtureId);
                // OnStop runs while the controller still counts as running; the store handler is
                // detached last.
                OnStop();
                _isRunning = false;
                _eventStore.EventsStored -= HandleEventsStored;
            }
        }

        /// <summary>
        /// Useful for providing behaviour when the game controller starts (for example, Master specific subscriptions)
        /// </summary>
        protected virtual void OnStart()
        {
        }

        /// <summary>
        /// Useful for providing behaviour when the game controller stops (for example, Master specific unsubscriptions)
        /// </summary>
        protected virtual void OnStop()
        {
        }
    }
}
