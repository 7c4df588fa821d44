/*
 * Maintains the penalty read model for each fixture. Setup events fill the lookup tables on
 * PenaltiesValue: the ruleset, period setups, team details and rosters. Action log events add,
 * update or remove penalty and foul-serve-end actions. GetPenalties then joins all of these at
 * read time. Every period, team, penalty type and player that a foul references must already have
 * arrived through the setup events before reading, or the join lookups fail.
 */
using System.Collections.Generic;
using QuadeTra.LiveStats.Aggregation.V2;
using QuadeTra.LiveStats.DataContracts.Events;
using QuadeTra.LiveStats.IceHockey.Compatibility.Aggregators.PlayByPlay.Models;
using QuadeTra.LiveStats.IceHockey.Domain.Events.GameControls.Periods;
using QuadeTra.LiveStats.IceHockey.Domain.Events.GameSetups;
using QuadeTra.LiveStats.IceHockey.Domain.Shared;
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Enums;
using QuadeTra.LiveStats.IceHockey.SharedAggregators.ActionLogs;
using QuadeTra.LiveStats.IceHockey.SharedAggregators.ActionLogs.Actions;
using ActionType = QuadeTra.LiveStats.IceHockey.Domain.Shared.Enums.ActionType;


namespace QuadeTra.LiveStats.IceHockey.Compatibility.Aggregators.Penalties
{
    public class PenaltiesAggregator : ReadModelAggregatorBase<PenaltiesValue>
    {
        /// <summary>
        /// Added and updated actions share one handler because PenaltiesValue replaces entries by
        /// action id, so an update is handled exactly like a fresh add.
        /// </summary>
        public PenaltiesAggregator(IEventStreamSubscriber eventStreamSubscriber, ActionLogAggregator actionLogAggregator)
            : base(eventStreamSubscriber)
        {
            actionLogAggregator.ActionAddedAfter += ActionLogAggregatorOnActionAddedOrUpdated;
            actionLogAggregator.ActionUpdated += ActionLogAggregatorOnActionAddedOrUpdated;
            actionLogAggregator.ActionDeleted += ActionLogAggregatorOnActionDeleted;

            Dispatcher.Register<RulesetUpdatedEvent>(this, HandleEvent);
            Dispatcher.Register<PeriodSetUpEventBase>(this, HandleEvent);
            Dispatcher.Register<TeamDetailsUpdatedEvent>(this, HandleEvent);
            Dispatcher.Register<TeamPlayersUpdatedEvent>(this, HandleEvent);
        }
        private void HandleEvent(PeriodSetUpEventBase @event)
        {
            var fixture = GetOrCreateAggregatedValue(@event.FixtureId);
            fixture.AddPeriod(@event.AggregateId, @event.PeriodSequenceNumber);
        }

        private void HandleEvent(RulesetUpdatedEvent @event)
        {
            var fixture = GetOrCreateAggregatedValue(@event.FixtureId);
            fixture.SetRuleset(@event.Ruleset);
        }

        private void HandleEvent(TeamDetailsUpdatedEvent @event)
        {
            var fixture = GetOrCreateAggregatedValue(@event.FixtureId);
            fixture.SetTeam(@event.TeamOneDetails);
            fixture.SetTeam(@event.TeamTwoDetails);
        }

        private void HandleEvent(TeamPlayersUpdatedEvent @event)
        {
            var fixture = GetOrCreateAggregatedValue(@event.FixtureId);
            fixture.SetPlayers(TeamId.TeamOne, @event.TeamOnePlayers);
            fixture.SetPlayers(TeamId.TeamTwo, @event.TeamTwoPlayers);
        }

        /// <summary>
        /// Action types other than Penalty and FoulServeEnd are ignored. The casts rely on the
        /// action's Type matching its runtime class; a mismatch throws InvalidCastException.
        /// </summary>
        private void ActionLogAggregatorOnActionAddedOrUpdated(object sender, ActionLogChangedEventArgs e)
        {
            switch (e.GameAction.Type)
            {
                case ActionType.Penalty:
                    GetOrCreateAggregatedValue(e.FixtureId).AddOrUpdatePenalty((PenaltyAction)e.GameAction);
                    break;
                case ActionType.FoulServeEnd:
                    GetOrCreateAggregatedValue(e.FixtureId).AddOrUpdatePenaltyServed((FoulServeEndAction)e.GameAction);
                    break;
            }
        }

        /// <summary>
        /// Deleting a penalty removes only that penalty's entry. Serve-end entries are removed only
        /// by their own delete events.
        /// </summary>
        private void ActionLogAggregatorOnActionDeleted(object sender, ActionLogChangedEventArgs e)
        {
            switch (e.GameAction.Type)
            {
                case ActionType.Penalty:
                    GetOrCreateAggregatedValue(e.FixtureId).RemovePenalty((PenaltyAction)e.GameAction);
                    break;
                case ActionType.FoulServeEnd:
                    GetOrCreateAggregatedValue(e.FixtureId).RemovePenaltyServed((FoulServeEndAction)e.GameAction);
                    break;
            }
        }

        /// <summary>
        /// Each call builds a new array from the current state, so callers can keep the result
        /// without seeing later changes.
        /// </summary>
        public IReadOnlyList<AggregatedPenalty> GetPenalties(string fixtureId)
        {
            return GetOrCreateAggregatedValue(fixtureId).GetPenalties();
        }
        protected override PenaltiesValue CreateAggregatedValue(string fixtureId)
        {
            return new PenaltiesValue(fixtureId);
        }
        /// <summary>
        /// Nothing is needed here because PenaltiesValue clears its own tables in
        /// StartRebootstrapping.
        /// </summary>
        protected override void AfterRebootstrap(string fixtureId, PenaltiesValue aggregatedValue)
        {

        }

    }
}
