/*
 * Keeps a per-fixture PowerPlayValue current from two sources and answers read queries against it.
 * Ruleset and period set-up events reach the Handle overloads through the dispatcher registrations
 * made in the constructor. Additions, updates and deletions in the action log reach this class
 * through the log's three events, which are also subscribed in the constructor. Each handled
 * stream event changes the fixture's value and then raises PowerPlayUpdated with a snapshot of
 * that value, tagged with the event's correlation id. The query methods read the same per-fixture
 * value, so callers see whatever the handlers have applied so far.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Aggregation.V2;
using QuadeTra.LiveStats.IceHockey.Domain.Events.GameControls.Periods;
using QuadeTra.LiveStats.IceHockey.Domain.Events.GameSetups;
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Enums;
using QuadeTra.LiveStats.IceHockey.SharedAggregators.ActionLogs;
using QuadeTra.LiveStats.IceHockey.SharedAggregators.PowerPlay.Models;

namespace QuadeTra.LiveStats.IceHockey.SharedAggregators.PowerPlay
{
    public partial class PowerPlayAggregator : ReadModelAggregatorBase<PowerPlayValue>
    {
        /// <summary>
        /// Raised after a ruleset or period change has been applied. Its arguments are read from
        /// the fixture's value at that moment.
        /// </summary>
        public event EventHandler<PowerPlayUpdatedEventArgs> PowerPlayUpdated;

        public PowerPlayAggregator(IEventStreamSubscriber eventStreamSubscriber, ActionLogAggregator actionLogAggregator) : base(eventStreamSubscriber)
        {
            // These subscriptions last as long as the action log's events keep their delegates, so
            // the log holds a reference to this aggregator.
            actionLogAggregator.ActionAddedAfter += ActionLogAggregatorOnActionAddedAfter;
            actionLogAggregator.ActionUpdated += ActionLogAggregatorOnActionUpdated;
            actionLogAggregator.ActionDeleted += ActionLogAggregatorOnActionDeleted;

            Dispatcher.Register<RulesetUpdatedEvent>(this, Handle);
            Dispatcher.Register<PeriodSetUpEventBase>(this, Handle);
        }

        private void Handle(PeriodSetUpEventBase @event)
        {
            PowerPlayValue powerPlayValue = GetOrCreateAggregatedValue(@event.FixtureId);

            // The period is recorded before the update is raised, so the snapshot sent to
            // subscribers already includes it.
            powerPlayValue.AddPeriod(@event.PeriodSequenceNumber, @event.PeriodType);

            RaisePowerPlayUpdated(@event.FixtureId, @event.Metadata.CorrelationId, powerPlayValue);
        }

        public List<Foul> GetTeamFouls(string fixtureId, TeamId teamId)
        {
            PowerPlayValue powerPlayValue = GetOrCreateAggregatedValue(fixtureId);

            // Flattens the per-player foul sequences into one new list. Any teamId other than
            // TeamOne returns team two's fouls.
            return teamId == TeamId.TeamOne
                ? powerPlayValue.TeamOnePlayerFouls.SelectMany(x => x.Value).ToList()
                : powerPlayValue.TeamTwoPlayerFouls.SelectMany(x => x.Value).ToList();
        }

        public PowerPlayOpportunity[] GetPowerPlayOpportunities(string fixtureId)
        {
            return GetOrCreateAggregatedValue(fixtureId).GetPowerPlayOpportunities();
        }

        public Participation GetParticipationAtTimeOfAction(string fixtureId, Guid actionId)
        {
            return GetOrCreateAggregatedValue(fixtureId).GetParticipationAtTimeOfAction(actionId);
        }

        protected override void AfterRebootstrap(string fixtureId, PowerPlayValue aggregatedValue)
        {
        }

        protected override PowerPlayValue CreateAggregatedValue(string fixtureId)
        {
            // A fresh value holds only the fixture id; periods and the ruleset are added later by
            // the handlers.
            return new PowerPlayValue(fixtureId);
        }

        private void Handle(RulesetUpdatedEvent @event)
        {
            PowerPlayValue powerPlayValue = GetOrCreateAggregatedValue(@event.FixtureId);

            powerPlayValue.UpdateRuleset(@event.Ruleset);

            RaisePowerPlayUpdated(@event.FixtureId, @event.Metadata.CorrelationId, powerPlayValue);
        }

        private void RaisePowerPlayUpdated(string fixtureId, Guid correlationId, PowerPlayValue value)
        {
            // Does nothing when there are no subscribers. Penalty box players are read four times,
            // serving and waiting for each team, and the deleted serve collections are copied into
            // new arrays.
            PowerPlayUpdated?.Invoke(this, new PowerPlayUpdatedEventArgs(
                fixtureId,
                correlationId,
                value.PowerPlayEndGameClock,
                value.PowerPlayEndPeriodSequenceNumber,
                value.PowerPlayEndPeriodNumber,
                value.PowerPlayEndPeriodIsOvertime,
                value.TeamOnePlayersOnIce,
                value.TeamTwoPlayersOnIce,
                value.TeamWithAdvantage,
                value.GetPenaltyBoxPlayers(TeamId.TeamOne),
                value.GetPenaltyBoxPlayers(TeamId.TeamTwo),
                value.GetPenaltyBoxPlayers(TeamId.TeamOne, getWaitingPlayers: true),
                value.GetPenaltyBoxPlayers(TeamId.TeamTwo, getWaitingPlayers: true),
                value.DeletedFoulServeStarts.ToArray(),
                value.DeletedFoulServeEnds.ToArray(),
                value.LastPlayerLeftOnGameClock,
                value.LastPlayerLeftOnPeriodId));
        }
    }
}
