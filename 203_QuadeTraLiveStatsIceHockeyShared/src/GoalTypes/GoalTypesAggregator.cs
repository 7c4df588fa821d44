/*
 * Keeps a per-fixture map from goal id to goal type information, built on the shared read-model
 * base that creates one GoalTypesValue per fixture on first access. Ruleset updates from the event
 * stream go straight into that fixture's value, and the aggregator also listens to the action
 * log's add, update and delete events. RaiseNotifyChangedGoalTypes compares the current map with
 * an earlier snapshot and tells subscribers only about the entries that differ.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Aggregation.V2;
using QuadeTra.LiveStats.DataContracts.Events;
using QuadeTra.LiveStats.IceHockey.Domain.Events.GameSetups;
using QuadeTra.LiveStats.IceHockey.SharedAggregators.ActionLogs;
using QuadeTra.LiveStats.IceHockey.SharedAggregators.GoalTypes.Models;
using QuadeTra.LiveStats.IceHockey.SharedAggregators.GoaliesOnIce;
using QuadeTra.LiveStats.IceHockey.SharedAggregators.PowerPlay;

namespace QuadeTra.LiveStats.IceHockey.SharedAggregators.GoalTypes
{
    public partial class GoalTypesAggregator : ReadModelAggregatorBase<GoalTypesValue>
    {
        private readonly ActionLogAggregator actionLogAggregator;
        private readonly PowerPlayAggregator powerPlayAggregator;
        private readonly GoaliesOnIceAggregator goaliesOnIceAggregator;
        
        public event EventHandler<GoalTypesChangedEventArgs> GoalTypesChanged;

        public GoalTypesAggregator(IEventStreamSubscriber eventStreamSubscriber, ActionLogAggregator actionLogAggregator, PowerPlayAggregator powerPlayAggregator, GoaliesOnIceAggregator goaliesOnIceAggregator) : base(eventStreamSubscriber)
        {
            this.actionLogAggregator = actionLogAggregator;
            this.powerPlayAggregator = powerPlayAggregator;
            this.goaliesOnIceAggregator = goaliesOnIceAggregator;
            // The ruleset is pushed into the fixture's value as soon as it arrives, since goal
            // types are judged under the current ruleset.
            Dispatcher.Register<RulesetUpdatedEvent>(this, HandleEvent);
            this.actionLogAggregator.ActionAddedAfter += ActionLogAggregatorOnActionAddedAfter;
            this.actionLogAggregator.ActionUpdated += ActionLogAggregatorOnActionUpdated;
            this.actionLogAggregator.ActionDeleted += ActionLogAggregatorOnActionDeleted;
        }

        public Dictionary<Guid, GoalTypeInfo> GetGoalTypesForAllGoals(string fixtureId)
        {
            return GetOrCreateAggregatedValue(fixtureId).GetGoalTypes();
        }

        /// <summary>
        /// Returns null rather than throwing when the goal has no entry; an unknown fixture gets a
        /// new value created by the base class before the lookup.
        /// </summary>
        public GoalTypeInfo GetGoalTypesForGoal(string fixtureId, Guid goalId)
        {
            var goalTypes = GetGoalTypesForAllGoals(fixtureId);
            if (goalTypes.ContainsKey(goalId))
            {
                return goalTypes[goalId];
            }
            return null;
        }

        protected override GoalTypesValue CreateAggregatedValue(string fixtureId)
        {
            return new GoalTypesValue(fixtureId);
        }

        protected override void AfterRebootstrap(string fixtureId, GoalTypesValue aggregatedValue)
        {
        }
        
        private void HandleEvent(RulesetUpdatedEvent @event)
        {
            GetOrCreateAggregatedValue(@event.FixtureId).UpdateRuleset(@event.Ruleset);
        }
        
        /// <summary>
        /// Callers must capture originalGoalTypes before changing the fixture's value. Except
        /// compares whole key/value pairs, so a goal whose entry compares unequal also counts as
        /// new: for original {A:x} and current {A:y, B:z} with x unequal to y, both A and B are
        /// reported. A goal found only in the original produces nothing. The event fires only when
        /// at least one pair differs.
        /// </summary>
        private void RaiseNotifyChangedGoalTypes(string fixtureId, Dictionary<Guid, GoalTypeInfo> originalGoalTypes)
        {
            var newGoalTypes = GetGoalTypesForAllGoals(fixtureId).Except(originalGoalTypes)
                                  .ToDictionary(x => x.Key, x => x.Value);

            if (newGoalTypes.Any())
            {
                GoalTypesChanged?.Invoke(this, new GoalTypesChangedEventArgs(fixtureId, newGoalTypes));
            }
        }
    }
    
    public class GoalTypesChangedEventArgs
    {
        public string FixtureId { get; set; }
        
        public IReadOnlyDictionary<Guid, GoalTypeInfo> NewGoalTypes { get; set; }
        
        public GoalTypesChangedEventArgs(string fixtureId, IReadOnlyDictionary<Guid, GoalTypeInfo> newGoalTypes)
        {
            FixtureId = fixtureId;
            NewGoalTypes = newGoalTypes;
        }
    }
}
