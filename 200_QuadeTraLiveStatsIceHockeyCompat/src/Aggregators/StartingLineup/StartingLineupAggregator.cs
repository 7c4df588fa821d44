/*
 * Routes three game-setup events into one StartingLineupValue per fixture. Team details create the
 * two Team objects, player updates fill the player lookup, and lineup events resolve player ids
 * into each team's Lineup. Because of this, a lineup event needs both teams and all referenced
 * players to be present first. If teams are missing, a null dereference results; if players are
 * missing, the dictionary lookup throws.
 */
namespace QuadeTra.LiveStats.IceHockey.Compatibility.Aggregators.StartingLineup
{
    using Domain.Events.GameSetups;
    using QuadeTra.LiveStats.Aggregation.V2;

    public class StartingLineupAggregator : AggregatorBase<StartingLineupValue>
    {
        public StartingLineupAggregator(IEventStreamSubscriber eventStreamSubscriber) : base(eventStreamSubscriber)
        {
            Dispatcher.Register<StartingLineupsSetEvent>(this, HandleEvent);
            Dispatcher.Register<TeamPlayersUpdatedEvent>(this, HandleEvent);
            // All three registrations use overloads of HandleEvent that are told apart by event
            // type.
            Dispatcher.Register<TeamDetailsUpdatedEvent>(this, HandleEvent);
        }

        private void HandleEvent(TeamDetailsUpdatedEvent @event)
        {
            var startingLineupValue = GetOrCreateAggregatedValue(@event.FixtureId);

            startingLineupValue.SetTeams(@event.TeamOneDetails, @event.TeamTwoDetails);
        }

        private void HandleEvent(TeamPlayersUpdatedEvent @event)
        {
            var startingLineupValue = GetOrCreateAggregatedValue(@event.FixtureId);

            startingLineupValue.SetPlayerInfo(@event.TeamOnePlayers, @event.TeamTwoPlayers);
        }

        private void HandleEvent(StartingLineupsSetEvent @event)
        {
            var startingLineupValue = GetOrCreateAggregatedValue(@event.FixtureId);

            startingLineupValue.SetLineup(@event.TeamOneLineup, @event.TeamTwoLineup);
        }

        protected override void AfterRebootstrap(string fixtureId, StartingLineupValue aggregatedValue)
        {
        }

        protected override StartingLineupValue CreateAggregatedValue(string fixtureId)
        {
            return new StartingLineupValue(fixtureId);
        }
    }
}
