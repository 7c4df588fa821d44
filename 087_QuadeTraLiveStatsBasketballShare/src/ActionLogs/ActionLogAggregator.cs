/*
 * Keeps one action log value per fixture and turns changes to it into public .NET events. The
 * constructor creates seventeen helper aggregators. Each one gets this instance, and two also get
 * a resolver or a ruleset provider. Each helper's RegisterEvents is called, and only then is
 * OnBootstrappingStarted attached to the subscriber. The internal Raise methods build a fresh
 * event-args object from their parameters and invoke the matching event. Subscribers receive these
 * through the five public events.
 */
using System;
using QuadeTra.LiveStats.Aggregation.Dispatchers;
using BootstrappingStatusEventArgs = QuadeTra.LiveStats.Aggregation.BootstrappingStatusEventArgs;
using QuadeTra.LiveStats.Aggregation.V2;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Resolvers;
using QuadeTra.LiveStats.Basketball.Rulesets.Services;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.ActionAggregators;
using Microsoft.Extensions.Logging;

namespace QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs
{
    public sealed class ActionLogAggregator : ReadModelAggregatorBase<ActionLogValue>,
        IActionLogAggregator
    {
        /// <summary>
        /// Public alias for the Dispatcher property, which this class does not declare itself, so
        /// callers holding the aggregator can reach it.
        /// </summary>
        public Dispatcher EventDispatcher => Dispatcher;

        public event EventHandler<BootstrapEventArgs> BootstrappingStarted;
        public event EventHandler<ActionAddedAfterEventArgs> ActionAddedAfter;
        public event EventHandler<ActionUpdatedEventArgs> ActionUpdated;
        public event EventHandler<ActionMovedEventArgs> ActionMoved;
        public event EventHandler<ActionDeletedEventArgs> ActionDeleted;

        /// <summary>
        /// Returning true hands the base class the bootstrap choice named by this property. What
        /// the base does with it is decided there, not here.
        /// </summary>
        protected override bool RecreateAggregatedValueOnBootstrap => true;

        public ActionLogAggregator(IEventStreamSubscriber eventStreamSubscriber,
                                   IEventBackwardsResolver eventBackwardsResolver,
                                   IGameRulesetProvider gameRulesetProvider)
            : base(eventStreamSubscriber, 1)
        {
            // Each helper is built with this aggregator and registered at once. None of them is
            // stored in a field.
            new AssistActionLogAggregator(this).RegisterEvents();
            new BlockActionLogAggregator(this).RegisterEvents();
            new FieldGoalActionLogAggregator(this).RegisterEvents();
            new FoulActionLogAggregator(this).RegisterEvents();
            new FreeThrowActionLogAggregator(this).RegisterEvents();
            new GameActionLogAggregator(this).RegisterEvents();
            new JumpBallActionLogAggregator(this).RegisterEvents();
            new ReboundActionLogAggregator(this).RegisterEvents();
            new StartingFiveActionLogAggregator(this).RegisterEvents();
            new StealActionLogAggregator(this).RegisterEvents();
            new SubstitutionActionLogAggregator(this).RegisterEvents();
            new TeamActionLogAggregator(this, eventBackwardsResolver).RegisterEvents();
            new TimeoutActionLogAggregator(this).RegisterEvents();
            new TurnoverActionLogAggregator(this).RegisterEvents();
            new HeadCoachChallengeActionLogAggregator(this).RegisterEvents();
            new ParticipationActionLogAggregator(this).RegisterEvents();
            new FightingFoulActionLogAggregator(this, gameRulesetProvider).RegisterEvents();

            // Subscribed after every helper is registered. The handler forwards the notification
            // as this class's own BootstrappingStarted event.
            eventStreamSubscriber.BootstrappingStarted += OnBootstrappingStarted;
        }

        /// <summary>
        /// The parameter type comes through a using alias to keep it apart from any same-named
        /// type. Only FixtureId is copied into the outgoing BootstrapEventArgs, so any other status
        /// data is dropped.
        /// </summary>
        private void OnBootstrappingStarted(BootstrappingStatusEventArgs args)
        {
            BootstrappingStarted?.Invoke(this, new BootstrapEventArgs { FixtureId = args.FixtureId });
        }

        /// <summary>
        /// Public wrapper over the protected GetOrCreateAggregatedValue. When a new value is
        /// needed, CreateAggregatedValue supplies one keyed by the fixture id.
        /// </summary>
        public ActionLogValue GetOrCreateActionLogValue(string fixtureId) => GetOrCreateAggregatedValue(fixtureId);

        protected override ActionLogValue CreateAggregatedValue(string fixtureId) => new(fixtureId);

        protected override void AfterRebootstrap(string fixtureId, ActionLogValue aggregatedValue)
        {
        }

        /// <summary>
        /// Internal, so only code in this assembly can raise it. With no subscribers, the
        /// null-conditional invoke does nothing. A null previousActionId is passed through
        /// unchanged, and isInserted is false unless a caller sets it.
        /// </summary>
        internal void RaiseActionAddedAfter(string fixtureId, Guid correlationId, Models.Common.ActionBase.GameAction gameAction, DateTime actionAddedTime, int? previousActionId, bool isInserted = false)
        {
            var eventArgs = new ActionAddedAfterEventArgs
            {
                FixtureId = fixtureId,
                CorrelationId = correlationId,
                GameAction = gameAction,
                ActionChangedTime = actionAddedTime,
                PreviousActionId = previousActionId,
                IsInserted = isInserted
            };

            ActionAddedAfter?.Invoke(this, eventArgs);
        }

        /// <summary>
        /// Update and delete args carry no PreviousActionId. Only the added and moved events report
        /// a neighbouring action.
        /// </summary>
        internal void RaiseActionUpdated(string fixtureId, Guid correlationId, Models.Common.ActionBase.GameAction gameAction, DateTime actionUpdatedTime)
        {
            var eventArgs = new ActionUpdatedEventArgs()
            {
                FixtureId = fixtureId,
                CorrelationId = correlationId,
                GameAction = gameAction,
                ActionChangedTime = actionUpdatedTime
            };

            ActionUpdated?.Invoke(this, eventArgs);
        }

        /// <summary>
        /// actionUpdatedTime becomes ActionChangedTime, the same property the other three events
        /// fill, so a subscriber can read one field for any kind of change.
        /// </summary>
        internal void RaiseActionMoved(string fixtureId, Guid correlationId, Models.Common.ActionBase.GameAction gameAction, DateTime actionUpdatedTime, int? previousActionId)
        {
            var eventArgs = new ActionMovedEventArgs()
            {
                FixtureId = fixtureId,
                CorrelationId = correlationId,
                GameAction = gameAction,
                ActionChangedTime = actionUpdatedTime,
                PreviousActionId = previousActionId
            };

            ActionMoved?.Invoke(this, eventArgs);
        }

        internal void RaiseActionDeleted(string fixtureId, Guid correlationId, Models.Common.ActionBase.GameAction gameAction, DateTime actionDeletedTime)
        {
            var eventArgs = new ActionDeletedEventArgs()
            {
                FixtureId = fixtureId,
                CorrelationId = correlationId,
                GameAction = gameAction,
                ActionChangedTime = actionDeletedTime
            };

            ActionDeleted?.Invoke(this, eventArgs);
        }
    }
}
