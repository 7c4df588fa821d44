/*
 * Keeps a fixture's action log in step with rebound events. A registered rebound is built from its
 * event and linked both ways with the shot it follows. An edited rebound has its time, team,
 * player and dead-ball flag rewritten in place. An automatic free-throw rebound takes its time and
 * team from the free throw. Each private handler is reached only through the registrations in
 * RegisterEvents, and each sets the Rebound of a shot or free throw it looks up, so that action
 * must already be in the log.
 */
using QuadeTra.LiveStats.Basketball.DataContracts.Events.Shots;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Shot;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Utils;
using QuadeTra.LiveStats.DataContracts.Events;

namespace QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Aggregators
{
    internal class ReboundActionLogAggregator
    {
        private readonly ActionLogAggregator aggregator;

        public ReboundActionLogAggregator(ActionLogAggregator aggregator)
        {
            this.aggregator = aggregator;
        }

        /// <summary>
        /// Each Register call picks the matching HandleEvent overload by the event type given as
        /// the generic argument.
        /// </summary>
        public void RegisterEvents()
        {
            var dispatcher = aggregator.EventDispatcher;
            dispatcher.Register<ReboundRegisteredEventDto>(this, HandleEvent);
            dispatcher.Register<ReboundEditedEventDto>(this, HandleEvent);
            dispatcher.Register<FreeThrowAutoReboundRegisteredEventDto>(this, HandleEvent);
        }

        private void HandleEvent(ReboundRegisteredEventDto @event)
        {
            var actionLog = aggregator.GetOrCreateActionLogValue(@event.FixtureId);

            var shot = actionLog.GetGameAction<ScoringActionModel>(@event.ShotId);
            var recoveringPlayer = actionLog.GetPlayer(@event.TeamId, @event.PlayerId);

            var reboundModel = new ReboundModel
            {
                Id = @event.GameActionId,
                Shot = shot,
                InGameTime = @event.GameTime.Translate(),
                TeamId = @event.TeamId,
                Player = recoveringPlayer,
                IsDeadBall = @event.IsDeadBall,
                IsAddedBySystem = @event.IsAddedBySystem,
                ParentId = @event.ShotId
            };

            shot.Rebound = reboundModel;
            // A blocked field goal gets its rebound placed after the block entry, so the log reads
            // shot, block, rebound. Without a block, the rebound goes straight after the shot.
            if (shot is FieldGoalModel fieldGoal && fieldGoal.Block != null)
            {
                actionLog.AddAfter(fieldGoal.Block.Id, reboundModel);
            }
            else
            {
                actionLog.AddAfter(shot.Id, reboundModel);
            }
        }

        private void HandleEvent(ReboundEditedEventDto @event)
        {
            var actionLog = aggregator.GetOrCreateActionLogValue(@event.FixtureId);

            var reboundModel = actionLog.GetGameAction<ReboundModel>(@event.GameActionId);

            // Only these four values change on an edit. Shot, ParentId and IsAddedBySystem stay as
            // they were at registration.
            reboundModel.InGameTime = @event.GameTime.Translate();
            reboundModel.TeamId = @event.TeamId;
            reboundModel.Player = actionLog.GetPlayer(@event.TeamId, @event.PlayerId);
            reboundModel.IsDeadBall = @event.IsDeadBall;
        }

        private void HandleEvent(FreeThrowAutoReboundRegisteredEventDto @event)
        {
            var actionLog = aggregator.GetOrCreateActionLogValue(@event.FixtureId);

            var freeThrow = actionLog.GetGameAction<FreeThrowModel>(@event.FreeThrowId);

            // The automatic rebound has no player and is never a dead ball. ParentId and
            // IsAddedBySystem are not set here, unlike a registered rebound.
            var reboundModel = new ReboundModel
            {
                Id = @event.GameActionId,
                Shot = freeThrow,
                InGameTime = freeThrow.InGameTime,
                TeamId = freeThrow.TeamId,
                Player = null,
                IsDeadBall = false
            };

            // Unlike a registered rebound, this is appended rather than placed after the free
            // throw; as with a registered rebound, the free throw's Rebound is set.
            freeThrow.Rebound = reboundModel;
            actionLog.AddGameAction(reboundModel);
        }
    }
}
