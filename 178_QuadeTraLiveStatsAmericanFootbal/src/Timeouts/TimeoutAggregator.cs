/*
 * Keeps a per-fixture count of the timeouts each team has used in the current half or overtime
 * period, along with the limit that applies. Period setup events feed the current period and the
 * limit, which come from the game type and the league ruleset. Add, update, bulk-update and delete
 * events from the action log change the set of timeouts. After each change the TimeoutsChanged
 * event publishes the recalculated counts with the correlation id of whatever caused it. Actions
 * that are not timeouts are ignored.
 */
using System;
using System.Linq;
using QuadeTra.LiveStats.Aggregation.V2;
using QuadeTra.LiveStats.AmericanFootball.Domain.Events;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared.Extension;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.ActionLogs;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Services;
using QuadeTra.LiveStats.Core;
using Actions = QuadeTra.LiveStats.AmericanFootball.SharedAggregators.ActionLogs.Actions;

// ReSharper disable once CheckNamespace
namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Timeouts
{
    public class TimeoutAggregator : ReadModelAggregatorBase<TimeoutValue>
    {
        private readonly ILeagueRulesetService _leagueRulesetService;
        private readonly IGameSetupService _gameSetupService;

        /// <summary>
        /// Only actionLogAggregator is guarded here, because its events are subscribed at once; the
        /// two services are stored without checks and are first used when a period setup event is
        /// handled.
        /// </summary>
        public TimeoutAggregator(IEventStreamSubscriber eventStreamSubscriber, ActionLogAggregator actionLogAggregator, ILeagueRulesetService leagueRulesetService, IGameSetupService gameSetupService)
            : base(eventStreamSubscriber)
        {
            Guard.ArgumentNotNull(actionLogAggregator, nameof(actionLogAggregator));

            Dispatcher.Register<PeriodSetupEvent>(this, HandleEvent);
            
            actionLogAggregator.ActionAddedAfter += ActionService_ActionAdded;
            actionLogAggregator.ActionUpdated += ActionService_ActionUpdated;
            actionLogAggregator.ActionsUpdated += ActionService_ActionsUpdated;
            actionLogAggregator.ActionDeleted += ActionService_ActionDeleted;
            _leagueRulesetService = leagueRulesetService;
            _gameSetupService = gameSetupService;
        }

        /// <summary>
        /// Sets the period first and only then raises the event, so the published limit and counts
        /// already reflect the new half or overtime period.
        /// </summary>
        private void HandleEvent(PeriodSetupEvent @event)
        {
            var timeout = GetOrCreateAggregatedValue(@event.FixtureId);
            // GameType may be null; it is used only to choose the overtime rules when the period
            // is not regular.
            var gameType = _gameSetupService.GetGameDetails(@event.FixtureId).GameType;
            var leagueRuleset = _leagueRulesetService.GetLeagueRuleset(@event.FixtureId);

            timeout.UpdatePeriod(@event.Period, gameType, leagueRuleset);

            RaiseTimeoutChangedEvent(@event.FixtureId, @event.Metadata.CorrelationId, timeout);
        }

        /// <summary>
        /// Stores the timeout under its action id together with its period; later updates change
        /// only the team, never the period.
        /// </summary>
        private void ActionService_ActionAdded(object sender, GameActionAddedEventArgs e)
        {
            var timeoutAction = e.GameAction as Actions.TimeoutAction;

            if (timeoutAction == null)
            {
                return;
            }

            var timeout = GetOrCreateAggregatedValue(e.FixtureId);

            // Counts take effect only once a current period is known: before the first
            // PeriodSetupEvent both totals remain 0.
            timeout.AddTimeout(timeoutAction.Id, timeoutAction.TeamId, timeoutAction.Period);

            RaiseTimeoutChangedEvent(e.FixtureId, e.CorrelationId, timeout);
        }

        private void ActionService_ActionUpdated(object sender, ActionLogChangedEventArgs e)
        {
            var timeoutAction = e.GameAction as Actions.TimeoutAction;

            if (timeoutAction == null)
            {
                return;
            }

            var timeout = GetOrCreateAggregatedValue(e.FixtureId);

            timeout.UpdateTimeout(timeoutAction.Id, timeoutAction.TeamId);

            RaiseTimeoutChangedEvent(e.FixtureId, e.CorrelationId, timeout);
        }

        /// <summary>
        /// A bulk edit applies every timeout change and then raises a single notification rather
        /// than one for each action.
        /// </summary>
        private void ActionService_ActionsUpdated(object sender, GameActionsUpdatedEventArgs e)
        {
            var timeoutActions = e.GameActions.OfType<Actions.TimeoutAction>().ToArray();

            // When a batch contains no timeout actions, no aggregated value is created and no
            // event is raised.
            if (!timeoutActions.Any())
            {
                return;
            }

            var timeout = GetOrCreateAggregatedValue(e.FixtureId);

            foreach (var timeoutAction in timeoutActions)
            {
                timeout.UpdateTimeout(timeoutAction.Id, timeoutAction.TeamId);
            }

            RaiseTimeoutChangedEvent(e.FixtureId, e.CorrelationId, timeout);
        }

        private void ActionService_ActionDeleted(object sender, ActionLogChangedEventArgs e)
        {
            var timeoutAction = e.GameAction as Actions.TimeoutAction;

            if (timeoutAction == null)
            {
                return;
            }

            var timeout = GetOrCreateAggregatedValue(e.FixtureId);

            // Removal triggers a recount, so deleting a timeout from the current half lowers that
            // team's count right away.
            timeout.RemoveTimeout(timeoutAction.Id);

            RaiseTimeoutChangedEvent(e.FixtureId, e.CorrelationId, timeout);
        }

        /// <summary>
        /// Copies the current counts and limit into the arguments, so handlers get a snapshot and
        /// not the live aggregate.
        /// </summary>
        private void RaiseTimeoutChangedEvent(string fixtureId, Guid correlationId, TimeoutValue timeout)
        {
            TimeoutsChanged?.Invoke(this, new TimeoutsChangedEventArgs(fixtureId, correlationId, timeout.TeamOneUsedTimeouts, timeout.TeamTwoUsedTimeouts, timeout.TimeoutLimit));
        }

        public event EventHandler<TimeoutsChangedEventArgs> TimeoutsChanged;

        protected override TimeoutValue CreateAggregatedValue(string fixtureId)
        {
            return new TimeoutValue(fixtureId);
        }

        /// <summary>
        /// Nothing extra is needed after a rebuild, because TimeoutValue recomputes its counts on
        /// every change.
        /// </summary>
        protected override void AfterRebootstrap(string fixtureId, TimeoutValue aggregatedValue)
        {
        }
    }
}
