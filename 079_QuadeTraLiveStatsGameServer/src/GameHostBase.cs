/*
 * Runs game controllers for fixtures on one host instance and keeps them in step with other hosts
 * over a service bus. Start subscribes to host-wide infrastructure commands and to messages from
 * other hosts, announces itself, then re-announces its games every 5 seconds and sends a heartbeat
 * for each controller on a timer. A StartGame command builds a controller item whose master or
 * slave mode is chosen from RemoteGames, the local event store and blocking rebootstrap requests;
 * the item then gets its own subscriptions for commands, events, rebootstrap requests and master
 * elections. LocalGames holds the games this host announces, and RemoteGames is rebuilt from other
 * hosts' announcements. Stop undoes Start in reverse order and announces that this host's games
 * have gone.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using QuadeTra.DateProviders;
using QuadeTra.Logging;
using QuadeTra.LiveStats.Aggregation;
using QuadeTra.LiveStats.DataContracts.Commands;
using QuadeTra.LiveStats.DataContracts.Events;
using QuadeTra.LiveStats.DataContracts.Heartbeat;
using QuadeTra.LiveStats.DataContracts.InfrastructureCommands;
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Domain.Events;
using QuadeTra.LiveStats.GameServer.ActiveGamesTracking;
using QuadeTra.LiveStats.GameServer.Commanding;
using QuadeTra.LiveStats.GameServer.Communication;
using QuadeTra.LiveStats.GameServer.DataContracts;
using QuadeTra.LiveStats.GameServer.EventPublishing;
using QuadeTra.LiveStats.GameServer.Translators;
using QuadeTra.LiveStats.Instrumentation;
using QuadeTra.LiveStats.DataContracts;
using QuadeTra.LiveStats.Messaging.ServiceBus;
using QuadeTra.LiveStats.Utils.Extensions;
using System.Runtime.ExceptionServices;
using QuadeTra.LiveStats.Instrumentation.Model;
using QuadeTra.LiveStats.Utils.Scheduling;

namespace QuadeTra.LiveStats.GameServer
{
    public abstract partial class GameHostBase<TEvent, TEventEnvelope> : IGameHost, IDisposable
        where TEvent : IEvent
        where TEventEnvelope : IEventEnvelope<TEvent>
    {
        /// <summary>
        /// Holds the names of the two host-wide subscriptions. A new Guid is added on each
        /// construction, so each host object gets distinct names even when instance names repeat.
        /// Start and Stop use the same names.
        /// </summary>
        private sealed class Subscriptions
        {
            public string InfrastructureCommand { get; }
            public string GameHostMessage { get; }

            public Subscriptions(string instanceName)
            {
                InfrastructureCommand = instanceName + ":InfrastructureCommand:" + Guid.NewGuid();
                GameHostMessage = instanceName + ":GameHostMessage:" + Guid.NewGuid();
            }
        }

        private readonly string instanceName;
        private readonly string equipmentGroup;
        private readonly IServiceBus serviceBus;
        private readonly Subscriptions subscriptions;
        private readonly ISubscriptionConfigurator subscriptionConfigurator;
        private readonly IIntervalActionFactory intervalActionFactory;
        /// <summary>
        /// Interval between heartbeat ticks in StartHeartbeats.
        /// </summary>
        private readonly TimeSpan gameControllerHeartbeatPuleRate;
        /// <summary>
        /// Sent in each heartbeat as its validity span and added to the current time to give its
        /// expiry.
        /// </summary>
        private readonly TimeSpan gameControllerHeartbeatValidFor;
        private readonly IGameControllerFactory gameControllerFactory;
        private readonly IGameDescriptorProvider gameDescriptorProvider;
        private readonly IEventStore eventStore;
        private readonly IEventEnvelopeWrapper<TEvent> eventEnvelopeWrapper;
        /// <summary>
        /// How long Rebootstrap blocks waiting for a response before it returns null.
        /// </summary>
        private readonly TimeSpan rebootstrapRequestTimeout;
        /// <summary>
        /// Lets Dispose run Stop only once.
        /// </summary>
        private bool isDisposed;
        /// <summary>
        /// Heartbeat timer, created in StartHeartbeats and disposed by StopHeartbeats.
        /// </summary>
        private IIntervalAction intervalAction;
        /// <summary>
        /// Five-second GameHostRunning announcer, created in Start and disposed in Stop.
        /// </summary>
        private IIntervalAction publishGameHostRunningAction;

        /// <summary>
        /// Static fields of a generic class exist once per closed type, so each
        /// TEvent/TEventEnvelope pair gets its own logger and metric name generator.
        /// </summary>
        private static readonly ILogger Logger = LoggerManager.GetLogger<GameHostBase<TEvent, TEventEnvelope>>();
        private static readonly MetricNameGenerator MetricNameGenerator = MetricNameGenerator.Create<GameHostBase<TEvent, TEventEnvelope>>("-");

        /// <summary>
        /// Derived hosts set routing on the event subscription for one fixture. Both the test and
        /// normal controller paths call it with the fixture id.
        /// </summary>
        protected abstract Sub<TEventEnvelope> ConfigureEventRouting(Sub<TEventEnvelope> sub, string fixtureId);

        /// <summary>
        /// Games that other hosts announced as master. HandleRemoteGameHostMessage keeps it
        /// current, and CreateControllerItem reads it to decide whether to start as slave.
        /// </summary>
        public GameDescriptorCollection RemoteGames { get; }

        /// <summary>
        /// Games this host announces in GameHostRunning messages. Only the non-test start path adds
        /// to it, so test games are never announced.
        /// </summary>
        private GameDescriptorCollection LocalGames { get; }

        /// <summary>
        /// Running controller items keyed by fixture id. Every per-fixture handler looks its
        /// controller up here.
        /// </summary>
        public GameControllerCollection Controllers { get; }

        /// <summary>
        /// Wraps the plain delegate in a GameControllerFactory and delegates to the main
        /// constructor.
        /// </summary>
        public GameHostBase(string instanceName, string equipmentGroup, IServiceBus serviceBus, ISubscriptionConfigurator subscriptionConfigurator, Func<string, IGameController> gameControllerFactory, IEventEnvelopeWrapper<TEvent> eventEnvelopeWrapper, IEventStore eventStore, TimeSpan gameControllerHeartbeatPulseRate, TimeSpan gameControllerHeartbeatValidFor, TimeSpan rebootstrapRequestTimeout, IGameDescriptorProvider gameDescriptorProvider = null, IIntervalActionFactory intervalActionFactory = null)
            : this(instanceName, equipmentGroup, serviceBus, subscriptionConfigurator, new GameControllerFactory(gameControllerFactory), eventEnvelopeWrapper, eventStore, gameControllerHeartbeatPulseRate, gameControllerHeartbeatValidFor, rebootstrapRequestTimeout, gameDescriptorProvider, intervalActionFactory)
        {
        }

        /// <summary>
        /// Only stores dependencies and builds empty collections. Nothing is subscribed or
        /// published until Start. A null descriptor provider or interval factory is replaced by the
        /// default one.
        /// </summary>
        public GameHostBase(string instanceName, string equipmentGroup, IServiceBus serviceBus, ISubscriptionConfigurator subscriptionConfigurator, IGameControllerFactory gameControllerFactory, IEventEnvelopeWrapper<TEvent> eventEnvelopeWrapper, IEventStore eventStore, TimeSpan gameControllerHeartbeatPuleRate, TimeSpan gameControllerHeartbeatValidFor, TimeSpan rebootstrapRequestTimeout, IGameDescriptorProvider gameDescriptorProvider = null, IIntervalActionFactory intervalActionFactory = null)
        {
            this.instanceName = instanceName;
            this.equipmentGroup = equipmentGroup;
            this.serviceBus = serviceBus;
            this.intervalActionFactory = intervalActionFactory;
            this.gameControllerHeartbeatPuleRate = gameControllerHeartbeatPuleRate;
            this.gameControllerHeartbeatValidFor = gameControllerHeartbeatValidFor;
            this.gameControllerFactory = gameControllerFactory;
            this.subscriptionConfigurator = subscriptionConfigurator;
            this.eventEnvelopeWrapper = eventEnvelopeWrapper;
            this.eventStore = eventStore;
            this.rebootstrapRequestTimeout = rebootstrapRequestTimeout;
            this.intervalActionFactory = intervalActionFactory ?? new IntervalActionFactory();
            this.gameDescriptorProvider = gameDescriptorProvider ?? new DefaultGameDescriptorProvider();

            Controllers = new GameControllerCollection();
            LocalGames = new GameDescriptorCollection();
            RemoteGames = new GameDescriptorCollection();
            subscriptions = new Subscriptions(instanceName);
        }

        /// <summary>
        /// Order matters: the host subscribes to replies before it announces itself, so it is
        /// already listening when other hosts answer GameHostStartedDto with their game lists.
        /// </summary>
        public void Start()
        {
            subscriptionConfigurator.Subscribe(
                subscriptions.InfrastructureCommand,
                serviceBus,
                (InfrastructureCommand command, IMessageDeliveryContext deliveryContext) => HandleInfrastructureCommand(command, deliveryContext));

            // Carries GameHostStarted, GameHostRunning and GameHostStopped messages from all
            // hosts, including this one. HandleRemoteGameHostMessage drops its own by origin host.
            subscriptionConfigurator.Subscribe<GameHostMessageEnvelopeDto>(
                subscriptions.GameHostMessage,
                serviceBus,
                (dto, deliveryContext) => HandleRemoteGameHostMessage(dto, deliveryContext));

            // Descriptor changes are written into LocalGames and announced by
            // OnGameDescriptorUpdated.
            gameDescriptorProvider.GameDescriptorUpdated += OnGameDescriptorUpdated;

            Logger.Notice("GameHost started: {0}", instanceName);

            // Other hosts reply to this with a GameHostRunningDto listing their local games, which
            // fills RemoteGames here.
            PublishGameHostMessage(new GameHostStartedDto());

            // The periodic announcement sends LocalGames as both the old and new set, so receivers
            // refresh their entries without losing games.
            publishGameHostRunningAction = intervalActionFactory.Create(5.Seconds(), PublishGameHostRunning);
            publishGameHostRunningAction.StartImmediate();
            
            StartHeartbeats();
        }

        private void StartHeartbeats()
        {
            // On each tick every controller gets a heartbeat. The try/catch per controller stops
            // one failure from skipping the rest of that tick.
            intervalAction = intervalActionFactory.Create(
                gameControllerHeartbeatPuleRate,
                () =>
                {
                    foreach (var controller in Controllers)
                    {
                        try
                        {
                            RaiseControllerHeartbeat(controller, gameControllerHeartbeatValidFor);
                        }
                        catch (Exception ex)
                        {
                            Logger.Error(ex, "Error publishing heartbeat for fixture: {0}", controller.GameController.FixtureId);
                        }
                    }
                });
            intervalAction.Start();
        }

        /// <summary>
        /// Picks the test or normal creation path. A StartGame for a fixture that already has a
        /// controller only logs a warning.
        /// </summary>
        private void StartGame(string fixtureId, Guid correlationId, bool startInTestMode)
        {
            Func<GameControllerItem> createController = startInTestMode
                ? (Func<GameControllerItem>)(() => CreateControllerItemForTestGame(fixtureId, correlationId))
                : () => CreateControllerItem(fixtureId, correlationId);

            // The creator is passed as a delegate, so controller creation happens within the
            // collection's TryAdd. A GameControllerException thrown there goes back through
            // ExecuteInfrastructureCommand, and HandleInfrastructureCommand turns it into an error
            // result.
            var added = Controllers.TryAdd(fixtureId, () => createController());
            if (!added) Logger.Warn("GameController for specified match key is already started: {0}", fixtureId);
        }

        private static void LogGameControllerCreation(string fixtureId, ControllerMode mode, string reason)
        {
            Logger.Notice("GameController of type: {0} was created for FixtureId: {1}. Reason: {2}", mode.ToString(), fixtureId, reason);
        }

        /// <summary>
        /// Test games always start as master. They get no master-election subscription, are not
        /// added to LocalGames and are never announced to other hosts.
        /// </summary>
        private GameControllerItem CreateControllerItemForTestGame(string fixtureId, Guid correlationId)
        {
            var item = new GameControllerItem(gameControllerFactory.CreateInTestMode(fixtureId));
            item.GameController.Start(ControllerMode.Master);
            LogGameControllerCreation(fixtureId, ControllerMode.Master, "Test game");

            subscriptionConfigurator.Subscribe(item.HandleCommandSubscriptionId, serviceBus, HandleCommand, fixtureId: fixtureId);
            subscriptionConfigurator.Subscribe<RebootstrapRequest>(
                item.RebootstrapSubscriptionId,
                serviceBus, HandleRebootstrap,
                sub => sub.WithRoutingProperty(req => req.FixtureId, fixtureId));

            subscriptionConfigurator.Subscribe<TEventEnvelope>(item.EventSubscriptionId, serviceBus, HandleEvent, sub => ConfigureEventRouting(sub, fixtureId));

            // Blocks for up to rebootstrapRequestTimeout while a rebootstrap request is answered
            // or times out. The response is not stored.
            Rebootstrap(fixtureId, correlationId);

            return item;
        }

        /// <summary>
        /// Decides the controller mode and fills the event store before the controller starts.
        /// Three cases apply: the fixture is listed in RemoteGames (slave, events copied from the
        /// remote master); there are no local events (rebootstrap decides); or there are local
        /// events (master, possibly replaced by newer data-store events).
        /// </summary>
        private GameControllerItem CreateControllerItem(string fixtureId, Guid correlationId)
        {
            // Snapshot taken before LocalGames changes. It becomes OldGames in the master
            // announcement below.
            var infrastructureDtos = LocalGames.ToArray();
            string startingReason = null;
            ControllerMode mode;

            // Another host already runs this fixture as master, so this host follows it.
            if (RemoteGames.Any(g => g.FixtureId == fixtureId))
            {
                LoadEventStoreFromRemoteGame(fixtureId, correlationId);
                mode = ControllerMode.Slave;
                startingReason = "Game was found in RemoteGames";
            }
            else if (!eventStore.Load(fixtureId).Any())
            {
                // No local history, so the host asks whoever can answer. A null result means
                // nobody replied within the timeout.
                var rebootstrap = Rebootstrap(fixtureId, correlationId);
                if (rebootstrap == null)
                {
                    // RemoteGames is checked again because announcements may have arrived while
                    // Rebootstrap was blocking. If the fixture appeared, the host starts as slave.
                    if (RemoteGames.Any(g => g.FixtureId == fixtureId))
                    {
                        LoadEventStoreFromRemoteGame(fixtureId, correlationId);
                        mode = ControllerMode.Slave;
                        startingReason = "Game was found in RemoteGames";
                    }
                    else
                    {
                        mode = ControllerMode.Master;
                        startingReason = "There was no events in EventStore first rebootstrap request time-outed and game did not appear on RemoteGames";
                    }
                }
                else if (rebootstrap.SourceType == RebootstrapResponseSourceTypeDto.CommandService)
                {
                    mode = ControllerMode.Master;
                    eventStore.Store(fixtureId, eventEnvelopeWrapper.ExtractEventsFromEnvelope(rebootstrap).ToArray());
                    startingReason = "Event store responded to rebootstrap";
                }
                else
                {
                    // Any other source means a game host answered although the fixture was not in
                    // RemoteGames. Starting would give two masters, so creation fails.
                    var message = $"Failed to start Game Controller, there was no remote games open and we didn't have local events, so checking Data Store to see if its more up to date and a Game Controller responded to a RebootstrapRequestDto. Fixture ID: {fixtureId}";
                    Logger.Error(message);
                    throw new GameControllerException(message);
                }

                // This branch and the local-event branch add the fixture to LocalGames; the
                // remote-game branch leaves LocalGames as it was.
                LocalGames.TryAdd(gameDescriptorProvider.CreateGameDescriptor(fixtureId));
            }
            else
            {
                // Local events exist, but a rebootstrap still checks whether a game host is
                // already master or the data store is newer.
                var rebootstrap = Rebootstrap(fixtureId, correlationId);
                var events = eventStore.Load(fixtureId);
                // A live master elsewhere that RemoteGames did not list is treated as a conflict,
                // and creation fails.
                if (rebootstrap != null && rebootstrap.SourceType == RebootstrapResponseSourceTypeDto.GameHost)
                {
                    var message = $"Failed to start Game Controller, there was no remote games open and we had local events, so checking Data Store to see if its more up to date and a Game Controller responded to a RebootstrapRequestDto. Fixture ID: {fixtureId}";
                    Logger.Error(message);
                    throw new GameControllerException(message);
                }
                else if (rebootstrap != null)
                {
                    if (rebootstrap.SourceType == RebootstrapResponseSourceTypeDto.CommandService)
                    {
                        // Only the last event times are compared. For example, a data-store last
                        // event at 12:00:05 against a local one at 12:00:03 replaces the local
                        // store. If the times are equal or the local one is later, the local
                        // events stay and startingReason remains null.
                        if (rebootstrap.Events.Last().UtcEventTime > events.Last().UtcEventTime)
                        {
                            events = eventEnvelopeWrapper.ExtractEventsFromEnvelope(rebootstrap).ToArray();
                            eventStore.Replace(fixtureId, events);
                            startingReason = "There are events in EventStore, but Data Store has more up to date data so using that";
                        }
                    }
                }
                else
                {
                    startingReason = "There are events in EventStore, use locally saved data";
                }

                LocalGames.TryAdd(gameDescriptorProvider.CreateGameDescriptor(fixtureId));
                mode = ControllerMode.Master;
            }

            // The controller is created only after the event store holds the chosen history.
            var item = new GameControllerItem(gameControllerFactory.Create(fixtureId));

            item.GameController.Start(mode);
            LogGameControllerCreation(fixtureId, mode, startingReason);

            subscriptionConfigurator.Subscribe(item.HandleCommandSubscriptionId, serviceBus, HandleCommand, fixtureId: fixtureId);
            subscriptionConfigurator.Subscribe<RebootstrapRequest>(item.RebootstrapSubscriptionId, serviceBus, HandleRebootstrap, sub => sub.WithRoutingProperty(req => req.FixtureId, fixtureId));
            subscriptionConfigurator.Subscribe<TEventEnvelope>(item.EventSubscriptionId, serviceBus, HandleEvent, sub => ConfigureEventRouting(sub, fixtureId));
            // Only normal controllers get this subscription, so only they take part in master
            // election.
            subscriptionConfigurator.Subscribe<MasterElectedDto>(item.MasterElectedSubscriptionId, serviceBus, HandleMasterElected, sub => sub.WithRoutingProperty(dto => dto.FixtureId, fixtureId));

            // Only a master announces itself, so other hosts add the fixture to their RemoteGames.
            // IsMaster on each descriptor is filled in by PublishGameHostMessage.
            if (mode == ControllerMode.Master)
            {
                var message = new GameHostRunningDto
                {
                    OldGames = infrastructureDtos,
                    NewGames = LocalGames.ToArray()
                };
                PublishGameHostMessage(message);
            }

            return item;
        }

        /// <summary>
        /// Copies the remote master's history into the local store. The host makes up to two
        /// requests, so the worst-case wait is twice rebootstrapRequestTimeout.
        /// </summary>
        private void LoadEventStoreFromRemoteGame(string fixtureId, Guid correlationId)
        {
            var rebootstrap = Rebootstrap(fixtureId, correlationId);

            if (rebootstrap == null)
            {
                //one more attempt
                rebootstrap = Rebootstrap(fixtureId, correlationId);
            }

            if (rebootstrap == null)
            {
                var message = $"Failed to start Game Controller, there is a remote host listed but I am not getting a remote rebootstrap response. Fixture ID: {fixtureId}";
                Logger.Error(message);
                throw new GameControllerException(message);
            }

            // The reply must come from a game host. A data-store reply here means the listed
            // master did not answer.
            if (rebootstrap.SourceType != RebootstrapResponseSourceTypeDto.GameHost)
            {
                var message = $"Failed to start Game Controller, there is a remote host listed but I got a rebootstrap response form the data store. Fixture ID: {fixtureId}";
                Logger.Error(message);
                throw new GameControllerException(message);
            }

            // Replace, not Store, so any older local events for the fixture are discarded.
            eventStore.Replace(fixtureId, eventEnvelopeWrapper.ExtractEventsFromEnvelope(rebootstrap).ToArray());
        }

        /// <summary>
        /// Reacts to a master election for one fixture. The winning host asks others to
        /// rebootstrap, and every other host switches to slave and reloads its history from the new
        /// master.
        /// </summary>
        private void HandleMasterElected(MasterElectedDto masterElectedDto, IMessageDeliveryContext deliveryContext)
        {
            var controller = Controllers.GetOrDefault(masterElectedDto.FixtureId);
            // A fixture this host does not run needs no action.
            if (controller == null)
            {
                // ReSharper disable once RedundantJumpStatement
                return;
            }

            if (masterElectedDto.SourceInstance == instanceName)
            {
                Logger.Notice("This node was elected to be the MASTER, forcing rebootstrap for other nodes");

                var forceRebootstrapRequest = new ForceRebootstrapRequest {FixtureId = masterElectedDto.FixtureId};
                // Other hosts are told to reload from this node, since their history may differ
                // from the new master's.
                serviceBus.Publish(forceRebootstrapRequest);
            }
            else
            {
                Logger.Notice("This node was elected to be SLAVE, rebootstrapping from other nodes");

                // The switch happens before the reload, so HandleEvent and HandleCommand already
                // treat this host as a slave while the rebootstrap blocks.
                controller.GameController.SwitchMode(ControllerMode.Slave);
                var rebootstrapResponse = Rebootstrap(masterElectedDto.FixtureId, deliveryContext.CorrelationId);
                if (rebootstrapResponse != null)
                {
                    // If the rebootstrap times out, the existing local events are kept.
                    eventStore.Replace(masterElectedDto.FixtureId, eventEnvelopeWrapper.ExtractEventsFromEnvelope(rebootstrapResponse).ToArray());
                }
            }

            // Sent at once so the IsMaster heartbeat metadata shows the new mode without waiting
            // for the next tick.
            RaiseControllerHeartbeat(controller, gameControllerHeartbeatValidFor);
        }

        /// <summary>
        /// Sends a synchronous request and waits for the reply over the bus. It returns the first
        /// response whose RequestId matches, or null if none arrives within
        /// rebootstrapRequestTimeout.
        /// </summary>
        private RebootstrapResponse<TEvent> Rebootstrap(string fixtureId, Guid correlationId)
        {
            var waitHandle = new ManualResetEvent(false);
            RebootstrapResponse<TEvent> response = null;

            var request = new RebootstrapRequest
            {
                FixtureId = fixtureId,
                RequestId = Guid.NewGuid(),
                CorrelationId = correlationId
            };

            // The RequestId in the name gives every request its own queue, so concurrent
            // rebootstraps for the same fixture do not take each other's replies.
            var responseSubscriptionId = $"BootstrapResponse-GameHost:FixtureId[{fixtureId}]:[RequestId:{request.RequestId}]";
            var messageExpiry = 30.Seconds();
            var queueExpiry = 1.Minutes();

            // The queue is temporary: it is deleted on unsubscribe, idle queues expire after 1
            // minute, and undelivered replies expire after 30 seconds.
            var options = ServiceBusSubscriptionOptions.Default
                .WithCanDeleteAndRecreateQueueOnStart(true)
                .WithMessageExpiry(messageExpiry)
                .WithQueueExpiry(queueExpiry)
                .WithDeleteQueueOnUnsubscribe(true);
            // Runs on the bus's delivery thread. It stores the reply and releases the waiting
            // caller.
            var sub = Sub.Create<RebootstrapResponse<TEvent>>((dto, context) =>
            {
                response = dto;
                waitHandle.Set();
            })
                .WithRoutingProperty(x => x.RequestId, request.RequestId);

            // The subscription is made before the request is published, so a fast reply cannot
            // arrive before anyone is listening.
            serviceBus.Subscribe(
                responseSubscriptionId,
                sub,
                options);
            try
            {
                serviceBus.Publish(request);

                // The return value is ignored. A timeout is seen only as response still being
                // null.
                waitHandle.WaitOne(rebootstrapRequestTimeout);
            }
            finally
            {
                // The finally block removes the temporary queue even if publishing throws.
                serviceBus.Unsubscribe(responseSubscriptionId);
            }

            return response;
        }

        /// <summary>
        /// A slave stores the master's events in sequence; a batch already held is ignored, and a
        /// gap is filled by a rebootstrap instead of storing the batch.
        /// </summary>
        private void HandleEvent(TEventEnvelope envelope, IMessageDeliveryContext deliveryContext)
        {
            var events = eventEnvelopeWrapper.ExtractEventsFromEnvelope(envelope).ToArray();

            Logger.Info("Events received. FixtureId: {0} Count: {1}. Sequences: {2}",
                envelope.FixtureId, events.Length, string.Join(",", events.Select(x => x.SequenceNo)));

            // A master produces its own events, so it ignores envelopes, including its own
            // published ones.
            var controller = Controllers.Get(envelope.FixtureId);
            if (controller.GameController.IsMaster)
                return;

            // Worked example: if the last stored sequence number is 10, the expected number is 11.
            // A batch starting at 9 or 10 is dropped whole, a batch starting at 11 is stored, and
            // a batch starting at 13 triggers a rebootstrap.
            var expectedSequenceNo = eventStore.GetLastSequenceNo(envelope.FixtureId) + 1;
            var receivedSequenceNo = events.First().SequenceNo;

            if (expectedSequenceNo > receivedSequenceNo)
            {
                Logger.Warn("EventsReceived but I am head of then due to a rebootstrap so I will ignore them. FixtureId: {0}, ExpectedSequenceNumber: {1}",
                    envelope.FixtureId, expectedSequenceNo);
                return;
            }

            if (receivedSequenceNo != expectedSequenceNo)
            {
                Logger.Warn("Received first event sequence number: {0}, expected sequence number: {1}. Need to rebootstrap for fixtureId: {2}.",
                    receivedSequenceNo, expectedSequenceNo, envelope.FixtureId);

                // After a gap the whole history is reloaded, not just the missing events. If
                // nothing answers, the store is left unchanged and the next batch will show the
                // gap again.
                var rebootstrapResponse = Rebootstrap(envelope.FixtureId, deliveryContext.CorrelationId);
                if (rebootstrapResponse != null)
                {
                    eventStore.Replace(envelope.FixtureId, eventEnvelopeWrapper.ExtractEventsFromEnvelope(rebootstrapResponse).ToArray());
                }
                return;
            }

            eventStore.Store(envelope.FixtureId, events);
        }

        /// <summary>
        /// Every command gets exactly one result published, success or error, carrying the
        /// delivery's correlation id so the sender can match it.
        /// </summary>
        private void HandleInfrastructureCommand(InfrastructureCommand command, IMessageDeliveryContext deliveryContext)
        {
            Logger.Info("Infrastructure Command received. Type: {0}, User: {1}, ID: {2}, Correlation: {3}", command.GetType().Name, command.UserId, command.Id, command.CorrelationId);

            using (Instrument.BeginTiming(MetricNameGenerator.ReflectedName(methodName: nameof(HandleInfrastructureCommand))))
            {
                InfrastructureCommandResult result;
                try
                {
                    var dtos = ExecuteInfrastructureCommand(command);
                    result = InfrastructureCommandResult.Success(command, dtos);
                }
                catch (Exception ex)
                {
                    result = InfrastructureCommandResult.Error(command, ex);
                    Logger.Error($"Error handling Infrastructure Command. {command.GetType().Name}, ID:{command.Id}, Correlation:{command.CorrelationId}");
                }

                var resultDto = InfrastructureCommandResultTranslator.ToDto(result);
                serviceBus.Publish(resultDto, x => x.CorrelationId = deliveryContext.CorrelationId);
            }
        }

        /// <summary>
        /// Maps each command type to its action. Only GetRemoteGamesCommand returns descriptors;
        /// the others return an empty array.
        /// </summary>
        private GameDescriptorDto[] ExecuteInfrastructureCommand(InfrastructureCommand command)
        {
            switch (command)
            {
                case StartGameCommand startGameCommand:
                    StartGame(startGameCommand.FixtureId, command.CorrelationId, false);
                    return new GameDescriptorDto[0];

                case StartGameInTestModeCommand startGameInTestModeCommand:
                    StartGame(startGameInTestModeCommand.FixtureId, command.CorrelationId, true);
                    return new GameDescriptorDto[0];

                case StopGameCommand stopGameCommand:
                    StopGame(stopGameCommand.FixtureId);
                    return new GameDescriptorDto[0];


                case TakeMasterCommand takeMasterCommand:
                    TakeMaster(takeMasterCommand.FixtureId);
                    return new GameDescriptorDto[0];

                case GetRemoteGamesCommand _:
                    return RemoteGames.ToArray();
            }

            // Unknown types become an error result through the catch in
            // HandleInfrastructureCommand.
            throw new NotSupportedException($"Unknown Infrastructure Command received: {command.GetType().Name}");
        }

        /// <summary>
        /// Keeps RemoteGames in line with other hosts' announcements and answers hosts that have
        /// just started. Errors are logged and not rethrown.
        /// </summary>
        private void HandleRemoteGameHostMessage(GameHostMessageEnvelopeDto envelope, IMessageDeliveryContext deliveryContext)
        {
            var dto = envelope.Message;
            if (dto == null)
            {
                Logger.Warn("Empty {0} received. Message ignored.", nameof(GameHostMessageEnvelopeDto));
                return;
            }

            var originHost = dto.OriginHost;
            // Every host publishes on the same topic it subscribes to, so its own announcements
            // come back here.
            if (originHost == instanceName)
            {
                //We publish message announcing remote game host
                //We need to ignore our own messages
                return;
            }

            Logger.Info("Game Host Message received: {0}, {1}", dto.GetType().Name, originHost);
            try
            {
                switch (dto)
                {
                    case GameHostStartedDto _:
                        // OldGames is empty because the new host has no earlier list from this
                        // host to remove.
                        PublishGameHostMessage(new GameHostRunningDto
                        {
                            OldGames = new GameDescriptorDto[0],
                            NewGames = LocalGames.ToArray()
                        });
                        break;

                    case GameHostStoppedDto dtoStopped:
                        var removed = dtoStopped.Games ?? new GameDescriptorDto[0];
                        RemoteGames.RemoveRange(removed);
                        break;

                    case GameHostRunningDto dtoRunning:
                        // Only entries marked false are dropped; an entry with no IsMaster value
                        // is kept as a master.
                        var newGames = (dtoRunning.NewGames ?? new GameDescriptorDto[0])
                            .Where(x => x.IsMaster != false) //we count only those hosts running as master
                            .ToArray();

                        // Removing before adding replaces existing entries with the latest
                        // descriptors rather than keeping stale ones; games only in the old set
                        // have stopped on that host.
                        RemoteGames.RemoveRange(dtoRunning.OldGames ?? new GameDescriptorDto[0]);
                        RemoteGames.RemoveRange(newGames);
                        RemoteGames.TryAddRange(newGames);
                        break;

                    default:
                        Logger.Warn("Unknown Game Host Message received: {0}", dto.GetType().FullName);
                        break;
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex, $"Error processing Game Host Message: {dto.GetType().Name}, Origin: {originHost}.");
            }
        }

        /// <summary>
        /// Only the master processes commands. Slaves ignore them and receive the results as events
        /// through HandleEvent.
        /// </summary>
        private void HandleCommand(Command command, IMessageDeliveryContext deliveryContext)
        {
            var item = Controllers.Get(command.FixtureId);
            if (!item.GameController.IsMaster)
            {
                Logger.Info($"Ignoring received command because I'm not master. FixtureId: {command.FixtureId} Type: {command.GetType().Name} User: {command.UserId} CorrelationId: {command.CorrelationId}");
                return;
            }

            Logger.Info($"Command received and I will handle it because I'm master. FixtureId: {command.FixtureId} Type: {command.GetType().Name} User: {command.UserId} CorrelationId: {command.CorrelationId}");
            var result = item.GameController.ProcessCommand(command);
            var resultDto = CommandResultTranslator.ToDto(result);
            // The result carries the incoming correlation id so the sender can match it to its
            // command.
            serviceBus.Publish(resultDto, x => x.CorrelationId = deliveryContext.CorrelationId);
        }

        /// <summary>
        /// Answers another node's Rebootstrap with this controller's full event history. Only a
        /// master for the fixture replies; other nodes stay silent so the requester does not
        /// receive competing histories.
        /// </summary>
        private void HandleRebootstrap(RebootstrapRequest request, IMessageDeliveryContext deliveryContext)
        {
            using (Instrument.BeginTiming(MetricNameGenerator.ReflectedName(methodName: nameof(HandleRebootstrap))))
            {
                Logger.Debug("Rebootstrap request received for fixture {0}. Request ID={1}", request.FixtureId, request.RequestId);

                var controllerItem = Controllers.GetOrDefault(request.FixtureId);
                if (controllerItem == null)
                {
                    Logger.Debug("Cannot respond to bootstrap request, unknown fixture {0}. Request ID={1}", request.FixtureId, request.RequestId);
                    return;
                }

                if (!controllerItem.GameController.IsMaster)
                {
                    Logger.Debug("Cannot respond to bootstrap request, running fixture {0} in slave mode. Request ID={1}", request.FixtureId, request.RequestId);
                    return;
                }

                string requestingHost;
                // The requesting host's name, if present, is copied into a DestinationHost header
                // on the reply. When it is missing or empty the reply is sent without that header.
                if (!deliveryContext.Headers.TryGetValue("[SourceHost]", out requestingHost))
                {
                    Logger.Warn("The '{0}' header not found in the message delivery context.", "[SourceHost]");
                }
                else if (string.IsNullOrEmpty(requestingHost))
                {
                    Logger.Warn("The value of '{0}' header is empty for {1}.", "[SourceHost]", "RebootstrapRequest");
                }
                else
                {
                    Logger.Debug("Source host requested rebootstrap: [{0}]", requestingHost);
                }

                var events = controllerItem.GameController.GetAllEvents();
                var bootstrapResponse = new RebootstrapResponse<TEvent>
                {
                    FixtureId = request.FixtureId,
                    RequestId = request.RequestId,
                    CorrelationId = request.CorrelationId
                };

                // Fills the response with all events from the controller. RequestId is copied so
                // the requester's routed subscription accepts it.
                eventEnvelopeWrapper.WrapEventsToEnvelope(bootstrapResponse, events);

                Logger.Debug("Publishing rebootstrap response for fixture [{0}], request id [{1}], routed to [{2}].", request.FixtureId, bootstrapResponse.RequestId, requestingHost);
                serviceBus.Publish(bootstrapResponse, context =>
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
        /// Forcibly switch to master mode
        /// </summary>
        /// <param name="fixtureId">Message key</param>
        public void TakeMaster(string fixtureId)
        {
            Logger.Notice("Received command to change mode to MASTER for game with FixtureId {0} on game host {1}", fixtureId, instanceName);

            // No controller for the fixture means there is nothing to promote, so the command does
            // nothing.
            var controller = Controllers.GetOrDefault(fixtureId);

            if (controller == null)
            {
                Logger.Notice("Cannot take MASTER for game with FixtureId: {0}, game controller does not exist on game host {1}", fixtureId, instanceName);
                // ReSharper disable once RedundantJumpStatement
                return;
            }

            controller.GameController.SwitchMode(ControllerMode.Master);

            Logger.Notice("Changed mode to MASTER for game with FixtureId {0} on game host {1}", fixtureId, instanceName);

            // Tells hosts subscribed for this fixture that this instance is master. In
            // HandleMasterElected, a host whose instance name matches SourceInstance publishes the
            // forced rebootstrap, and any other host switches to slave.
            var message = new MasterElectedDto { FixtureId = fixtureId, SourceInstance = instanceName };
            serviceBus.Publish(message);
        }

        private void RaiseControllerHeartbeat(GameControllerItem controller, TimeSpan validFor)
        {
            // The expiry is the current time plus validFor; for example, a 15-second span sent at
            // 10:00:00 expires at 10:00:15. IsMaster is sent as the bool's string form, "True" or
            // "False".
            var message = new HeartbeatRaisedDto(
                new HeartbeatKeyDto(HeartbeatSourceTypeDto.GameController, instanceName, equipmentGroup, controller.GameController.FixtureId),
                Guid.NewGuid(),
                validFor,
                DateTimeProvider.UtcNow + validFor,
                false,
                new[] { new HeartbeatMetadataDto("IsMaster", controller.GameController.IsMaster.ToString()) });

            serviceBus.Publish(message, x => x.CorrelationId = message.CorrelationId);
        }

        /// <summary>
        /// Sends the same list as both old and new, so receivers remove and re-add each game,
        /// refreshing it without removing any.
        /// </summary>
        private void PublishGameHostRunning()
        {
            PublishGameHostMessage(new GameHostRunningDto
            {
                OldGames = LocalGames.ToArray(),
                NewGames = LocalGames.ToArray()
            });
        }

        /// <summary>
        /// Stops timers and the announcer first, so no heartbeat or announcement goes out for games
        /// being shut down. Then it unsubscribes and stops each controller.
        /// </summary>
        public void Stop()
        {
            StopHeartbeats();

            gameDescriptorProvider.GameDescriptorUpdated -= OnGameDescriptorUpdated;

            publishGameHostRunningAction.Dispose();

            subscriptionConfigurator.Unsubscribe(subscriptions.InfrastructureCommand, serviceBus);
            subscriptionConfigurator.Unsubscribe(subscriptions.GameHostMessage, serviceBus);

            foreach (var controller in Controllers)
            {
                StopGame(controller);
            }

            // The per-item StopGame leaves LocalGames as it is, so it still lists the games here.
            // Sending them as old with an empty new set makes receivers remove them.
            PublishGameHostMessage(new GameHostRunningDto
            {
                OldGames = LocalGames.ToArray(),
                NewGames = new GameDescriptorDto[0]
            });

            // Receivers also remove the listed games from RemoteGames on this message.
            PublishGameHostMessage(new GameHostStoppedDto
            {
                Games = LocalGames.ToArray(),
                OriginHost = instanceName
            });

            Logger.Notice("GameHost stopped.");
        }

        /// <summary>
        /// Swaps in the updated descriptor and announces the change, with the previous list as
        /// OldGames.
        /// </summary>
        private void OnGameDescriptorUpdated(GameDescriptorDto descriptor)
        {
            var oldGames = LocalGames.ToArray();
            LocalGames.Replace(descriptor);

            PublishGameHostMessage(new GameHostRunningDto
            {
                OldGames = oldGames,
                NewGames = LocalGames.ToArray()
            });
        }

        private void StopHeartbeats()
        {
            intervalAction.Dispose();
        }

        /// <summary>
        /// Stops one fixture on command. Only when the controller reports master after stopping is
        /// the fixture removed from LocalGames and the removal announced.
        /// </summary>
        private void StopGame(string fixtureId)
        {
            var controller = Controllers.Get(fixtureId);
            StopGame(controller);

            if (controller.GameController.IsMaster)
            {
                var oldGames = LocalGames.ToArray();
                LocalGames.Remove(fixtureId);

                PublishGameHostMessage(new GameHostRunningDto
                {
                    OldGames = oldGames,
                    NewGames = LocalGames.ToArray()
                });
            }
        }

        /// <summary>
        /// Releases the item's subscriptions, stops the controller and removes it from Controllers.
        /// An exception skips the remaining steps and is only logged, so Stop can go on to the
        /// other controllers.
        /// </summary>
        private void StopGame(GameControllerItem item)
        {
            try
            {
                subscriptionConfigurator.Unsubscribe(item.HandleCommandSubscriptionId, serviceBus);
                subscriptionConfigurator.Unsubscribe(item.RebootstrapSubscriptionId, serviceBus);
                subscriptionConfigurator.Unsubscribe(item.EventSubscriptionId, serviceBus);
                subscriptionConfigurator.Unsubscribe(item.MasterElectedSubscriptionId, serviceBus);

                item.GameController.Stop();
                Controllers.Remove(item.GameController.FixtureId);
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "Couldn't stop game controller gracefully {0}.", item.GameController.FixtureId);
            }
        }

        public void Dispose()
        {
            if (isDisposed) return;
            isDisposed = true;
            Stop();
        }

        /// <summary>
        /// Every outgoing host message gets IsMaster flags and this instance's name as origin. The
        /// origin lets HandleRemoteGameHostMessage on this host drop its own messages.
        /// </summary>
        private void PublishGameHostMessage(GameHostMessageDto message)
        {
            if (message == null) throw new ArgumentNullException(nameof(message));

            FillMasterAttribute(message);

            message.OriginHost = instanceName;
            serviceBus.Publish(new GameHostMessageEnvelopeDto(message));
        }

        /// <summary>
        /// Sets IsMaster on each NewGames descriptor that has a running controller here.
        /// Descriptors without a controller and the OldGames list are left unchanged, and errors
        /// are logged so the message is still published.
        /// </summary>
        private void FillMasterAttribute(GameHostMessageDto message)
        {
            try
            {
                var runningDto = message as GameHostRunningDto;
                if (null == runningDto) return;

                // OfType skips null entries in NewGames.
                foreach (var game in runningDto.NewGames.OfType<GameDescriptorDto>())
                {
                    //if there is a controller running this game, we mark whether it runs as master
                    try
                    {
                        var controller = Controllers.GetOrDefault(game.FixtureId);
                        if (null == controller) continue;

                        game.IsMaster = controller.GameController.IsMaster;
                    }
                    catch (Exception e)
                    {
                        Logger.Error(e, "Failed to determine if game {0} is running as master", game.FixtureId);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "Failed to determine if games are running as master");
            }
        }
    }
}
