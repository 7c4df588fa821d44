/*
 * Keeps player flags in a fixture's action log in step with lineup events: on-court status for one
 * team, and starter status for both teams. Each handler is registered with the dispatcher owned by
 * the shared ActionLogAggregator and edits the player models in place, and none of them raises an
 * action event.
 */
using System.Linq;
using QuadeTra.LiveStats.Aggregation.Dispatchers;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Common.Team;
using QuadeTra.LiveStats.Core;

namespace QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.ActionAggregators
{
    internal sealed class StartingFiveActionLogAggregator
    {
        private readonly ActionLogAggregator _aggregator;

        public StartingFiveActionLogAggregator(ActionLogAggregator aggregator)
        {
            _aggregator = aggregator;
        }

        /// <summary>
        /// The dispatcher routes nothing here until this runs, and the updated and edited
        /// starting-five events share one handler.
        /// </summary>
        public void RegisterEvents()
        {
            Dispatcher eventDispatcher = _aggregator.EventDispatcher;

            eventDispatcher.Register<PlayersOnCourtChangedEventDto>(this, HandleEvent);
            eventDispatcher.Register<StartingFiveUpdatedEventDto>(this, HandleEvent);
            eventDispatcher.Register<StartingFiveEditedEventDto>(this, HandleEvent);
        }

        private void HandleEvent(PlayersOnCourtChangedEventDto @event)
        {
            ActionLogValue values = _aggregator.GetOrCreateActionLogValue(@event.FixtureId);
            TeamModel team = values.GetTeam(@event.TeamId);

            // Every player on the team is reassigned, so anyone absent from PlayerOnCourtIds ends
            // up off court, and an empty list clears the whole team.
            foreach (PlayerModel playerModel in team.Players)
            {
                playerModel.IsOnCourt = @event.PlayerOnCourtIds.Contains(playerModel.Id.LiveStatsId);
            }
        }

        private void HandleEvent(StartingFiveUpdatedEventDto @event)
        {
            UpdateStartingFive(@event);
        }

        private void HandleEvent(StartingFiveEditedEventDto @event)
        {
            UpdateStartingFive(@event);
        }

        /// <summary>
        /// Both teams are rewritten from one event, and a player missing from their team's list
        /// loses IsStarter, so the event replaces the starting five rather than adding to it.
        /// </summary>
        private void UpdateStartingFive(IStartingFiveEvent @event)
        {
            ActionLogValue values = _aggregator.GetOrCreateActionLogValue(@event.FixtureId);
            TeamModel team1 = values.GetTeam(TeamIdDto.Team1);
            TeamModel team2 = values.GetTeam(TeamIdDto.Team2);

            team1.Players.ForEach(p => p.IsStarter = p.Id.LiveStatsId.In(@event.Team1StartingFive));
            team2.Players.ForEach(p => p.IsStarter = p.Id.LiveStatsId.In(@event.Team2StartingFive));
        }
    }
}
