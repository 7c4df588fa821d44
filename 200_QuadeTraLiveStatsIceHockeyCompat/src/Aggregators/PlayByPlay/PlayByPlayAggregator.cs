/*
 * Builds a per-fixture play-by-play read model from the event stream and from other shared
 * aggregators. A `PlayByPlayValue` holds each fixture's state and is created on first access.
 * Ruleset events from the dispatcher, and action-log and power-play change notifications, push
 * updates into that value as they occur. When plays are requested, the box score, goalies on ice,
 * goal types and action scores are read fresh from their aggregators and passed to the value to
 * produce the result.
 */
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Aggregation.V2;
using QuadeTra.LiveStats.IceHockey.Compatibility.Aggregators.PlayByPlay.Models;
using QuadeTra.LiveStats.IceHockey.Domain.Events.GameSetups;
using QuadeTra.LiveStats.IceHockey.SharedAggregators.ActionLogs;
using QuadeTra.LiveStats.IceHockey.SharedAggregators.BoxScore;
using QuadeTra.LiveStats.IceHockey.SharedAggregators.GoaliesOnIce;
using QuadeTra.LiveStats.IceHockey.SharedAggregators.GoalTypes;
using QuadeTra.LiveStats.IceHockey.SharedAggregators.PowerPlay;
using QuadeTra.LiveStats.IceHockey.SharedAggregators.Scoreboards;

namespace QuadeTra.LiveStats.IceHockey.Compatibility.Aggregators.PlayByPlay
{
    public partial class PlayByPlayAggregator : ReadModelAggregatorBase<PlayByPlayValue>
    {
        /// <summary>
        /// The action log and power play aggregators push changes through events; the remaining
        /// four are read only when plays are requested.
        /// </summary>
        private readonly ActionLogAggregator actionLogAggregator;
        private readonly PowerPlayAggregator powerPlayAggregator;
        private readonly BoxScoreAggregator boxScoreAggregator;
        private readonly GoaliesOnIceAggregator goaliesOnIceAggregator;
        private readonly GoalTypesAggregator goalTypesAggregator;
        private readonly ScoreboardAggregator scoreboardAggregator;

        public PlayByPlayAggregator(
            IEventStreamSubscriber eventStreamSubscriber,
            ActionLogAggregator actionLogAggregator,
            PowerPlayAggregator powerPlayAggregator,
            BoxScoreAggregator boxScoreAggregator,
            GoaliesOnIceAggregator goaliesOnIceAggregator,
            GoalTypesAggregator goalTypesAggregator,
            ScoreboardAggregator scoreboardAggregator)
            : base(eventStreamSubscriber)
        {
            this.actionLogAggregator = actionLogAggregator;
            this.powerPlayAggregator = powerPlayAggregator;
            this.boxScoreAggregator = boxScoreAggregator;
            this.goaliesOnIceAggregator = goaliesOnIceAggregator;
            this.goalTypesAggregator = goalTypesAggregator;
            this.scoreboardAggregator = scoreboardAggregator;

            // Ruleset changes reach the stored value only through this registration.
            Dispatcher.Register<RulesetUpdatedEvent>(this, HandleEvent);

            // Subscribing here keeps the value in step with every added, updated or deleted action
            // without polling the action log.
            this.actionLogAggregator.ActionAddedAfter += ActionLogAggregatorOnActionAddedAfter;
            this.actionLogAggregator.ActionUpdated += ActionLogAggregatorOnActionUpdated;
            this.actionLogAggregator.ActionDeleted += ActionLogAggregatorOnActionDeleted;

            this.powerPlayAggregator.PowerPlayUpdated += PowerPlayAggregatorOnPowerPlayUpdated;
        }

        public IReadOnlyList<AggregatedPlayBase> GetPlays(string fixtureId)
        {
            // An unknown fixture gets a new empty value instead of failing, and the other
            // aggregators' data is fetched anew on each call.
            var plays = GetOrCreateAggregatedValue(fixtureId)
                .GetPlays(
                    boxScoreAggregator.GetBoxScore(fixtureId),
                    goaliesOnIceAggregator.GetGoaliesOnIceForNonSubstitutionActions(fixtureId),
                    goalTypesAggregator.GetGoalTypesForAllGoals(fixtureId),
                    scoreboardAggregator.GetActionScores(fixtureId));

            return plays;
        }

        /// <summary>
        /// Rebootstrapping needs no extra follow-up for this model.
        /// </summary>
        protected override void AfterRebootstrap(string fixtureId, PlayByPlayValue aggregatedValue)
        {
        }

        protected override PlayByPlayValue CreateAggregatedValue(string fixtureId)
            => new PlayByPlayValue(fixtureId);

        /// <summary>
        /// Each power-play change resends every duration of every opportunity, not just the changed
        /// one; for example, opportunities with 1 and 2 durations yield a 3-element array.
        /// </summary>
        private void PowerPlayAggregatorOnPowerPlayUpdated(object sender, PowerPlayUpdatedEventArgs e)
            => GetOrCreateAggregatedValue(e.FixtureId).UpdatePowerPlayDurations(
                powerPlayAggregator
                    .GetPowerPlayOpportunities(e.FixtureId)
                    .SelectMany(x => x.Durations)
                    .ToArray());

        /// <summary>
        /// The event's ruleset is stored on the fixture's value.
        /// </summary>
        private void HandleEvent(RulesetUpdatedEvent @event)
            => GetOrCreateAggregatedValue(@event.FixtureId).UpdateRuleset(@event.Ruleset);
    }
}
