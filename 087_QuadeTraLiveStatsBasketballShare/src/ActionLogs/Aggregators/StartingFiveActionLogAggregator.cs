/*
 * Keeps the on-court and starter flags of players in a fixture's action log current. An on-court
 * change touches only the team named in the event. Starting-five updates and edits share one path
 * that resets the starter flag on every player of both teams from the event's two id lists. Every
 * flag is recomputed rather than toggled, so a player missing from a list is switched off.
 */
using System.Linq;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.DataContracts.Events;

namespace QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Aggregators
{
    internal class StartingFiveActionLogAggregator
    {
        private readonly ActionLogAggregator aggregator;

        public StartingFiveActionLogAggregator(ActionLogAggregator aggregator)
        {
            this.aggregator = aggregator;
        }

        public void RegisterEvents()
        {
            var dispatcher = aggregator.EventDispatcher;
            dispatcher.Register<PlayersOnCourtChangedEventDto>(this, HandleEvent);
            dispatcher.Register<StartingFiveUpdatedEventDto>(this, HandleEvent);
            dispatcher.Register<StartingFiveEditedEventDto>(this, HandleEvent);
        }

        private void HandleEvent(PlayersOnCourtChangedEventDto @event)
        {
            var actionLog = aggregator.GetOrCreateActionLogValue(@event.FixtureId);

            var team = actionLog.GetTeam(@event.TeamId);
            foreach (var Player in team.Players)
            {
                // A player whose id is absent from PlayerOnCourtIds is set off court, not left as
                // before.
                Player.IsOnCourt = @event.PlayerOnCourtIds.Contains(Player.Id);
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

        private void UpdateStartingFive(IStartingFiveEvent @event)
        {
            var actionLog = aggregator.GetOrCreateActionLogValue(@event.FixtureId);

            // Both teams are rewritten whichever team changed, so the event must carry both
            // starting-five lists.
            var team1 = actionLog.GetTeam(TeamIdDto.Team1);
            var team2 = actionLog.GetTeam(TeamIdDto.Team2);

            // A list naming the same id twice still yields a single true flag for that player.
            team1.Players.ForEach(p => p.IsStarter = p.Id.In(@event.Team1StartingFive));
            team2.Players.ForEach(p => p.IsStarter = p.Id.In(@event.Team2StartingFive));
        }
    }
}
