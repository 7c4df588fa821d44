/*
 * Builds each fixture's goal read model. Team details, rosters and starting lineups arrive as
 * setup events through the dispatcher. Goal-related changes arrive through action log events that
 * the constructor subscribes to. GetGoals does the combining at read time: it merges the stored
 * per-fixture value with the current plays from the play-by-play aggregator and the goal types
 * from the goal-types aggregator. The result therefore always reflects the latest state of all
 * three.
 */
using QuadeTra.LiveStats.Aggregation.V2;
using QuadeTra.LiveStats.IceHockey.Compatibility.Aggregators.Goals.Models;
using QuadeTra.LiveStats.IceHockey.Compatibility.Aggregators.PlayByPlay;
using QuadeTra.LiveStats.IceHockey.Domain.Events.GameSetups;
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Enums;
using QuadeTra.LiveStats.IceHockey.SharedAggregators.ActionLogs;
using QuadeTra.LiveStats.IceHockey.SharedAggregators.GoalTypes;

namespace QuadeTra.LiveStats.IceHockey.Compatibility.Aggregators.Goals
{
    public partial class GoalsAggregator : ReadModelAggregatorBase<GoalsValue>
    {
        private readonly PlayByPlayAggregator playByPlayAggregator;
        private readonly GoalTypesAggregator goalTypesAggregator;

        /// <summary>
        /// The action log aggregator is not stored; only its three events are subscribed. Those
        /// subscriptions let that aggregator hold a reference to this instance for as long as it
        /// lives.
        /// </summary>
        public GoalsAggregator(IEventStreamSubscriber eventStreamSubscriber, ActionLogAggregator actionLogAggregator, 
            PlayByPlayAggregator playByPlayAggregator, GoalTypesAggregator goalTypesAggregator) 
            : base(eventStreamSubscriber)
        {
            this.playByPlayAggregator = playByPlayAggregator;
            this.goalTypesAggregator = goalTypesAggregator;
            Dispatcher.Register<TeamDetailsUpdatedEvent>(this, HandleEvent);
            Dispatcher.Register<TeamPlayersUpdatedEvent>(this, HandleEvent);
            Dispatcher.Register<StartingLineupsSetEvent>(this, HandleEvent);
            actionLogAggregator.ActionAddedAfter += ActionLogAggregatorOnActionAddedAfter;
            actionLogAggregator.ActionUpdated += ActionLogAggregatorOnActionUpdated;
            actionLogAggregator.ActionDeleted += ActionLogAggregatorOnActionDeleted;
        }

        /// <summary>
        /// Nothing is cached here. Each call queries both helper aggregators for the same fixtureId
        /// and passes their results into the value. An unknown fixture gets a fresh empty value
        /// created as a side effect.
        /// </summary>
        public AggregatedGoal[] GetGoals(string fixtureId)
        {
            return GetOrCreateAggregatedValue(fixtureId).GetGoals(
                playByPlayAggregator.GetPlays(fixtureId), goalTypesAggregator.GetGoalTypesForAllGoals(fixtureId)
            );
        }

        /// <summary>
        /// No extra work is needed once events have been replayed, because the goal rows are only
        /// assembled when GetGoals is called.
        /// </summary>
        protected override void AfterRebootstrap(string fixtureId, GoalsValue aggregatedValue)
        {
        }

        protected override GoalsValue CreateAggregatedValue(string fixtureId)
        {
            return new GoalsValue(fixtureId);
        }

        /// <summary>
        /// One event carries both teams, so both are applied to the same fixture value, team one
        /// first.
        /// </summary>
        private void HandleEvent(TeamDetailsUpdatedEvent @event)
        {
            var fixture = GetOrCreateAggregatedValue(@event.FixtureId);
            fixture.UpdateTeamDetails(@event.TeamOneDetails);
            fixture.UpdateTeamDetails(@event.TeamTwoDetails);
        }

        /// <summary>
        /// Each roster is tagged with its TeamId here because the event holds the two lists in
        /// separate properties.
        /// </summary>
        private void HandleEvent(TeamPlayersUpdatedEvent @event)
        {
            var fixture = GetOrCreateAggregatedValue(@event.FixtureId);
            fixture.UpdateTeamPlayers(TeamId.TeamOne, @event.TeamOnePlayers);
            fixture.UpdateTeamPlayers(TeamId.TeamTwo, @event.TeamTwoPlayers);
        }

        /// <summary>
        /// Of each starting lineup, only the goalies are used from this event.
        /// </summary>
        private void HandleEvent(StartingLineupsSetEvent @event)
        { 
            var fixture = GetOrCreateAggregatedValue(@event.FixtureId);
            fixture.UpdateStartingGoalies(TeamId.TeamOne, @event.TeamOneLineup);
            fixture.UpdateStartingGoalies(TeamId.TeamTwo, @event.TeamTwoLineup);
        }
    }
}
