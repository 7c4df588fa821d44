/*
 * Routes an end-of-match action to the match phase handler: a finished workflow finalizes the
 * game, and an unfinished one finishes the game with the given reason.
 */
using System;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Actions;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Actions.Interfaces;
using QuadeTra.eScoresheet.Volleyball.StatsEngine.LiveStream.Aggregation.Models;

namespace QuadeTra.eScoresheet.Volleyball.StatsEngine.LiveStream.Aggregation.Handlers.GameActions
{
    public class MatchEndHandler : GameActionHandler
    {
        private readonly MatchPhaseHandler _matchPhaseHandler;

        public MatchEndHandler(LiveStreamContext context,
            MatchPhaseHandler matchPhaseHandler)
            : base(context)
        {
            _matchPhaseHandler = matchPhaseHandler;
        }

        public override void Handle(IGameAction gameAction, DateTime timeActual)
        {
            var endMatchAction = (EndMatchAction)gameAction;

            if (endMatchAction.IsWorkflowFinished)
            {
                _matchPhaseHandler.FinalizeGame(timeActual);
            }
            else
            {
                // FinishGame is skipped whenever Context.GameEndTime is already set, so repeated
                // unfinished end actions do not finish the game again after an end time exists.
                if (Context.GameEndTime == null)
                {
                    _matchPhaseHandler.FinishGame(endMatchAction.Reason, timeActual);
                }
            }
        }
    }
}
