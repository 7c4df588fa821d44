/*
 * Opens and closes fixtures by sending start and stop commands through the command sender and
 * waiting for the reply. It keeps the set of open fixtures under one lock, so opens and closes run
 * one at a time. It records the SignalR connection ids registered to each fixture, for
 * broadcasting to them. It sends individual commands after rejecting any id seen among the last 20
 * sent. Opening starts the sender before the start command, then bootstraps the subscribers.
 * Closing sends the stop command first, then stops the sender.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using QuadeTra.LiveStats.Aggregation;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Scoreboard;
using QuadeTra.LiveStats.Core.Extensions;
using QuadeTra.LiveStats.DataContracts.InfrastructureCommands;
using QuadeTra.LiveStats.Domain.Commands;
using QuadeTra.LiveStats.Infrastructure.Commanding;
using QuadeTra.Logging;
using Microsoft.AspNet.SignalR.Hubs;

namespace QuadeTra.LiveStats.Basketball.Altavel.Hubs.Infrastructure
{
    public sealed class GameManager
    {
        private static readonly ILogger Logger = LoggerManager.GetLogger<GameManager>();

        /// <summary>
        /// Maps a fixture id to its registered connection ids; each set is guarded by locking on
        /// the set itself, because HashSet is not thread-safe.
        /// </summary>
        private readonly ConcurrentDictionary<string, HashSet<string>> fixtureConnectionIds;

        private readonly ICommandSender commandSender;

        private readonly IScoreboardController scoreboardController;

        private readonly IEventStreamSubscriber[] eventStreamSubscribers;

        /// <summary>
        /// Fixtures currently open; the list is also the lock object that serializes every open and
        /// close.
        /// </summary>
        private readonly List<string> openedGames;

        /// <summary>
        /// Remembers the last 20 command ids so SendCommand can reject repeats; an id older than
        /// that is accepted again.
        /// </summary>
        private readonly SlidingQueueCache<Guid> recentlySentCommandIds;

        public GameManager(
            ICommandSender commandSender,
            IEnumerable<IEventStreamSubscriber> eventStreamSubscribers,
            IScoreboardController scoreboardController)
        {
            // A null subscriber sequence becomes an empty array, so Rebootstrap can always
            // iterate.
            this.eventStreamSubscribers = eventStreamSubscribers?.ToArray() ?? new IEventStreamSubscriber[0];
            this.commandSender = commandSender;
            this.scoreboardController = scoreboardController;
            openedGames = new List<string>();
            fixtureConnectionIds = new ConcurrentDictionary<string, HashSet<string>>();
            recentlySentCommandIds = new SlidingQueueCache<Guid>(20);
        }

        public void OpenGame(string fixtureId)
        {
            OpenGame(fixtureId, false);
        }

        public void OpenGameInTestMode(string fixtureId)
        {
            OpenGame(fixtureId, true);
        }

        private void OpenGame(string fixtureId, bool isTestMode)
        {
            lock (openedGames)
            {
                try
                {
                    Logger.Info("Opening game with fixture id [{0}]. Test mode: {1}", fixtureId, isTestMode);

                    // Opening a fixture that is already open does nothing, so repeated open
                    // requests send no second start command.
                    if (openedGames.Contains(fixtureId))
                    {
                        Logger.Info("Game [{0}] is already opened.", fixtureId);
                        return;
                    }

                    InfrastructureCommandDto command;
                    if (isTestMode)
                    {
                        command = new StartGameInTestModeCommandDto
                        {
                            Id = Guid.NewGuid(),
                            FixtureId = fixtureId
                        };
                    }
                    else
                    {
                        command = new StartGameCommandDto
                        {
                            Id = Guid.NewGuid(),
                            FixtureId = fixtureId
                        };
                    }
                    
                    // The sender is started for the fixture before the start command is sent
                    // through it.
                    commandSender.Start(fixtureId);
                    // Blocks while holding the lock until the reply arrives; a faulted task
                    // surfaces here as an AggregateException, which is logged and rethrown below.
                    var result = commandSender.SendAndWait(command).Result;
                    if (!result.WasSuccessful)
                    {
                        throw new InvalidOperationException(result.ErrorMessage);
                    }

                    // The fixture is recorded as open only after the start succeeded and the
                    // subscribers were bootstrapped, so any failure leaves it unrecorded and a
                    // later open repeats the whole sequence.
                    Rebootstrap(fixtureId);

                    openedGames.Add(fixtureId);
                }
                catch (Exception ex)
                {
                    Logger.Error(ex, "Error opening the game {0}.", fixtureId);
                    throw;
                }
            }
        }

        public void CloseGame(string fixtureId)
        {
            // The whole close runs under the lock, as the open does, so concurrent closes of one
            // fixture cannot both send a stop command, and an open waits until the close is done.
            lock (openedGames)
            {
                Logger.Info("Closing game with fixture id [{0}].", fixtureId);
                if (!openedGames.Contains(fixtureId))
                {
                    Logger.Notice("Closing already closed game (fixture id : {0}).", fixtureId);
                    return;
                }

                try
                {
                    var command = new StopGameCommandDto
                                      {
                                          Id = Guid.NewGuid(),
                                          FixtureId = fixtureId
                                      };

                    // If the stop command fails, the fixture stays in the open list, so a later
                    // close sends the stop again.
                    var result = commandSender.SendAndWait(command).Result;
                    if (!result.WasSuccessful)
                    {
                        throw new InvalidOperationException(result.ErrorMessage);
                    }

                    commandSender.Stop(fixtureId);
                    // Called without a fixture id, after the sender for this fixture has been
                    // stopped.
                    scoreboardController.CloseScoreboards();
                    openedGames.Remove(fixtureId);
                }
                catch (Exception ex)
                {
                    Logger.Error(ex, "Error closing the game (fixture id : {0})", fixtureId);
                    throw;
                }
            }
        }

        public void Rebootstrap(string fixtureId)
        {
            eventStreamSubscribers.ForEach(s => s.Bootstrap(fixtureId));
        }

        public void RegisterHubClient(string fixtureId, IHub hub)
        {
            // GetOrAdd yields one shared set per fixture even when two registrations race; adding
            // an id already present leaves the set unchanged.
            var connectionIds = fixtureConnectionIds.GetOrAdd(fixtureId, s => new HashSet<string>());

            lock (connectionIds)
            {
                connectionIds.Add(hub.Context.ConnectionId);
            }
        }

        public IList<string> GetConnectionIdsRegisteredToFixture(string fixtureId)
        {
            HashSet<string> connectionIds;
            if (!fixtureConnectionIds.TryGetValue(fixtureId, out connectionIds))
            {
                return new string[0];
            }

            lock (connectionIds)
            {
                // Returns a copy so callers can enumerate it without holding the lock; an unknown
                // fixture gives an empty array above.
                return connectionIds.ToArray();
            }
        }

        public async Task SendCommand(Command cmd)
        {
            // The sender is started on every call, before the duplicate check, so even a rejected
            // command starts it for its fixture.
            commandSender.Start(cmd.FixtureId);

            // Detect duplicate commands before sending them to the infrastructure
            if (!recentlySentCommandIds.Add(cmd.Id))
            {
                // The id was recorded before sending, so a command whose send then fails cannot be
                // resent with the same id while that id is among the last 20 recorded.
                Logger.Warn("Duplicate command ignored: ID {0}, Correlation ID {1}, Fixture ID {2}", 
                    cmd.Id, cmd.CorrelationId, cmd.FixtureId);
                throw new InvalidOperationException("The duplicate command was ignored.");
            }

            (await commandSender.SendAndWait(cmd)).EnsureSucceeded();
        }
    }
}
