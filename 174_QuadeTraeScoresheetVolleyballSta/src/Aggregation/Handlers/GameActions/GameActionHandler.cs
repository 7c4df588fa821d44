/*
 * Base class for game-action handlers. Each subclass turns one kind of game action into
 * live-stream actions through Handle. Delete marks a live-stream action as deleted and cascades
 * the deletion through its child actions and its related team action.
 */
using System;
using System.Linq;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Actions.Interfaces;
using QuadeTra.eScoresheet.Volleyball.StatsEngine.LiveStream.Aggregation.Models;
using QuadeTra.eScoresheet.Volleyball.StatsEngine.LiveStream.DataContracts;

namespace QuadeTra.eScoresheet.Volleyball.StatsEngine.LiveStream.Aggregation.Handlers.GameActions
{
    public abstract class GameActionHandler : BaseMessageHandler
    {
        public abstract void Handle(IGameAction gameAction, DateTime timeActual);

        protected GameActionHandler(LiveStreamContext context)
            : base(context)
        {
        }

        /// <summary>
        /// An id not found in the log is ignored. Recursion ends at actions that have no children
        /// and no related team action.
        /// </summary>
        public virtual void Delete(Guid liveStreamId, DateTime timeActual)
        {
            if (!LiveStreamActionLog.TryGetValue(liveStreamId, out var liveStreamAction))
            {
                return;
            }

            // The action stays in the log with a deletion time rather than being removed. Its
            // message is queued regardless of what Update returns.
            liveStreamAction.TimeDeletedUtc = timeActual;
            LiveStreamActionLog.Update(liveStreamAction);
            AddActionMessage(liveStreamAction);

            if (liveStreamAction.ChildActions.Any())
            {
                // Children are deleted depth-first. The map is then emptied so this action no
                // longer points at deleted children.
                foreach (var child in liveStreamAction.ChildActions.Values)
                {
                    Delete(child, timeActual);
                }

                liveStreamAction.ChildActions = new System.Collections.Generic.Dictionary<ActionType, Guid>();
            }

            if (liveStreamAction.RelatedTeamActionId != null)
            {
                // The link is cleared after the related action is deleted, so a repeated Delete on
                // this action does not revisit it.
                Delete(liveStreamAction.RelatedTeamActionId.Value, timeActual);
                liveStreamAction.RelatedTeamActionId = null;
            }
        }
    }
}
