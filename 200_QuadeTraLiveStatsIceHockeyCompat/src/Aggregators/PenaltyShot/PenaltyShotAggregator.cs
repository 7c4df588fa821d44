/*
 * Keeps a per-fixture list of penalty shots by feeding a PenaltyShotValue from two sources:
 * action-log events for penalty shot actions, and team detail and roster events from the event
 * stream. When a shot is added or updated, the goalies on ice and goal types for that action are
 * read from other aggregators at that moment and stored with it. Rosters are merged with game goal
 * counts from the box score aggregator. Callers read the finished list through GetPenaltyShots,
 * which resolves names against the latest team and roster data.
 */
using System.Collections.Generic;
using QuadeTra.LiveStats.Aggregation.V2;
using QuadeTra.LiveStats.IceHockey.Domain.Events.GameSetups;
using QuadeTra.LiveStats.IceHockey.Domain.Shared;
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Enums;
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Extensions;
using QuadeTra.LiveStats.IceHockey.SharedAggregators.ActionLogs;
using QuadeTra.LiveStats.IceHockey.SharedAggregators.ActionLogs.Actions;
using QuadeTra.LiveStats.IceHockey.SharedAggregators.BoxScore;
using QuadeTra.LiveStats.IceHockey.SharedAggregators.GoaliesOnIce;
using QuadeTra.LiveStats.IceHockey.SharedAggregators.GoalTypes;
using QuadeTra.LiveStats.IceHockey.SharedAggregators.GoalTypes.Models;

namespace QuadeTra.LiveStats.IceHockey.Compatibility.Aggregators.PenaltyShot
{
    public class PenaltyShotAggregator : ReadModelAggregatorBase<PenaltyShotValue>
    {
        private readonly GoaliesOnIceAggregator goaliesOnIceAggregator;

        private readonly GoalTypesAggregator goalTypesAggregator;

        private readonly BoxScoreAggregator boxScoreAggregator;

        /// <summary>
        /// Registers the two team events with the dispatcher and subscribes to the action log;
        /// added-after and updated share one handler because both simply overwrite the stored shot.
        /// </summary>
        public PenaltyShotAggregator(IEventStreamSubscriber eventStreamSubscriber, ActionLogAggregator actionLogAggregator, GoaliesOnIceAggregator goaliesOnIceAggregator, GoalTypesAggregator goalTypesAggregator, BoxScoreAggregator boxScoreAggregator) : base(eventStreamSubscriber)
        {
            this.goaliesOnIceAggregator = goaliesOnIceAggregator;
            this.goalTypesAggregator = goalTypesAggregator;
            this.boxScoreAggregator = boxScoreAggregator;
            Dispatcher.Register<TeamDetailsUpdatedEvent>(this, HandleEvent);
            Dispatcher.Register<TeamPlayersUpdatedEvent>(this, HandleEvent);
            actionLogAggregator.ActionAddedAfter += ActionLogAggregatorOnActionAddedOrUpdated;
            actionLogAggregator.ActionUpdated += ActionLogAggregatorOnActionAddedOrUpdated;
            actionLogAggregator.ActionDeleted += ActionLogAggregatorOnActionDeleted;
        }
        
        private void ActionLogAggregatorOnActionAddedOrUpdated(object sender, ActionLogChangedEventArgs e)
        {
            // Other action types are ignored, and the cast to PenaltyShotAction below relies on
            // this type check.
            if (e.GameAction.Type == ActionType.PenaltyShot)
            {
                var penaltyShotValue = GetOrCreateAggregatedValue(e.FixtureId);
                // Goalies and goal types are read now and stored with the shot, so later changes
                // in those aggregators show only once this action is added or updated again.
                var goaliesOnIce = goaliesOnIceAggregator.GetGoaliesOnIceForAction(e.FixtureId, e.GameAction.Id);
                
                var goalTypeInfo = goalTypesAggregator.GetGoalTypesForGoal(e.FixtureId, e.GameAction.Id);

                penaltyShotValue.AddOrUpdatePenaltyShot((PenaltyShotAction)e.GameAction, goaliesOnIce, goalTypeInfo);
            }
        }

        private void ActionLogAggregatorOnActionDeleted(object sender, ActionLogChangedEventArgs e)
        {
            if (e.GameAction.Type == ActionType.PenaltyShot)
            {
                // Removing an id that was never stored has no effect.
                GetOrCreateAggregatedValue(e.FixtureId).DeleteAction(e.GameAction.Id);    
            }            
        }

        private void HandleEvent(TeamDetailsUpdatedEvent @event)
        {
            var penaltyShotValue = GetOrCreateAggregatedValue(@event.FixtureId);
            penaltyShotValue.UpdateTeamDetails(@event.TeamOneDetails);
            penaltyShotValue.UpdateTeamDetails(@event.TeamTwoDetails);
        }
        
        private void HandleEvent(TeamPlayersUpdatedEvent @event)
        {
            var penaltyShotValue = GetOrCreateAggregatedValue(@event.FixtureId);
            // The box score is passed in so rosters can carry game goal counts; a team missing
            // from it gets no roster update.
            var boxScore = boxScoreAggregator.GetBoxScore(@event.FixtureId);

            penaltyShotValue.UpdateTeamPlayers(TeamId.TeamOne, @event.TeamOnePlayers, boxScore);
            penaltyShotValue.UpdateTeamPlayers(TeamId.TeamTwo, @event.TeamTwoPlayers, boxScore);
        }
        
        public IReadOnlyList<AggregatedPenaltyShot> GetPenaltyShots(string fixtureId)
        {
            return GetOrCreateAggregatedValue(fixtureId).GetPenaltyShots();
        }
        
        /// <summary>
        /// Nothing to do here, since the value clears its own dictionaries in StartRebootstrapping.
        /// </summary>
        protected override void AfterRebootstrap(string fixtureId, PenaltyShotValue aggregatedValue)
        {            
        }

        protected override PenaltyShotValue CreateAggregatedValue(string fixtureId)
        {
            return new PenaltyShotValue(fixtureId);
        }
    }
}
