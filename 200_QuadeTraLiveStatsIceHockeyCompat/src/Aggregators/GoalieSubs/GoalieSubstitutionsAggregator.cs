/*
 * Keeps, per fixture, the data needed to list goalie changes. Periods and the first-period length
 * come from setup events, team details and goalie rosters from team events, starting goalies from
 * lineups, and substitution actions from the action log aggregator. Event handlers and action log
 * callbacks each resolve the fixture's GoalieSubstitutionsValue by FixtureId, creating it if
 * absent, and forward data into it. GetSubstitutions is the read side and assembles the list on
 * demand from that stored state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Aggregation.V2;
using QuadeTra.LiveStats.IceHockey.Domain.Events.GameControls.Periods;
using QuadeTra.LiveStats.IceHockey.Domain.Events.GameSetups;
using QuadeTra.LiveStats.IceHockey.Domain.Shared;
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Enums;
using QuadeTra.LiveStats.IceHockey.SharedAggregators.ActionLogs;
using QuadeTra.LiveStats.IceHockey.SharedAggregators.ActionLogs.Actions;

namespace QuadeTra.LiveStats.IceHockey.Compatibility.Aggregators.GoalieSubs
{
    public class GoalieSubstitutionsAggregator : ReadModelAggregatorBase<GoalieSubstitutionsValue>
    {
        public GoalieSubstitutionsAggregator(
            IEventStreamSubscriber eventStreamSubscriber,
            ActionLogAggregator actionLogAggregator)
            : base(eventStreamSubscriber)
        {
            //Events for Ruleset
            Dispatcher.Register<RulesetUpdatedEvent>(this, HandleEvent);
            // Periods get their sequence number from the order in which these setup events arrive,
            // not from a field of the event.
            Dispatcher.Register<PeriodSetUpEventBase>(this, HandleEvent);

            Dispatcher.Register<TeamDetailsUpdatedEvent>(this, HandleEvent);

            Dispatcher.Register<TeamPlayersUpdatedEvent>(this, HandleEvent);
            // Lineups must come after the players event for the same fixture, because the starting
            // goalie is picked by looking it up in the team's goalie roster.
            Dispatcher.Register<StartingLineupsSetEvent>(this, HandleEvent);

            // Action Log Events
            actionLogAggregator.ActionAddedAfter += ActionLogAggregatorOnActionAddedOrUpdated;
            // Add and update share one handler because the value overwrites a substitution stored
            // under the same action id.
            actionLogAggregator.ActionUpdated += ActionLogAggregatorOnActionAddedOrUpdated;
            actionLogAggregator.ActionDeleted += ActionLogAggregatorOnActionDeleted;
        }

        private void ActionLogAggregatorOnActionAddedOrUpdated(object sender, ActionLogChangedEventArgs e)
        {
            // Only substitution actions are kept and every other action type is ignored, so the
            // cast below only sees Substitution-type actions.
            if (e.GameAction.Type != ActionType.Substitution)
                return;

            var value = GetOrCreateAggregatedValue(e.FixtureId);
            value.AddOrUpdateSubstitution(e.GameAction.Id, (SubstitutionAction)e.GameAction);
        }

        private void ActionLogAggregatorOnActionDeleted(object sender, ActionLogChangedEventArgs e)
        {
            if (e.GameAction.Type != ActionType.Substitution)
                return;

            var value = GetOrCreateAggregatedValue(e.FixtureId);
            value.RemoveSubstitution(e.GameAction.Id);
        }

        private void HandleEvent(PeriodSetUpEventBase @event)
        {
            GetOrCreateAggregatedValue(@event.FixtureId).AddPeriod(@event.AggregateId);
        }

        private void HandleEvent(RulesetUpdatedEvent @event)
        {
            // The ruleset's minutes become the starting goalies' game clock; for example,
            // PeriodLengthMinutes 20 gives 00:20:00.
            GetOrCreateAggregatedValue(@event.FixtureId).SetFirstPeriodLength(TimeSpan.FromMinutes(@event.Ruleset.PeriodLengthMinutes));
        }

        private void HandleEvent(TeamDetailsUpdatedEvent @event)
        {
            var value = GetOrCreateAggregatedValue(@event.FixtureId);

            value.UpdateTeamDetails(@event.TeamOneDetails);
            value.UpdateTeamDetails(@event.TeamTwoDetails);
        }

        private void HandleEvent(TeamPlayersUpdatedEvent @event)
        {
            var aggregatedValue = GetOrCreateAggregatedValue(@event.FixtureId);

            // Each team's goalie set is replaced on every update, so a goalie dropped from the
            // roster is forgotten.
            var teamOneGoalies = @event.TeamOnePlayers
                .Where(x => x.Position == PlayerPosition.Goalie)
                .ToArray();

            var teamTwoGoalies =  @event.TeamTwoPlayers
                .Where(x => x.Position == PlayerPosition.Goalie)
                .ToArray();
            
            aggregatedValue.UpdateTeamGoalies(TeamId.TeamOne, teamOneGoalies);
            aggregatedValue.UpdateTeamGoalies(TeamId.TeamTwo, teamTwoGoalies);
        }


        private void HandleEvent(StartingLineupsSetEvent @event)
        {
            var aggregatedValue = GetOrCreateAggregatedValue(@event.FixtureId);

            aggregatedValue.SetStartingLineup(TeamId.TeamOne, @event.TeamOneLineup);
            aggregatedValue.SetStartingLineup(TeamId.TeamTwo, @event.TeamTwoLineup);
        }

        public IReadOnlyList<AggregatedGoalieSubstitution> GetSubstitutions(string fixtureId)
        {
            // Asking for an unknown fixture creates an empty value, which yields an empty list
            // because it has no teams or starters yet.
            var value = GetOrCreateAggregatedValue(fixtureId);
            return value.GetGoalieSubstitutions();
        }

        protected override void AfterRebootstrap(string fixtureId, GoalieSubstitutionsValue aggregatedValue)
        {
            // nothing for now
        }

        protected override GoalieSubstitutionsValue CreateAggregatedValue(string fixtureId)
        {
            return new GoalieSubstitutionsValue(fixtureId);
        }
    }
}
