/*
 * Keeps each fixture's action log in step with participation events: each handler fetches or
 * creates the log, adds, inserts or changes a participation action, then rebuilds every player's
 * participation period and tells listeners what changed. The rebuild reads every participation in
 * the log and both team rosters, so it runs after each change rather than patching one player.
 * Starting-five events carry no action of their own and only trigger the rebuild. Handlers are
 * wired to the shared dispatcher through RegisterEvents, so that call must happen before events
 * arrive.
 */
using System.Linq;
using QuadeTra.LiveStats.Aggregation.Dispatchers;
using QuadeTra.LiveStats.Basketball.Aggregators.Common;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.Participation;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Extensions;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Common;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Common.Team;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Participation;

namespace QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.ActionAggregators
{
    internal sealed class ParticipationActionLogAggregator
    {
        /// <summary>
        /// Shared owner that supplies the event dispatcher, the per-fixture action logs and the
        /// Raise methods that notify listeners.
        /// </summary>
        private readonly ActionLogAggregator _aggregator;

        public ParticipationActionLogAggregator(ActionLogAggregator aggregator)
            => _aggregator = aggregator;

        public void RegisterEvents()
        {
            var dispatcher = _aggregator.EventDispatcher;

            // Every registration points at an overload of HandleEvent, picked by the event type.
            dispatcher.Register<ParticipationRegisteredEventDto>(this, HandleEvent);
            dispatcher.Register<ParticipationPlayerAssignedEventDto>(this, HandleEvent);
            dispatcher.Register<ParticipationPlayerUnassignedEventDto>(this, HandleEvent);
            dispatcher.Register<ParticipationEditedEventDto>(this, HandleEvent);
            dispatcher.Register<ParticipationInsertedEventDto>(this, HandleEvent);
            dispatcher.Register<StartingFiveUpdatedEventDto>(this, HandleEvent);
            dispatcher.Register<StartingFiveEditedEventDto>(this, HandleEvent);
        }

        private void HandleEvent(ParticipationRegisteredEventDto @event)
        {
            var actionLog = _aggregator.GetOrCreateActionLogValue(@event.FixtureId);

            // A registered participation starts with no players; they arrive later through the
            // assigned and unassigned events.
            var participation = new ParticipationModel(@event.GameActionId, @event.GameTime.ToAggregatorInGameTime())
            {
                Metadata = Metadata.FromRegisteredEvent(@event)
            };

            // The position comes back from the log and is passed on to listeners so they place the
            // action where the log did.
            actionLog.AddGameAction(participation, out var insertPosition);

            RecalculateParticipations(actionLog);

            _aggregator.RaiseActionAddedAfter(@event.FixtureId, @event.GetCorrelationId(), participation, @event.UtcEventTime, insertPosition, false);
        }

        private void HandleEvent(ParticipationPlayerAssignedEventDto @event)
        {
            var actionLog = _aggregator.GetOrCreateActionLogValue(@event.FixtureId);
            var participation = actionLog.GetGameAction<ParticipationModel>(@event.GameActionId);

            // Events for a participation this log does not hold are dropped without notifying
            // anyone.
            if (participation is null) return;

            participation.AddParticipation(@event.PlayerId, @event.TeamId);
            participation.Metadata.UpdatedUtc = @event.UtcEventTime;

            RecalculateParticipations(actionLog);

            _aggregator.RaiseActionUpdated(@event.FixtureId, @event.GetCorrelationId(), participation, @event.UtcEventTime);
        }

        private void HandleEvent(ParticipationPlayerUnassignedEventDto @event)
        {
            var actionLog = _aggregator.GetOrCreateActionLogValue(@event.FixtureId);
            var participation = actionLog.GetGameAction<ParticipationModel>(@event.GameActionId);

            if (participation is null) return;

            // Removing a player can move their first registered period later or clear it, which is
            // why the full rebuild follows.
            participation.RemoveParticipation(@event.PlayerId, @event.TeamId);
            participation.Metadata.UpdatedUtc = @event.UtcEventTime;

            RecalculateParticipations(actionLog);

            _aggregator.RaiseActionUpdated(@event.FixtureId, @event.GetCorrelationId(), participation, @event.UtcEventTime);
        }

