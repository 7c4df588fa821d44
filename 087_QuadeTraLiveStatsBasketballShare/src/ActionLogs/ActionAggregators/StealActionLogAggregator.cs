/*
 * Maintains steals in a fixture's action log as children of turnovers. A registered steal is built
 * from its turnover and a player of the opposing team, inserted right after that turnover, and
 * announced as a turnover update followed by an insertion. Assigning no steal flags the turnover,
 * and editing a steal re-syncs it with its parent turnover and swaps the player. Timestamps come
 * from the event's UtcEventTime, and each notification carries the event's correlation id.
 */
using QuadeTra.LiveStats.Aggregation;
using QuadeTra.LiveStats.Aggregation.Dispatchers;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.Turnovers;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Common;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Common.Team;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Turnover;

namespace QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.ActionAggregators
{
    internal sealed class StealActionLogAggregator
    {
        private readonly ActionLogAggregator _aggregator;

        public StealActionLogAggregator(ActionLogAggregator aggregator)
        {
            _aggregator = aggregator;
        }

        public void RegisterEvents()
        {
            Dispatcher eventDispatcher = _aggregator.EventDispatcher;

            eventDispatcher.Register<StealRegisteredEventDto>(this, HandleEvent);
            eventDispatcher.Register<NoStealAssignedEventDto>(this, HandleEvent);
            eventDispatcher.Register<StealEditedEventDto>(this, HandleEvent);
        }

        private void HandleEvent(StealRegisteredEventDto @event)
        {
            ActionLogValue actionLog = _aggregator.GetOrCreateActionLogValue(@event.FixtureId);
            TurnoverModel turnover = actionLog.GetGameAction<TurnoverModel>(@event.TurnoverId);
            // The stealer is looked up under turnover.TeamId.Opponent(), not under the team that
            // committed the turnover.
            PlayerModel stealingPlayer = actionLog.GetPlayer(turnover.TeamId.Opponent(), @event.PlayerId);

            var steal = new StealModel(@event.GameActionId, turnover, stealingPlayer)
            {
                Metadata = Metadata.FromRegisteredEvent(@event)
            };

            // Linking the steal and clearing NoSteal together keeps the turnover from holding a
            // steal and a no-steal flag at once.
            turnover.Steal = steal;
            turnover.NoSteal = false;
            actionLog.AddAfter(turnover.Id, steal);
            turnover.Metadata.UpdatedUtc = @event.UtcEventTime;

            // The turnover update is raised before the steal's insertion, which is positioned by
            // the turnover's id.
            _aggregator.RaiseActionUpdated(@event.FixtureId, @event.Metadata.CorrelationId, turnover, @event.UtcEventTime);
            _aggregator.RaiseActionAddedAfter(@event.FixtureId, @event.Metadata.CorrelationId, steal, @event.UtcEventTime, turnover.Id, false);
        }

        private void HandleEvent(NoStealAssignedEventDto @event)
        {
            ActionLogValue actionLog = _aggregator.GetOrCreateActionLogValue(@event.FixtureId);
            // Here the event's GameActionId names the turnover itself, whereas a registered steal
            // carries a separate TurnoverId.
            TurnoverModel turnover = actionLog.GetGameAction<TurnoverModel>(@event.GameActionId);

            turnover.NoSteal = true;
            turnover.Metadata.UpdatedUtc = @event.UtcEventTime;
            _aggregator.RaiseActionUpdated(@event.FixtureId, @event.Metadata.CorrelationId, turnover, @event.UtcEventTime);
        }

        private void HandleEvent(StealEditedEventDto @event)
        {
            ActionLogValue actionLog = _aggregator.GetOrCreateActionLogValue(@event.FixtureId);
            StealModel steal = actionLog.GetGameAction<StealModel>(@event.GameActionId);
            TurnoverModel parentGameAction = actionLog.GetGameAction<TurnoverModel>(steal.ParentId);

            // Common attributes are copied from the turnover before the player lookup, so
            // GetPlayer uses the steal's TeamId as it stands after the copy.
            steal.CopyCommonAttributes(parentGameAction, true, false);
            steal.Player = actionLog.GetPlayer(steal.TeamId, @event.PlayerId);

            steal.Metadata.EditedUtc = @event.UtcEventTime;
            steal.Metadata.UpdatedUtc = @event.UtcEventTime;
            // The parent turnover is stamped as edited too, yet only the steal's update is raised
            // below.
            parentGameAction.Metadata.EditedUtc = @event.UtcEventTime;
            parentGameAction.Metadata.UpdatedUtc = @event.UtcEventTime;
            _aggregator.RaiseActionUpdated(@event.FixtureId, @event.Metadata.CorrelationId, steal, @event.UtcEventTime);
        }
    }
}
