/*
 * Publishes finished protest game actions as Protest live-stream actions and ignores unfinished
 * ones.
 */
using System;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Actions;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Actions.Interfaces;
using QuadeTra.eScoresheet.Volleyball.StatsEngine.LiveStream.Aggregation.Models;
using QuadeTra.eScoresheet.Volleyball.StatsEngine.LiveStream.DataContracts;

namespace QuadeTra.eScoresheet.Volleyball.StatsEngine.LiveStream.Aggregation.Handlers.GameActions
{
    public class ProtestHandler : GameActionHandler
    {
        public ProtestHandler(LiveStreamContext context) : base(context)
        {
        }

        public override void Handle(IGameAction gameAction, DateTime timeActual)
        {
            if (!gameAction.IsWorkflowFinished)
            {
                return;
            }
            
            var protestAction = (ProtestAction)gameAction;
            
            var liveStreamAction = GetOrAddLiveStreamAction(
                protestAction,
                ActionType.Protest,
                timeActual);
            
            // The message is sent on every handling of a finished protest, whether the action was
            // just created or already existed, since no Update check gates it here.
            AddActionMessage(liveStreamAction);
        }
    }
}
