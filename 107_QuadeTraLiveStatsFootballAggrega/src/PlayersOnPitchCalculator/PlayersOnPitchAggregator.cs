using System;
using System.Collections.Concurrent;
using QuadeTra.LiveStats.Aggregation.V2;
using QuadeTra.LiveStats.Football.Domain.Events;
using QuadeTra.LiveStats.Football.Domain.Events.Movement;
using QuadeTra.LiveStats.Football.Domain.Events.Phases;
using QuadeTra.LiveStats.Football.Shared.PlayersOnPitchTracking;
using ModelPlayersOnPitch = QuadeTra.LiveStats.Football.Aggregators.PlayersOnPitchCalculator.Model.PlayersOnPitch;
using ModelSubstitutionChange = QuadeTra.LiveStats.Football.Aggregators.PlayersOnPitchCalculator.Model.SubstitutionChange;
using ModelTeamsGoalKeepers = QuadeTra.LiveStats.Football.Aggregators.PlayersOnPitchCalculator.Model.TeamsGoalKeepers;

using Event = QuadeTra.LiveStats.Football.Domain.Events.Event;


namespace QuadeTra.LiveStats.Football.Aggregators.PlayersOnPitchCalculator
{
    /// <summary>
    /// Aggregator to be used by any other thing in the pipeline that needs
    /// to query which are the players on the pitch after (or before) any
    /// game action in the match, no matter if they intervene or not in 
    /// the action.
    /// </summary>
    public sealed class PlayersOnPitchAggregator : ReadModelAggregatorBase<PlayersOnPitchValue>,
        IPlayersOnPitchCalculator
    {
        /// <summary>
        /// One tracker per fixture, kept across re-creation of the aggregated value so the same
        /// instance is reused and cleared rather than replaced.
        /// </summary>
        private readonly ConcurrentDictionary<string, PlayersOnPitchTracker> _trackers =
            new ConcurrentDictionary<string, PlayersOnPitchTracker>();
        
        public PlayersOnPitchAggregator(IEventStreamSubscriber eventStreamSubscriber)
            : base(eventStreamSubscriber, 0)
        {
            // Every event type is routed to HandleEvent; the dynamic dispatch below picks the most
            // specific ApplyEvent overload at run time.
            Dispatcher.Register<Event>(this, HandleEvent);
        }

        private void HandleEvent(Event @event)
        {
            try
            {
                // Creates the value on first sight of a fixture, so events for an unknown fixture
                // start a fresh, empty action log.
                var curValue = GetOrCreateAggregatedValue(@event.FixtureId);

                // lock local value
                lock (curValue)
                {
                    // The cast to dynamic makes overload resolution use the event's runtime type;
                    // types without their own overload fall to the Event overload, which only
                    // logs.
                    ApplyEvent((dynamic)@event, curValue);
                }
            }
            catch (Exception exception)
            {
                Logger.Error(exception, "Error consuming event.");
            }
        }

        /// <summary>
        /// Gets the players on pitch for the starting time of a match
        /// </summary>
        /// <param name="fixtureId">The fixture identifier</param>
        /// <returns>The list of players on the pitch at the starting time of the match</returns>
        public ModelPlayersOnPitch GetStarters(string fixtureId)
        {
            // Queries also create the value if absent, so asking about an unseen fixture returns
            // results from an empty log instead of failing.
            var playersOnPitchValue = GetOrCreateAggregatedValue(fixtureId);

            lock (playersOnPitchValue)
            {
                return playersOnPitchValue.GetStarters();
            }
        }

        /// <summary>
        /// Gets the players on pitch before a specific game action has ocurred
        /// </summary>
        /// <param name="fixtureId">The fixture identifier</param>
        /// <param name="gameActionId">The game action identifier</param>
        /// <returns>The list of players on the pitch before the specified game action occurrence</returns>
        public ModelPlayersOnPitch GetPlayersOnPitchBeforeAction(string fixtureId, int gameActionId)
        {
            var playersOnPitchValue = GetOrCreateAggregatedValue(fixtureId);

            lock (playersOnPitchValue)
            {
                return playersOnPitchValue.GetPlayersOnPitchBeforeAction(gameActionId);
            }
        }

        /// <summary>
        /// Gets the players on pitch after a specific game action has ocurred
        /// </summary>
        /// <param name="fixtureId">The fixture identifier</param>
        /// <param name="gameActionId">The game action identifier after which the players on pitch want to be queried</param>
        /// <returns>The list of players on the pitch after the specified game action occurrence</returns>
        public ModelPlayersOnPitch GetPlayersOnPitchAfterAction(string fixtureId, int gameActionId)
        {
            var playersOnPitchValue = GetOrCreateAggregatedValue(fixtureId);

            lock (playersOnPitchValue)
            {
                return playersOnPitchValue.GetPlayersOnPitchAfterAction(gameActionId);
            }
        }

        /// <summary>
        /// Gets the current players on pitch
        /// </summary>
        /// <param name="fixtureId">The fixture identifier</param>
        /// <returns>The list of the latest players on pitch which are the last record before the tracker listens the new actions </returns>
        public ModelPlayersOnPitch GetLatestPlayersOnPitch(string fixtureId)
        {
            var playersOnPitchValue = GetOrCreateAggregatedValue(fixtureId);

            lock (playersOnPitchValue)
            {
                return playersOnPitchValue.GetLatestPlayersOnPitch();
            }
        }

        /// <summary>
        /// Gets the players on pitch taking into account the players ejected in the match (only in case of red cards) before a specific game action has ocurred
        /// </summary>
        /// <param name="fixtureId">The fixture identifier</param>
        /// <param name="gameActionId">The game action identifier</param>
        /// <returns>The list of players on the pitch before the specified game action occurrence including ejected players</returns>
        public ModelPlayersOnPitch GetPlayersOnPitchIncludingEjectionsBeforeAction(string fixtureId, int gameActionId)
        {
            var playersOnPitchValue = GetOrCreateAggregatedValue(fixtureId);

            lock (playersOnPitchValue)
            {
                return playersOnPitchValue.GetPlayersOnPitchIncludingEjectionsBeforeAction(gameActionId);
            }
        }

        /// <summary>
        /// Gets the players on pitch taking into account the players ejected in the match (only in case of red cards) after a specific game action has ocurred
        /// </summary>
        /// <param name="fixtureId">The fixture identifier</param>
        /// <param name="gameActionId">The game action identifier after which the players on pitch want to be queried</param>
        /// <returns>The list of players on the pitch after the specified game action occurrence including ejected players</returns>
        public ModelPlayersOnPitch GetPlayersOnPitchIncludingEjectionsAfterAction(string fixtureId, int gameActionId)
        {
            var playersOnPitchValue = GetOrCreateAggregatedValue(fixtureId);

            lock (playersOnPitchValue)
            {
                return playersOnPitchValue.GetPlayersOnPitchIncludingEjectionsAfterAction(gameActionId);
            }
        }

        /// <summary>
        /// Gets the current players on pitch taking into account the players ejected in the match (only in case of red cards)
        /// </summary>
        /// <param name="fixtureId">The fixture identifier</param>
        /// <returns>The list of the latest players on pitch including ejected players which are the last record before the tracker listens the new actions </returns>
        public ModelPlayersOnPitch GetLatestPlayersOnPitchIncludingEjections(string fixtureId)
        {
            var playersOnPitchValue = GetOrCreateAggregatedValue(fixtureId);

            lock (playersOnPitchValue)
            {
                return playersOnPitchValue.GetLatestPlayersOnPitchIncludingEjections();
            }
        }

        /// <summary>
        /// Gets the ID of the Goal Keeper on the pitch for a specific team at a certain time.
        /// </summary>
        /// <param name="fixtureId">The fixture identifier</param>
        /// <param name="teamId">The team</param>
        /// <param name="gameActionId">The game action</param>
        /// <returns>The id of the active goal keeper</returns>
        public int? GetActiveGoalKeeper(string fixtureId, TeamId teamId, int gameActionId)
        {
            var playersOnPitchValue = GetOrCreateAggregatedValue(fixtureId);

            lock (playersOnPitchValue)
            {
                return playersOnPitchValue.GetActiveGoalKeeper(gameActionId, teamId);
            }
        }

        /// <summary>
        /// Gets all the goal keepers that have played in the match for each team
        /// </summary>
        /// <param name="fixtureId">The fixture identifier</param>
        /// <returns>The goal keepers that have played for each team</returns>
        public ModelTeamsGoalKeepers GetAllPlayedGoalKeepers(string fixtureId)
        {
            var playersOnPitchValue = GetOrCreateAggregatedValue(fixtureId);

            lock (playersOnPitchValue)
            {
                return playersOnPitchValue.GetAllPlayedGoalKeepers();
            }
        }

        /// <summary>
        /// Gets the substitution changes from a specific game action has ocurred
        /// </summary>
        /// <param name="fixtureId">The fixture identifier</param>
        /// <param name="gameActionId">The game action identifier after which the players on pitch want to be queried</param>
        /// <returns>The substitution changes from the specified game action occurrence</returns>
        public ModelSubstitutionChange[] GetSubstitutionChangesFromAction(string fixtureId, int gameActionId)
        {
            var playersOnPitchValue = GetOrCreateAggregatedValue(fixtureId);

            lock (playersOnPitchValue)
            {
                return playersOnPitchValue.GetSubstitutionChangesFromAction(gameActionId);
            }
        }
        
        /// <summary>
        /// Gets all the substitution changes
        /// </summary>
        /// <param name="fixtureId">The fixture identifier</param>
        /// <returns>The substitution changes</returns>
        public ModelSubstitutionChange[] GetSubstitutionChanges(string fixtureId)
        {
            var playersOnPitchValue = GetOrCreateAggregatedValue(fixtureId);

            lock (playersOnPitchValue)
            {
                return playersOnPitchValue.GetSubstitutionChanges();
            }
        }

        /// <summary>
        /// Gets all the substitution changes including ejections
        /// </summary>
        /// <param name="fixtureId">The fixture identifier</param>
        /// <returns>The substitution changes including ejections</returns>
        public ModelSubstitutionChange[] GetSubstitutionChangesIncludingEjections(string fixtureId)
        {
            var playersOnPitchValue = GetOrCreateAggregatedValue(fixtureId);

            lock (playersOnPitchValue)
            {
                return playersOnPitchValue.GetSubstitutionChangesIncludingEjections();
            }
        }

        #region Events Processing

        /// <summary>
        /// Fallback for event types this aggregator does not track; they leave the action order
        /// unchanged.
        /// </summary>
        private void ApplyEvent(Event @event, PlayersOnPitchValue playersOnPitchValue)
        {
            Logger.Debug("Unhandled event: {0}", @event.GetType().FullName);
        }

        private void ApplyEvent(GameActionRegistrationEvent @event, PlayersOnPitchValue playersOnPitchValue)
        {
            playersOnPitchValue.AddGameAction(@event.GameActionId);
        }

        /// <summary>
        /// Inserted actions are placed relative to an existing action rather than appended, so the
        /// tracker sees them in their true position in the match.
        /// </summary>
        private void ApplyEvent(GameActionInsertedEvent @event, PlayersOnPitchValue playersOnPitchValue)
        {
            playersOnPitchValue.InsertGameAction(@event.GameActionId, @event.GameActionRelativePosition);
        }

        /// <summary>
        /// Phase actions take part in the ordering just like registered game actions, so queries
        /// can be anchored on them.
        /// </summary>
        private void ApplyEvent(PhaseActionEvent @event, PlayersOnPitchValue playersOnPitchValue)
        {
            playersOnPitchValue.AddGameAction(@event.ActionId);
        }

        private void ApplyEvent(GameActionDeletedEvent @event, PlayersOnPitchValue playersOnPitchValue)
        {
            playersOnPitchValue.RemoveGameAction(@event.GameActionId);
        }

        /// <summary>
        /// Moves keep the given order of the moved ids, placing them one after another at the
        /// target.
        /// </summary>
        private void ApplyEvent(GameActionsMovedEvent @event, PlayersOnPitchValue playersOnPitchValue)
        {
            playersOnPitchValue.MoveGameActions(@event.TargetId, @event.GameActionIdsToMove, @event.Direction);
        }

        #endregion Events Processing

        /// <summary>
        /// On bootstrap the value is rebuilt from scratch, which is why CreateAggregatedValue
        /// clears the reused tracker.
        /// </summary>
        protected override bool RecreateAggregatedValueOnBootstrap => true;

        protected override void AfterRebootstrap(string fixtureId, PlayersOnPitchValue aggregatedValue)
        {
        }

        protected override PlayersOnPitchValue CreateAggregatedValue(string fixtureId)
        {
            var playersOnPitchTracker = GetOrCreatePlayersOnPitchTracker(fixtureId);

            // Clearing is required because GetOrAdd returns the existing tracker on re-creation;
            // without it, state from the previous run would mix with replayed events.
            playersOnPitchTracker.Clear();

            var playersOnPitchValue = new PlayersOnPitchValue(playersOnPitchTracker) { FixtureId = fixtureId };
            return playersOnPitchValue;
        }

        private PlayersOnPitchTracker GetOrCreatePlayersOnPitchTracker(string fixtureId)
        {
            // GetOrAdd may run the factory more than once under contention, but only one tracker
            // is stored per fixture.
            return _trackers.GetOrAdd(fixtureId, CreatePlayersOnPitchTracker);
        }

        private PlayersOnPitchTracker CreatePlayersOnPitchTracker(string fixtureId)
        {
            // The tracker listens to the same dispatcher on its own, taking substitutions and
            // send-offs from it, while this class only keeps the action order.
            return new PlayersOnPitchTracker(() => fixtureId, new DispatcherEventSource(Dispatcher));
        }
    }
}
