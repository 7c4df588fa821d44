/*
 * Attaches steals to turnovers in a fixture's action log. A registered steal is credited to a
 * player, stored on its turnover and placed right after it in the log. An edit finds the parent
 * turnover again, copies attributes from it and swaps the player. The turnover must be logged
 * before its steal arrives.
 */
using QuadeTra.LiveStats.Basketball.DataContracts.Events.Turnovers;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Turnover;
using QuadeTra.LiveStats.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.DataContracts;

namespace QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Aggregators
{
    internal class StealActionLogAggregator
    {
        private readonly ActionLogAggregator aggregator;

        public StealActionLogAggregator(ActionLogAggregator aggregator)
        {
            this.aggregator = aggregator;
        }

        public void RegisterEvents()
        {
            var dispatcher = aggregator.EventDispatcher;
            dispatcher.Register<StealRegisteredEventDto>(this, HandleEvent);
            dispatcher.Register<StealEditedEventDto>(this, HandleEvent);
        }

        private void HandleEvent(StealRegisteredEventDto @event)
        {
            var actionLog = aggregator.GetOrCreateActionLogValue(@event.FixtureId);

            var turnover = actionLog.GetGameAction<TurnoverModel>(@event.TurnoverId);

            // The stealing player is looked up in the team opposing the turnover's team.
            var player = actionLog.GetPlayer(turnover.TeamId.Opponent(), @event.PlayerId);

            var steal = new StealModel(@event.GameActionId, turnover, player);
            turnover.Steal = steal;
            actionLog.AddAfter(turnover.Id, steal);
        }

        private void HandleEvent(StealEditedEventDto @event)
        {
            var actionLog = aggregator.GetOrCreateActionLogValue(@event.FixtureId);
            var steal = actionLog.GetGameAction<StealModel>(@event.GameActionId);
            // The parent is found through the steal's ParentId, so an edit always follows the
            // turnover the steal was first attached to.
            var turnover = actionLog.GetGameAction<TurnoverModel>(steal.ParentId);

            steal.CopyCommonAttributes(turnover, true, false);
            // The player lookup reads steal.TeamId after CopyCommonAttributes has run.
            steal.Player = actionLog.GetPlayer(steal.TeamId, @event.PlayerId);
        }
    }
}
