/*
 * Hosts live game controllers, one per fixture, on one node and coordinates with other hosts over
 * a service bus. Infrastructure commands start, stop or promote a fixture. Starting picks master
 * or slave mode from three sources: games announced by other hosts, the local event store, and a
 * rebootstrap request/response round trip bounded by a timeout. Each started controller gets its
 * own command, rebootstrap, event and (outside test mode) master-election subscriptions; the
 * master processes commands and answers rebootstraps, while slaves store incoming events and
 * rebootstrap on sequence gaps. Hosts exchange started, running and stopped messages to keep
 * RemoteGames current, and timers publish running announcements and per-controller heartbeats.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using QuadeTra.LiveStats.Aggregation;
using QuadeTra.LiveStats.DataContracts;
using QuadeTra.LiveStats.DataContracts.Commands;
using QuadeTra.LiveStats.DataContracts.Events;
using QuadeTra.LiveStats.DataContracts.Heartbeat;
using QuadeTra.LiveStats.DataContracts.InfrastructureCommands;
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.GameServer.ActiveGamesTracking;
using QuadeTra.LiveStats.GameServer.Communication;
using QuadeTra.LiveStats.GameServer.Commanding;
using QuadeTra.LiveStats.GameServer.DataContracts;
using QuadeTra.LiveStats.GameServer.Translators;
using QuadeTra.LiveStats.Instrumentation;
using QuadeTra.LiveStats.Messaging.ServiceBus;
using QuadeTra.LiveStats.Utils.Extensions;
using QuadeTra.LiveStats.Utils.Scheduling;
using QuadeTra.Logging;
using System.Collections.Concurrent;
using QuadeTra.LiveStats.Core;

namespace QuadeTra.LiveStats.GameServer
{
    /// <summary>
    /// Start must be called before Dispose, because Stop disposes the interval actions that only
    /// Start creates.
    /// </summary>
    public sealed class GameHost : IGameHost, IDisposable
    {
        private static readonly ILogger _logger = LoggerManager.GetLogger<GameHost>();
        private static readonly MetricNameGenerator _metricNameGenerator = MetricNameGenerator.Create<GameHost>("-");

        private readonly string _instanceName;
        private readonly string _equipmentGroup;
        /// <summary>
        /// Makes Dispose run Stop at most once; a second Dispose returns immediately.
        /// </summary>
        private bool _isDisposed;

        private readonly IServiceBus _serviceBus;
        /// <summary>
        /// Holds this host's two instance-wide subscription names, needed again in Stop to
        /// unsubscribe.
        /// </summary>
        private readonly Subscriptions _subscriptions;
        private readonly ISubscriptionConfigurator _subscriptionConfigurator;

        /// <summary>
        /// Fixtures this host announces as its own. Master starts and descriptor updates add or
        /// replace entries; StopGame removes them. Slave starts never add here.
        /// </summary>
        private GameDescriptorCollection localGames { get; }
        /// <summary>
        /// Fixtures announced by other hosts, maintained only by HandleRemoteGameHostMessage;
        /// CreateControllerItem reads it to decide whether a fixture is already running elsewhere.
        /// </summary>
        public GameDescriptorCollection RemoteGames { get; }
        /// <summary>
        /// One GameControllerItem per fixture started on this host, keyed by fixture id;
        /// heartbeats, command, event and rebootstrap handling all look controllers up here.
        /// </summary>
        public GameControllerCollection Controllers { get; }

        private readonly IIntervalActionFactory _intervalActionFactory;
        /// <summary>
        /// Heartbeat timer created in StartHeartbeats and disposed in StopHeartbeats.
        /// </summary>
        private IIntervalAction _intervalAction;
        /// <summary>
        /// Five-second timer that republishes the local game list; created in Start, disposed in
        /// Stop.
        /// </summary>
        private IIntervalAction _publishGameHostRunningAction;
        private readonly TimeSpan _gameControllerHeartbeatPuleRate;
        private readonly TimeSpan _gameControllerHeartbeatValidFor;
        private readonly IGameControllerFactory _gameControllerFactory;
        private readonly TimeProvider _timeProvider;
        private readonly IGameDescriptorProvider _gameDescriptorProvider;
        private readonly IEventStore _eventStore;
        /// <summary>
        /// Upper bound on how long Rebootstrap blocks waiting for a response before returning null.
        /// </summary>
        private readonly TimeSpan _rebootstrapRequestTimeout;

        /// <summary>
        /// Adapts a plain factory delegate into a GameControllerFactory and forwards everything
        /// else unchanged to the main constructor.
        /// </summary>
        public GameHost(
            string instanceName,
            string equipmentGroup,
            IServiceBus serviceBus,
            ISubscriptionConfigurator subscriptionConfigurator,
            Func<string, IGameController> gameControllerFactory,
            IEventStore eventStore,
            TimeProvider timeProvider,
            TimeSpan gameControllerHeartbeatPulseRate,
            TimeSpan gameControllerHeartbeatValidFor,
            TimeSpan rebootstrapRequestTimeout,
            IGameDescriptorProvider gameDescriptorProvider = null,
            IIntervalActionFactory intervalActionFactory = null) 
            : this(
                instanceName, 
                equipmentGroup,
                serviceBus,
                subscriptionConfigurator,
                new GameControllerFactory(gameControllerFactory),
                eventStore,
                timeProvider,
                gameControllerHeartbeatPulseRate, 
                gameControllerHeartbeatValidFor,
                rebootstrapRequestTimeout,
                gameDescriptorProvider,
                intervalActionFactory)
        {
        }

        public GameHost(
            string instanceName,
            string equipmentGroup,
            IServiceBus serviceBus,
            ISubscriptionConfigurator subscriptionConfigurator,
            IGameControllerFactory gameControllerFactory,
            IEventStore eventStore,
            TimeProvider timeProvider,
            TimeSpan gameControllerHeartbeatPuleRate,
            TimeSpan gameControllerHeartbeatValidFor,
            TimeSpan rebootstrapRequestTimeout,
            IGameDescriptorProvider gameDescriptorProvider = null,
            IIntervalActionFactory intervalActionFactory = null)
        {
            _instanceName = instanceName;
            _equipmentGroup = equipmentGroup;
            _serviceBus = serviceBus;
            // This first assignment is overwritten a few lines below, where a null argument falls
            // back to a new IntervalActionFactory.
            _intervalActionFactory = intervalActionFactory;
            _gameControllerHeartbeatPuleRate = gameControllerHeartbeatPuleRate;
            _gameControllerHeartbeatValidFor = gameControllerHeartbeatValidFor;
            _gameControllerFactory = gameControllerFactory;
            _subscriptionConfigurator = subscriptionConfigurator;
            _eventStore = eventStore;
            _timeProvider = timeProvider;
            _rebootstrapRequestTimeout = rebootstrapRequestTimeout;

            _intervalActionFactory = intervalActionFactory ?? new IntervalActionFactory();
            // Optional collaborators default here, so callers may pass null for the provider and
            // the interval factory.
            _gameDescriptorProvider = gameDescriptorProvider ?? new DefaultGameDescriptorProvider();

            Controllers = new GameControllerCollection();
            localGames = new GameDescriptorCollection();
            RemoteGames = new GameDescriptorCollection();
            // Subscription names get fresh GUIDs per GameHost instance, so two hosts sharing an
            // instance name still subscribe under distinct names.
            _subscriptions = new Subscriptions(instanceName);
        }

        /// <summary>
        /// Subscribes before announcing, so the GameHostRunningDto replies that peers send to
        /// GameHostStartedDto reach HandleRemoteGameHostMessage and fill RemoteGames.
        /// </summary>
        public void Start()
        {
            _subscriptionConfigurator.Subscribe(_subscriptions.InfrastructureCommand, _serviceBus, HandleInfrastructureCommand);
            _subscriptionConfigurator.Subscribe<GameHostMessageEnvelopeDto>(_subscriptions.GameHostMessage, _serviceBus, HandleRemoteGameHostMessage);
            _gameDescriptorProvider.GameDescriptorUpdated += OnGameDescriptorUpdated;
            _logger.Info("GameHost started: {0}", _instanceName);
            // Peers answer this with their own local game lists, which is how a fresh host learns
            // about games already running elsewhere.
            PublishGameHostMessage(new GameHostStartedDto());            
            _publishGameHostRunningAction = _intervalActionFactory.Create(5.Seconds(), PublishGameHostRunning);
            // Fires once right away and then every five seconds.
            _publishGameHostRunningAction.StartImmediate();
            StartHeartbeats();
        }

        /// <summary>
        /// Publishes one heartbeat per controller on every pulse; each controller is wrapped in its
        /// own try/catch so one failure does not skip the rest.
        /// </summary>
        private void StartHeartbeats()
        {
            _intervalAction = _intervalActionFactory.Create(_gameControllerHeartbeatPuleRate, () =>
            {
                foreach (var gameController in Controllers)
                {
                    try
                    {
                        RaiseControllerHeartbeat(gameController, _gameControllerHeartbeatValidFor);
                    }
                    catch (Exception e)
                    {
                        _logger.Error(e, "Error publishing heartbeat for fixture: {0}", gameController.GameController.FixtureId);
                    }
                }
            });
            _intervalAction.Start();
        }

        /// <summary>
        /// Picks the creation path by test mode and hands it to Controllers.TryAdd; when TryAdd
        /// returns false the fixture is treated as already started and only a warning is logged.
        /// </summary>
        private void StartGame(string fixtureId, Guid correlationId, bool startInTestMode)
        {
            Func<GameControllerItem> createController = startInTestMode ?
                () => CreateControllerItemForTestGame(fixtureId, correlationId):
                () => CreateControllerItem(fixtureId, correlationId);
            
            if (!Controllers.TryAdd(fixtureId, createController))
            { 
                _logger.Warn("GameController for specified match key is already started: {0}", fixtureId);
            }                     
        }

        private static void LogGameControllerCreation(string fixtureId, ControllerMode mode, string reason)
        {
            _logger.Notice("GameController of type: {0} was created for FixtureId: {1}. Reason: {2}", mode.ToString(), fixtureId, reason);
        }

        /// <summary>
        /// Test games always start as master, skip the master-election subscription and are never
        /// added to localGames, so they are not announced to other hosts.
        /// </summary>
        private GameControllerItem CreateControllerItemForTestGame(string fixtureId, Guid correlationId)
        {
            var item = new GameControllerItem(_gameControllerFactory.CreateInTestMode(fixtureId));
            item.GameController.Start(ControllerMode.Master);
            LogGameControllerCreation(fixtureId, ControllerMode.Master, "Test game");

            _subscriptionConfigurator.Subscribe(item.HandleCommandSubscriptionId, _serviceBus, HandleCommand, fixtureId);
            _subscriptionConfigurator.Subscribe<RebootstrapRequest>(item.RebootstrapSubscriptionId, _serviceBus, HandleRebootstrap, sub => sub.WithRoutingProperty(req => req.FixtureId, fixtureId));
            _subscriptionConfigurator.Subscribe<EventEnvelope>(item.EventSubscriptionId, _serviceBus, HandleEvent, sub => sub.WithRoutingProperty(req => req.FixtureId, fixtureId));

            //Do rebootstrap regardless of aggregation mode - for historical reason (try to load any historical latest snapshot)
            Rebootstrap(fixtureId, correlationId);
            return item;
        }
        
        /// <summary>
        /// Chooses the controller mode before creating the controller. Fixture already in
        /// RemoteGames: copy its events and run as slave. No local events: rebootstrap, and a null
        /// reply means recheck RemoteGames (slave) or start fresh as master, a ServiceApi reply
        /// means master with those events, and any other reply throws. Local events present: a
        /// HostingGame reply throws, a newer ServiceApi reply replaces the local events, and the
        /// host runs as master.
        /// </summary>
        private GameControllerItem CreateControllerItem(string fixtureId, Guid correlationId)
        {
            var mode = ControllerMode.Master;
            // Snapshot taken before localGames changes, so the announcement at the end can carry
            // both the before and after lists.
            var oldGames = localGames.ToArray();
            string reason = null;

            if (RemoteGames.Any(g => g.FixtureId == fixtureId))
            {
                LoadEventStoreFromRemoteGame(fixtureId, correlationId);
                mode = ControllerMode.Slave;

                reason = "Game was found in RemoteGames";
            }
            else
            {
                // Load returns the stored events for the fixture; an empty result means this host
                // has never stored events for it.
                if (!_eventStore.Load(fixtureId).Any())
                {
                    //Need to test for a running Game Controller, this covers the Aggregation is Storage use case, no need to test if !RemoteGames.Any()
                    var rebootstrapResponse = Rebootstrap(fixtureId, correlationId);
                    if (rebootstrapResponse == null)
                    {
                        // RemoteGames may have been filled by a peer's running message while
                        // Rebootstrap was blocked, so it is checked a second time.
                        if (RemoteGames.Any(g => g.FixtureId == fixtureId))
                        {
                            LoadEventStoreFromRemoteGame(fixtureId, correlationId);
                            mode = ControllerMode.Slave;

                            reason = "Game was found in RemoteGames";
                        }
                        else
                        {  
                            // If this is the first time we started this fixture and rebootstrapping, so we cannot run in slave mode
                            mode = ControllerMode.Master;

                            reason = "There was no events in EventStore first rebootstrap request time-outed and game did not appear on RemoteGames";
                        }
                    }
                    else
                    { 
                        // A ServiceApi reply comes from a data store rather than a running
                        // controller, so no other host is master and this host can take over with
                        // those events.
                        if (rebootstrapResponse.SourceType == RebootstrapResponseSourceTypeDto.ServiceApi)
                        {
                            mode = ControllerMode.Master;
                            _eventStore.Replace(fixtureId, rebootstrapResponse.Events);

                            reason = "Event store responded to rebootstrap";
                        }
                        else
                        {
                            var message = $"Failed to start Game Controller, there was no remote games open and we didn't have local events, " 
                                        + $"so checking Data Store to see if its more up to date and a Game Controller responded to a RebootstrapRequestDto. " 
                                        + $"Fixture ID: {fixtureId}";
                            _logger.Error(message);
                            throw new GameControllerException(message);
                        }
                    }
                    // This branch and the local-event branch record the fixture in localGames;
                    // slave starts add nothing.
                    localGames.TryAdd(_gameDescriptorProvider.CreateGameDescriptor(fixtureId));
                }
                else
                {
                    //There are events in EventStore - always test for a running controller.
                    var rebootstrapResponse = Rebootstrap(fixtureId, correlationId);
                    var locallySavedEvents = _eventStore.Load(fixtureId);
                    // A HostingGame reply means another host's controller is already master for
                    // this fixture, so starting a second master is refused.
                    if (rebootstrapResponse?.SourceType == RebootstrapResponseSourceTypeDto.HostingGame)
                    {
                        var message = $"Failed to start Game Controller, there was no remote games open and we had local events, " 
                                    + $"so checking Data Store to see if its more up to date and a Game Controller responded to a RebootstrapRequestDto. " 
                                    + $"Fixture ID: {fixtureId}";
                        _logger.Error(message);
                        throw new GameControllerException(message);
                    }
                    if (rebootstrapResponse != null)
                    {
                        // Only a strictly newer last event wins. Example: if the local last event
                        // is at 10:05 and the ServiceApi reply's last is at 10:07, local events
                        // are replaced; if the reply ends at 10:05, local events are kept.
                        if (rebootstrapResponse.SourceType == RebootstrapResponseSourceTypeDto.ServiceApi
                            && rebootstrapResponse.Events.Last().UtcEventTime > locallySavedEvents.Last().UtcEventTime)
                        {
                            _eventStore.Replace(fixtureId, rebootstrapResponse.Events);
                            reason = "There are events in EventStore, but Data Store has more up to date data so using that";
                        }
                    }
                    else
                    {
                        reason = "There are events in EventStore, use locally saved data";
                    }
                    localGames.TryAdd(_gameDescriptorProvider.CreateGameDescriptor(fixtureId));
                    mode = ControllerMode.Master;
                }
            }

            // The controller is created only after the event store holds the chosen events, so it
            // starts from them.
            var gameControllerItem = new GameControllerItem(_gameControllerFactory.Create(fixtureId));

            gameControllerItem.GameController.Start(mode);
            LogGameControllerCreation(fixtureId, mode, reason);

            _subscriptionConfigurator.Subscribe(gameControllerItem.HandleCommandSubscriptionId, _serviceBus, HandleCommand, fixtureId);
            _subscriptionConfigurator.Subscribe<RebootstrapRequest>(gameControllerItem.RebootstrapSubscriptionId, _serviceBus, HandleRebootstrap, sub => sub.WithRoutingProperty(req => req.FixtureId, fixtureId));
            _subscriptionConfigurator.Subscribe<EventEnvelope>(gameControllerItem.EventSubscriptionId, _serviceBus, HandleEvent, sub => sub.WithRoutingProperty(req => req.FixtureId, fixtureId));
            // Routing on FixtureId means this handler sees only elections for this fixture.
            _subscriptionConfigurator.Subscribe<MasterElectedDto>(gameControllerItem.MasterElectedSubscriptionId, _serviceBus, HandleMasterElected, sub => sub.WithRoutingProperty(dto => dto.FixtureId, fixtureId));

            // Slaves stay silent so only the master announces the fixture; the announcement tells
            // peers to drop oldGames and add the current localGames.
            if (mode == ControllerMode.Master)
            {
                PublishGameHostMessage(new GameHostRunningDto()
                {
                    OldGames = oldGames,
                    NewGames = localGames.ToArray()
                });
            }

            return gameControllerItem;
        }

        /// <summary>
        /// Tries the rebootstrap twice. A null on both tries, or a reply that is not from a hosting
        /// game controller, throws GameControllerException. Otherwise the local event store is
        /// overwritten with the remote master's events.
        /// </summary>
        private void LoadEventStoreFromRemoteGame(string fixtureId, Guid correlationId)
        { 
            var rebootstrapResponse = Rebootstrap(fixtureId, correlationId);
            if (rebootstrapResponse == null) 
            {
                rebootstrapResponse = Rebootstrap(fixtureId, correlationId);
                if (rebootstrapResponse == null)
                {
                    // this should not happen because RemoteGames should not contain an entry unless a game controller running this game exists.
                    var message = $"Failed to start Game Controller, there is a remote host listed but I am not getting a remote rebootstrap response. " +
                                  $"Fixture ID: {fixtureId}";
                    _logger.Error(message);
                    throw new GameControllerException(message);
                }
            }

            if (rebootstrapResponse.SourceType != RebootstrapResponseSourceTypeDto.HostingGame)
            {
                // this should not happen because RemoteGames should not contain an entry unless a game controller running this game exists
                // and this game controller should respond with HostingGame source type rebootstrap response unless it goes down while we wait for rebootsrap 
                var message = $"Failed to start Game Controller, there is a remote host listed but I got a rebootstrap response form the data store. " +
                              $"Fixture ID: {fixtureId}";
                _logger.Error(message);
                throw new GameControllerException(message);
            }

            _eventStore.Replace(fixtureId, rebootstrapResponse.Events);
        }

        /// <summary>
        /// Every host running the fixture in normal mode receives the election. The winning host
        /// asks others to force a rebootstrap; the rest switch to slave and pull the winner's
        /// events. Unknown fixtures are ignored.
        /// </summary>
        private void HandleMasterElected(MasterElectedDto masterElectedDto, IMessageDeliveryContext deliveryContext)
        {
            var controller = Controllers.GetOrDefault(masterElectedDto.FixtureId);
            if (controller == null) return;

            if (masterElectedDto.SourceInstance == _instanceName)
            {
                _logger.Notice("This node was elected to be the MASTER, forcing rebootstrap for other nodes");

                var forceRebootstrapRequest = new ForceRebootstrapRequest {FixtureId = masterElectedDto.FixtureId};
                _serviceBus.Publish(forceRebootstrapRequest);
            }
            else
            {
                _logger.Notice("This node was elected to be SLAVE, rebootstrapping from other nodes");

                controller.GameController.SwitchMode(ControllerMode.Slave);
                // A null reply (timeout) leaves the local event store unchanged.
                var rebootstrap = Rebootstrap(masterElectedDto.FixtureId, deliveryContext.CorrelationId);
                if (rebootstrap != null)
                {
                    _eventStore.Replace(masterElectedDto.FixtureId, rebootstrap.Events);
                }
            }

            // Sends a heartbeat right away instead of waiting for the next pulse, so the IsMaster
            // metadata shows the new mode promptly.
            RaiseControllerHeartbeat(controller, _gameControllerHeartbeatValidFor);
        }

        /// <summary>
        /// Performs a blocking request/response round trip. It subscribes to a temporary queue
        /// filtered on a fresh RequestId, publishes the request, and waits up to
        /// _rebootstrapRequestTimeout for the first response. It returns that response, or null on
        /// timeout.
        /// </summary>
        private RebootstrapResponse Rebootstrap(string fixtureId, Guid correlationId)
        {
            var waitHandle = new ManualResetEvent(false);
            RebootstrapResponse response = null;
            var request = new RebootstrapRequest {FixtureId = fixtureId, RequestId = Guid.NewGuid(), CorrelationId = correlationId};

            // The queue name embeds the unique RequestId, so concurrent rebootstraps for the same
            // fixture do not share a queue.
            var sub = $"BootstrapResponse-GameHost:FixtureId[{fixtureId}]:[RequestId:{request.RequestId}]";

            var queueExpiry = 30.Seconds();
            var messageExpiry = 1.Minutes();

            var options = ServiceBusSubscriptionOptions
                .Default
                .WithCanDeleteAndRecreateQueueOnStart(true)
                .WithMessageExpiry(queueExpiry)
                .WithQueueExpiry(messageExpiry)
                .WithDeleteQueueOnUnsubscribe(true);

            // Runs on the bus delivery thread: stores the response and releases the waiting
            // caller.
            var subscription = Sub
                .Create<RebootstrapResponse>(
                    (dto, _) =>
                    {
                        response = dto;
                        waitHandle.Set();
                    })
                .WithRoutingProperty(x => x.RequestId, request.RequestId);

            // Subscribing before publishing ensures a fast response cannot arrive before anyone
            // listens for it.
            _serviceBus.Subscribe(sub, subscription, options);

            try
            {
                _serviceBus.Publish(request);

                // The boolean result is ignored; a timeout is detected by response still being
                // null.
                waitHandle.WaitOne(_rebootstrapRequestTimeout);
            }
            finally
            {
                // Runs even if Publish throws, so the temporary queue is always removed; a late
                // response after this point is not seen.
                _serviceBus.Unsubscribe(sub);
            }

            return response;
        }

        /// <summary>
        /// Times the whole command and always publishes a result with the incoming correlation id.
        /// Exceptions from execution become an error result rather than propagating.
        /// </summary>
        private void HandleInfrastructureCommand(InfrastructureCommand command, IMessageDeliveryContext deliveryContext)
        {
            _logger.Info("Infrastructure Command received. Type: {0}, User: {1}, ID: {2}, Correlation: {3}", command.GetType().Name, command.UserId, command.Id, command.CorrelationId);

            using (Instrument.BeginTiming(_metricNameGenerator.ReflectedName()))
            {
                InfrastructureCommandResult result;
                try
                {
                    var games = ExecuteInfrastructureCommand(command);
                    result = InfrastructureCommandResult.Success(command, games);
                }
                catch (Exception e)
                {
                    result = InfrastructureCommandResult.Error(command, e);
                    _logger.Error($"Error handling Infrastructure Command. {command.GetType().Name}, ID:{command.Id}, Correlation:{command.CorrelationId}");
                }

                var resultDto = InfrastructureCommandResultTranslator.ToDto(result);
                _serviceBus.Publish(resultDto, x => x.CorrelationId = deliveryContext.CorrelationId);
            }
        }

        /// <summary>
        /// Dispatches on the concrete command type; only GetRemoteGamesCommand returns data, and
        /// the other known commands return an empty array.
        /// </summary>
        private GameDescriptorDto[] ExecuteInfrastructureCommand(InfrastructureCommand command)
        {
            if (command is StartGameCommand startGameCommand)
            {
                StartGame(startGameCommand.FixtureId, command.CorrelationId, startInTestMode: false);
                return Array.Empty<GameDescriptorDto>();
            }

            if (command is StartGameInTestModeCommand testCommand)
            {
                StartGame(testCommand.FixtureId, command.CorrelationId, startInTestMode: true);
                return Array.Empty<GameDescriptorDto>();
            }

            if (command is StopGameCommand stopGameCommand)
            {
                StopGame(stopGameCommand.FixtureId);
                return Array.Empty<GameDescriptorDto>();
            }

            if (command is TakeMasterCommand takeMasterCommand)
            {
                TakeMaster(takeMasterCommand.FixtureId);
                return Array.Empty<GameDescriptorDto>();
            }

            if (command is GetRemoteGamesCommand)
            {
                return RemoteGames.ToArray();
            }

            // The caller turns this exception into an error result like any other failure.
            throw new NotSupportedException($"Unknown Infrastructure Command received: {command.GetType().Name}");
        }

        /// <summary>
        /// Keeps RemoteGames in sync with other hosts. Messages this host published itself come
        /// back with its own OriginHost and are dropped, and a processing failure is logged rather
        /// than rethrown.
        /// </summary>
        private void HandleRemoteGameHostMessage(GameHostMessageEnvelopeDto envelope, IMessageDeliveryContext deliveryContext)
        {
            var message = envelope.Message;
            if (message == null)
            {
                _logger.Warn($"Empty {nameof(GameHostMessageEnvelopeDto)} received. Message ignored.");
                return;
            }

            var originHost = message.OriginHost;
            if (originHost == _instanceName)
                return;

            _logger.Info("Game Host Message received: {0}, {1}", message.GetType().Name, originHost);

            try
            {
                switch (message)
                {
                    // A peer just started, so it is sent this host's full local list with nothing
                    // to remove.
                    case GameHostStartedDto _:
                        PublishGameHostMessage(new GameHostRunningDto
                        {
                            OldGames = Array.Empty<GameDescriptorDto>(),
                            NewGames = localGames.ToArray()
                        });

                        break;
                    case GameHostStoppedDto stopped:
                        var gamesRemoved = stopped.Games ?? Array.Empty<GameDescriptorDto>();
                        RemoteGames.RemoveRange(gamesRemoved);

                        break;
                    case GameHostRunningDto running:
                        // Games explicitly marked IsMaster == false are dropped; null and true are
                        // kept, so slaves never enter RemoteGames.
                        var newGames = running.NewGames?
                            .Where(x => x.IsMaster != false)
                            .ToArray() ?? Array.Empty<GameDescriptorDto>();
                        var oldGames = running.OldGames ?? Array.Empty<GameDescriptorDto>();
                        // Removing the new games before adding them refreshes existing entries.
                        // Example: old [A], new [A, B] removes A, removes A and B, then adds A and
                        // B.
                        RemoteGames.RemoveRange(oldGames);
                        RemoteGames.RemoveRange(newGames);
                        RemoteGames.TryAddRange(newGames);

                        break;
                    default:
                        _logger.Warn($"Unknown Game Host Message received: {message.GetType().FullName}");

                        break;
                }
            }
            catch (Exception e)
            {
                _logger.Error(e, $"Error processing Game Host Message: {message.GetType().Name}, Origin: {originHost}.");
            }
        }
        
        /// <summary>
        /// Only the master processes commands; slaves log and drop them, so each command is handled
        /// by exactly one host when a single master exists.
        /// </summary>
        private void HandleCommand(Command command, IMessageDeliveryContext deliveryContext)
        {
            var controller = Controllers.Get(command.FixtureId);
            if (!controller.GameController.IsMaster)
            {
                _logger.Info("Ignoring received command because I'm not master. FixtureId: {0}, Type: {1}, User: {2}, CorrelationId: {3}, Source: {4}.", 
                    command.FixtureId, command.GetType().Name, command.UserId, command.CorrelationId, command.Source);
                return;
            }
            _logger.Info("Command received and I will handle it because I'm master. FixtureId: {0}, Type: {1}, User: {2}, CorrelationId: {3}, Source: {4}.",
                command.FixtureId, command.GetType().Name, command.UserId, command.CorrelationId, command.Source);
            
            var commandResult = CommandResultTranslator.ToDto(controller.GameController.ProcessCommand(command));

            _serviceBus.Publish(commandResult, x => x.CorrelationId = deliveryContext.CorrelationId);
        }

        /// <summary>
        /// Answers only when this host has the fixture and is its master. The response carries
        /// every event the controller holds and reuses the request's RequestId, which is the
        /// routing property the waiting Rebootstrap filters on.
        /// </summary>
        private void HandleRebootstrap(RebootstrapRequest request, IMessageDeliveryContext deliveryContext)
        {
            using (Instrument.BeginTiming(_metricNameGenerator.ReflectedName()))
            {
                _logger.Debug("Rebootstrap request received for fixture {0}. Request ID={1}", request.FixtureId, request.RequestId);

                var controller = Controllers.GetOrDefault(request.FixtureId);
                if (controller == null)
                {
                    _logger.Debug("Cannot respond to bootstrap request, unknown fixture {0}. Request ID={1}", request.FixtureId, request.RequestId);
                    return;
                }

                if (!controller.GameController.IsMaster)
                {
                    _logger.Debug("Cannot respond to bootstrap request, running fixture {0} in slave mode. Request ID={1}", request.FixtureId, request.RequestId);
                    return;
                }

                // The header is only used for logging and for routing the reply back; a missing or
                // empty value still produces a response, just without a destination header.
                if (!deliveryContext.Headers.TryGetValue("[SourceHost]", out var requestingHost))
                {
                    _logger.Debug("The '{0}' header not found in the message delivery context.", "[SourceHost]");
                }
                else if (string.IsNullOrEmpty(requestingHost))
                {
                    _logger.Warn("The value of '{0}' header is empty for {1}.", "[SourceHost]", nameof(RebootstrapRequest));
                }
                else
                {
                    _logger.Debug("Source host requested rebootstrap: [{0}]", requestingHost);
                }       

                var events = controller.GameController.GetAllEvents();
                var response = new RebootstrapResponse { FixtureId = request.FixtureId, RequestId = request.RequestId, CorrelationId = request.CorrelationId, Events = events.ToArray() };

                _logger.Debug("Publishing rebootstrap response for fixture [{0}], request id [{1}], routed to [{2}].", request.FixtureId, response.RequestId, requestingHost);
               
                _serviceBus.Publish(response, context =>
                {
                    context.CorrelationId = request.CorrelationId;

                    if (!string.IsNullOrEmpty(requestingHost))
                    {
                        context.AddHeader("[DestinationHost]", requestingHost);
                    }
                });
            }
        }

        /// <summary>
        /// Masters ignore events because they produce them. Slaves append events only when the
        /// batch continues the stored sequence exactly.
        /// </summary>
        private void HandleEvent(EventEnvelope eventEnvelope, IMessageDeliveryContext deliveryContext)
        {
            _logger.Info("Events received. FixtureId: {0} Count: {1}. Sequences: {2}",
                eventEnvelope.FixtureId,
                eventEnvelope.Events.Length,
                string.Join(",", eventEnvelope.Events?.Select(x => x.SequenceNo)));

            var controller = Controllers.Get(eventEnvelope.FixtureId);

            if (controller.GameController.IsMaster)
                return;

            //we not only need to store events, but we need to check for rebootstrap
            //following 2 cases: 1) we missed a message, rebootstrap is needed,  2) we received event sequence number that has already been stored due to a rebootstrap
            var expectedSequenceNo = _eventStore.GetLastSequenceNo(eventEnvelope.FixtureId) + 1;
            var receivedSequenceNo = eventEnvelope.Events.First().SequenceNo;

            if (expectedSequenceNo > receivedSequenceNo)
            {
                _logger.Warn("EventsReceived but I am head of then due to a rebootstrap so I will ignore them. FixtureId: {0}, ExpectedSequenceNumber: {1}, Event Sequences: {2}",
                    eventEnvelope.FixtureId, 
                    expectedSequenceNo,
                    string.Join(",", eventEnvelope.Events?.Select(x => x.SequenceNo)));
                return;
            }

            if (receivedSequenceNo != expectedSequenceNo)
            {
                _logger.Warn("Received first event sequence number: {0}, expected sequence number: {1}. Need to rebootstrap for fixtureId: {2}.",
                    receivedSequenceNo, expectedSequenceNo, eventEnvelope.FixtureId);

                var rebootstrapResponse = Rebootstrap(eventEnvelope.FixtureId, deliveryContext.CorrelationId);

                if (rebootstrapResponse != null)
                {
                    // The whole stored history is replaced, and the triggering batch is not stored
                    // separately since the master's full event list should already include it.
                    _eventStore.Replace(rebootstrapResponse.FixtureId, rebootstrapResponse.Events);
                }
                return;
            }

            _eventStore.Store(eventEnvelope.FixtureId, eventEnvelope.Events);
        }

        /// <summary>
        /// Switches an existing controller to master and broadcasts MasterElectedDto naming this
        /// instance; hosts subscribed to that fixture then react through HandleMasterElected.
        /// </summary>
        private void TakeMaster(string fixtureId)
        {
            _logger.Notice("Received command to change mode to MASTER for game with FixtureId {0} on game host {1}", fixtureId, _instanceName);

            var controller = Controllers.GetOrDefault(fixtureId);

            if (controller == null)
            {
                _logger.Notice("Cannot take MASTER for game with FixtureId: {0}, game controller does not exist on game host {1}", fixtureId, _instanceName);
                return;
            }

            controller.GameController.SwitchMode(ControllerMode.Master);
            _logger.Notice("Changed mode to MASTER for game with FixtureId {0} on game host {1}", fixtureId, _instanceName);

            var message = new MasterElectedDto
            {
                FixtureId = fixtureId,
                SourceInstance = _instanceName
            };

            _serviceBus.Publish(message);
        }

        /// <summary>
        /// Builds a heartbeat keyed by source type, instance, equipment group and fixture. It
        /// expires at now + validFor, so validFor 30 s sent at time T expires at T + 30 s, and
        /// carries the controller's current IsMaster as "True" or "False".
        /// </summary>
        private void RaiseControllerHeartbeat(GameControllerItem controller, TimeSpan validFor)
        {
            var heartbeatKey = new HeartbeatKeyDto(
                HeartbeatSourceTypeDto.GameController,
                _instanceName,
                _equipmentGroup,
                controller.GameController.FixtureId);

            // A new id per heartbeat, so each published heartbeat is distinct.
            var commandId = Guid.NewGuid();

            var message = new HeartbeatRaisedDto(
                heartbeatKey,
                commandId,
                validFor,
                _timeProvider.UtcNow() + validFor,
                false,
                new[] {new HeartbeatMetadataDto("IsMaster", controller.GameController.IsMaster.ToString())});

            _serviceBus.Publish(message, x => x.CorrelationId = message.CorrelationId);
        }

        /// <summary>
        /// Sends the same list as old and new, so receivers remove and re-add every listed game,
        /// refreshing their RemoteGames entries.
        /// </summary>
        private void PublishGameHostRunning()
        {
            PublishGameHostMessage(new GameHostRunningDto()
            {
                OldGames = localGames.ToArray(),
                NewGames = localGames.ToArray()
            });
        }

        /// <summary>
        /// Runs in this order: heartbeats stop, then host-wide subscriptions are cancelled, then
        /// each controller is stopped. Last come two announcements: a running message with an empty
        /// new list, so peers drop this host's games, and a stopped message listing them.
        /// </summary>
        private void Stop()
        {
            StopHeartbeats();
            _gameDescriptorProvider.GameDescriptorUpdated -= OnGameDescriptorUpdated;
            _publishGameHostRunningAction.Dispose();
            _subscriptionConfigurator.Unsubscribe(_subscriptions.InfrastructureCommand, _serviceBus);
            _subscriptionConfigurator.Unsubscribe(_subscriptions.GameHostMessage, _serviceBus);

            foreach (var controller in Controllers)
            {
                StopGame(controller);
            }

            // localGames is not cleared by stopping controllers through the item overload, so it
            // still lists this host's games for both messages.
            PublishGameHostMessage(new GameHostRunningDto() { OldGames = localGames.ToArray(), NewGames = Array.Empty<GameDescriptorDto>() });
            PublishGameHostMessage(new GameHostStoppedDto { Games = localGames.ToArray(), OriginHost = _instanceName });

            _logger.Notice("GameHost stopped.");
        }

        /// <summary>
        /// Swaps the updated descriptor into localGames and announces the before and after lists,
        /// so peers replace their copy.
        /// </summary>
        private void OnGameDescriptorUpdated(GameDescriptorDto e)
        {
            var oldGames = localGames.ToArray();
            localGames.Replace(e);

            PublishGameHostMessage(new GameHostRunningDto()
            {
                OldGames = oldGames,
                NewGames = localGames.ToArray()
            });
        }

        private void StopHeartbeats()
        {
            _intervalAction.Dispose();
        }

        /// <summary>
        /// Only a master's stop changes localGames and is announced, matching the rule that only
        /// masters add fixtures there.
        /// </summary>
        private void StopGame(string fixtureId)
        {
            var controller = Controllers.Get(fixtureId);

            StopGame(controller);

            if (controller.GameController.IsMaster)
            {
                var oldGame = localGames.ToArray();
                localGames.Remove(fixtureId);

                PublishGameHostMessage(new GameHostRunningDto { OldGames = oldGame, NewGames = localGames.ToArray() });
            }
        }

        /// <summary>
        /// Unsubscribes all four per-fixture subscriptions before stopping the controller, then
        /// drops it from Controllers. Any failure is logged rather than rethrown, so one bad
        /// controller cannot abort the rest of a shutdown.
        /// </summary>
        private void StopGame(GameControllerItem item)
        {
            try
            {
                _subscriptionConfigurator.Unsubscribe(item.HandleCommandSubscriptionId, _serviceBus);
                _subscriptionConfigurator.Unsubscribe(item.RebootstrapSubscriptionId, _serviceBus);
                _subscriptionConfigurator.Unsubscribe(item.EventSubscriptionId, _serviceBus);
                _subscriptionConfigurator.Unsubscribe(item.MasterElectedSubscriptionId, _serviceBus);
                item.GameController.Stop();
                Controllers.Remove(item.GameController.FixtureId);
            }
            catch (Exception e)
            {
                _logger.Error(e, "Couldn't stop game controller gracefully {0}.", item.GameController.FixtureId);
            }
        }

        /// <summary>
        /// Idempotent: the flag is set before Stop runs, so even a failing Stop is never attempted
        /// again.
        /// </summary>
        public void Dispose()
        {
            if (_isDisposed)
            {
                return;
            }

            _isDisposed = true;
            Stop();
        }

       /// <summary>
       /// Stamps IsMaster on running messages and sets OriginHost, which receivers use to drop
       /// their own messages, then sends the message inside an envelope.
       /// </summary>
       private void PublishGameHostMessage(GameHostMessageDto message)
        {
            if (message == null) throw new ArgumentNullException(nameof(message));

            FillMasterAttribute(message);

            message.OriginHost = _instanceName;
            _serviceBus.Publish(new GameHostMessageEnvelopeDto(message));
        }

        /// <summary>
        /// For running messages, sets IsMaster on each new-list descriptor whose fixture has a
        /// controller here. Fixtures without a controller keep their existing value. Errors are
        /// logged per game and overall and never stop the publish.
        /// </summary>
        private void FillMasterAttribute(GameHostMessageDto message)
        {
            try
            {
                if (!(message is GameHostRunningDto runningDto))
                {
                    return;
                }

                // OfType also skips null entries, so a null descriptor in the array is ignored
                // rather than dereferenced.
                foreach (var game in runningDto.NewGames.OfType<GameDescriptorDto>())
                {
                    try
                    {
                        var controller = Controllers.GetOrDefault(game.FixtureId);
                        if (controller == null)
                        {
                            continue;
                        }

                        game.IsMaster = controller.GameController.IsMaster;
                    }
                    catch (Exception e)
                    {
                        _logger.Error(e, "Failed to determine if game {0} is running as master", game.FixtureId);
                    }
                }
            }
            catch (Exception e)
            {
                _logger.Error(e, "Failed to determine if games are running as master");
            }
        }

        /// <summary>
        /// Generates the two host-wide subscription names once per GameHost, so Start and Stop use
        /// the same names.
        /// </summary>
        private sealed class Subscriptions
        {
            public string InfrastructureCommand { get; }
            public string GameHostMessage { get; }

            public Subscriptions(string instanceName)
            {                          
                InfrastructureCommand = $"{instanceName}:InfrastructureCommand:{Guid.NewGuid()}";
                GameHostMessage = $"{instanceName}:GameHostMessage:{Guid.NewGuid()}";
            }
        }
    }
}
