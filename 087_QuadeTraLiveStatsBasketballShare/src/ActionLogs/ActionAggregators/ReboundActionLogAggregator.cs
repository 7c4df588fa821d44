/*
 * Links rebounds to the scoring actions they follow in a fixture's action log, and records when a
 * shot is marked as having no rebound. Registered and free-throw auto rebounds become new actions
 * placed right after their shot or its block, and the parent shot is updated too. Listeners hear
 * about the shot change before the added rebound. Edits change the rebound in place and only touch
 * the shot's timestamps.
 */
using QuadeTra.LiveStats.Aggregation.Dispatchers;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.Shots;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Extensions;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Common;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Common.Team;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Shot;
namespace QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.ActionAggregators
{
    internal sealed class ReboundActionLogAggregator
    {
        /// <summary>
        /// Shared owner that supplies the event dispatcher, the per-fixture action logs and the
        /// Raise methods.
        /// </summary>
        private readonly ActionLogAggregator _aggregator;

        public ReboundActionLogAggregator(ActionLogAggregator aggregator)
            => _aggregator = aggregator;

        public void RegisterEvents()
        {
            var dispatcher = _aggregator.EventDispatcher;

            dispatcher.Register<ReboundRegisteredEventDto>(this, HandleEvent);
            dispatcher.Register<ReboundEditedEventDto>(this, HandleEvent);
            dispatcher.Register<FreeThrowAutoReboundRegisteredEventDto>(this, HandleEvent);
            dispatcher.Register<NoReboundAssignedEventDto>(this, HandleEvent);
        }

        private void HandleEvent(ReboundRegisteredEventDto @event)
        {
            var actionLog = _aggregator.GetOrCreateActionLogValue(@event.FixtureId);
            var shot = actionLog.GetGameAction<ScoringActionModel>(@event.ShotId);
            var playerId = actionLog.GetPlayer(@event.TeamId, @event.PlayerId);
            // With no matching shot the rebound has nothing to attach to, so the event is dropped
            // and no action is added.
            if (shot is null) return;

            var rebound = new ReboundModel
            {
                Id = @event.GameActionId,
                Shot = shot,
                InGameTime = @event.GameTime.ToAggregatorInGameTime(),
                TeamId = @event.TeamId,
                Player = playerId,
                IsDeadBall = @event.IsDeadBall,
                IsAddedBySystem = @event.IsAddedBySystem,
                ParentId = @event.ShotId,
                Metadata = Metadata.FromRegisteredEvent(@event)
            };

            shot.Rebound = rebound;
            // A rebound registered after a no-rebound mark clears that mark on the shot.
            shot.NoRebound = false;
            shot.Metadata.UpdatedUtc = @event.UtcEventTime;

            int insertPosition = shot.Id;

            // A field goal with a block gets its rebound after the block: shot 40 blocked as
            // action 41 puts the rebound after 41, while an unblocked shot puts it after 40.
            if (shot is FieldGoalModel fieldGoal)
            {
                insertPosition = fieldGoal.Block?.Id ?? shot.Id;
                // Also records the absence of a block on the field goal, since the rebound now
                // follows it directly.
                fieldGoal.NoBlock = fieldGoal.Block is null;
            }

            actionLog.AddAfter(insertPosition, rebound);

            _aggregator.RaiseActionUpdated(@event.FixtureId, @event.GetCorrelationId(), shot, @event.UtcEventTime);
            // The anchor id used for placement is passed to listeners so they insert at the same
            // spot.
            _aggregator.RaiseActionAddedAfter(@event.FixtureId, @event.GetCorrelationId(), rebound, @event.UtcEventTime, insertPosition, false);
        }

        private void HandleEvent(ReboundEditedEventDto @event)
        {
            var actionLog = _aggregator.GetOrCreateActionLogValue(@event.FixtureId);
            var rebound = actionLog.GetGameAction<ReboundModel>(@event.GameActionId);
            if (rebound is null) return;

            rebound.InGameTime = @event.GameTime.ToAggregatorInGameTime();
            rebound.TeamId = @event.TeamId;
            rebound.Player = actionLog.GetPlayer(@event.TeamId, @event.PlayerId);
            rebound.IsDeadBall = @event.IsDeadBall;
            rebound.Metadata.EditedUtc = @event.UtcEventTime;
            rebound.Metadata.UpdatedUtc = @event.UtcEventTime;

            var shot = actionLog.GetGameAction<ScoringActionModel>(@event.ShotId);
            // The shot is looked up by the id in the edit event, and only its timestamps change;
            // listeners receive an update for the rebound alone.
            if (shot is not null)
            {
                shot.Metadata.EditedUtc = @event.UtcEventTime;
                shot.Metadata.UpdatedUtc = @event.UtcEventTime;
            }

            _aggregator.RaiseActionUpdated(@event.FixtureId, @event.GetCorrelationId(), rebound, @event.UtcEventTime);
        }

        private void HandleEvent(FreeThrowAutoReboundRegisteredEventDto @event)
        {
            var actionLog = _aggregator.GetOrCreateActionLogValue(@event.FixtureId);
            var freeThrow = actionLog.GetGameAction<FreeThrowModel>(@event.FreeThrowId);

            if (freeThrow is null) return;

            // An automatic free-throw rebound has no player, is never a dead ball, and takes its
            // time and team from the free throw.
            var rebound = new ReboundModel
            {
                Id = @event.GameActionId,
                Shot = freeThrow,
                InGameTime = freeThrow.InGameTime,
                TeamId = freeThrow.TeamId,
                Player = null,
                IsDeadBall = false,
                Metadata = Metadata.FromRegisteredEvent(@event)
            };

            freeThrow.Rebound = rebound;
            freeThrow.Metadata.UpdatedUtc = @event.UtcEventTime;

            // Always placed directly after the free throw, with no block check as for field goals.
            actionLog.AddAfter(freeThrow.Id, rebound);

            _aggregator.RaiseActionUpdated(@event.FixtureId, @event.GetCorrelationId(), freeThrow, @event.UtcEventTime);
            _aggregator.RaiseActionAddedAfter(@event.FixtureId, @event.GetCorrelationId(), rebound, @event.UtcEventTime, freeThrow.Id, false);
        }

        private void HandleEvent(NoReboundAssignedEventDto @event)
        {
            var actionLog = _aggregator.GetOrCreateActionLogValue(@event.FixtureId);
            var shot = actionLog.GetGameAction<ScoringActionModel>(@event.GameActionId);
            if (shot is null) return;

            // Only the flag is set; a rebound already linked to the shot is left in place.
            shot.NoRebound = true;
            shot.Metadata.UpdatedUtc = @event.UtcEventTime;

            _aggregator.RaiseActionUpdated(@event.FixtureId, @event.Metadata.CorrelationId, shot, @event.UtcEventTime);
        }
    }
}