        private void HandleEvent(ParticipationEditedEventDto @event)
        {
            var actionLog = _aggregator.GetOrCreateActionLogValue(@event.FixtureId);
            var participation = actionLog.GetGameAction<ParticipationModel>(@event.GameActionId);

            if (participation is null) return;

            participation.EditPlayers(@event.Team1Players, @event.Team2Players);
            participation.Metadata.UpdatedUtc = @event.UtcEventTime;
            participation.Metadata.EditedUtc = @event.UtcEventTime;
            // An edit replaces both team lists at once and marks the participation confirmed, as
            // an inserted one is from the start.
            participation.IsConfirmed = true;

            RecalculateParticipations(actionLog);

            _aggregator.RaiseActionUpdated(@event.FixtureId, @event.GetCorrelationId(), participation, @event.UtcEventTime);
        }

        private void HandleEvent(ParticipationInsertedEventDto @event)
        {
            var actionLog = _aggregator.GetOrCreateActionLogValue(@event.FixtureId);

            var participation = new ParticipationModel(@event.GameActionId, @event.GameTime.ToAggregatorInGameTime(), @event.Team1Players, @event.Team2Players)
            {
                Metadata = Metadata.FromInsertedEvent(@event),
                IsConfirmed = true
            };

            // The action is placed relative to the anchor action and order carried by the event,
            // not appended by game time.
            actionLog.InsertGameAction(participation, @event.Position.GameActionId, @event.Position.Order, out int? insertPosition);

            RecalculateParticipations(actionLog);

            _aggregator.RaiseActionAddedAfter(@event.FixtureId, @event.GetCorrelationId(), participation, @event.UtcEventTime, insertPosition, false);
        }

        /// <summary>
        /// Starter flags feed the rebuild, so a changed starting five only needs the rebuild and
        /// raises no action event.
        /// </summary>
        private void HandleEvent(StartingFiveEditedEventDto @event)
        {
            var actionLog = _aggregator.GetOrCreateActionLogValue(@event.FixtureId);
            RecalculateParticipations(actionLog);
        }

        private void HandleEvent(StartingFiveUpdatedEventDto @event)
        {
            var actionLog = _aggregator.GetOrCreateActionLogValue(@event.FixtureId);
            RecalculateParticipations(actionLog);
        }

        /// <summary>
        /// Derives each player's ParticipationRegisteredOn from scratch: starters get regular
        /// period 1, everyone else gets the period of the first participation naming them, or null
        /// if none does.
        /// </summary>
        public static void RecalculateParticipations(ActionLogValue value)
        {
            // Keyed by LiveStatsId so participation player ids can be matched; ToDictionary throws
            // if two players on a team share that id.
            var homePlayers = value
                .GetTeam(TeamIdDto.Team1)
                .Players
                .ToDictionary(k => k.Id.LiveStatsId, v => v);

            var awayPlayers = value
                .GetTeam(TeamIdDto.Team2)
                .Players
                .ToDictionary(k => k.Id.LiveStatsId, v => v);

            var homeStarters = homePlayers
                .Where(x => x.Value.IsStarter)
                .Select(x => x.Key)
                .ToArray();

            var awayStarters = awayPlayers
                .Where(x => x.Value.IsStarter)
                .Select(x => x.Key)
                .ToArray();

            // Resetting every player first drops periods left from earlier runs, so a player taken
            // out of all participations ends up null.
            foreach (var playerPair in homePlayers)
            {
                playerPair.Value.ParticipationRegisteredOn = homeStarters.Contains(playerPair.Key)
                    ? Period.Regular(1)
                    : null;
            }

            foreach (var playerPair in awayPlayers)
            {
                playerPair.Value.ParticipationRegisteredOn = awayStarters.Contains(playerPair.Key)
                    ? Period.Regular(1)
                    : null;
            }

            var participations = value.GetGameActions<ParticipationModel>();

            // Order comes from GetGameActions; with ??= the first participation listing a player
            // wins, so one seen in period 2 and then period 3 keeps period 2.
            foreach (var participation in participations)
            {
                var gameTimePeriod = participation.InGameTime.Period;

                foreach (var homeId in participation.Team1Players)
                {
                    // Ids not on this team's roster are skipped rather than added.
                    if (homePlayers.TryGetValue(homeId, out var homePlayer))
                    {
                        // A starter already holds period 1 here, so participations never change a
                        // starter's value.
                        homePlayer.ParticipationRegisteredOn ??= gameTimePeriod;
                    }
                }

                foreach (var awayPlayerId in participation.Team2Players)
                {
                    if (awayPlayers.TryGetValue(awayPlayerId, out var awayPlayer))
                    {
                        awayPlayer.ParticipationRegisteredOn ??= gameTimePeriod;
                    }
                }
            }
        }
    }
}
