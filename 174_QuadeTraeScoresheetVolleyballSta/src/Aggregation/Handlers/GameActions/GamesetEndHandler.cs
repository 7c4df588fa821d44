/*
 * Turns an end-of-set game action into live-stream period updates and keeps the set state in the
 * shared context current. An irregular end that is still open only marks the set as Ended. Once
 * its workflow finishes, the match and set scores are rebuilt and a team-loses message is raised
 * for the side opposite the winner. Every other path then fetches or creates a Period live-stream
 * action. The phase handler confirms the set if the workflow is finished and ends it otherwise,
 * and the context state becomes Confirmed or Ended to match.
 */
using System;
using System.Linq;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.Extensions;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameActions.Gameset;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Actions;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Actions.Interfaces;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Models;
using QuadeTra.eScoresheet.Volleyball.StatsEngine.LiveStream.Aggregation.Models;
using QuadeTra.eScoresheet.Volleyball.StatsEngine.LiveStream.DataContracts;

namespace QuadeTra.eScoresheet.Volleyball.StatsEngine.LiveStream.Aggregation.Handlers.GameActions
{
    public class GamesetEndHandler : GameActionHandler
    {
        private readonly GamesetPhaseHandler _gamesetPhaseHandler;

        public GamesetEndHandler(LiveStreamContext context,
            GamesetPhaseHandler gamesetPhaseHandler)
            : base(context)
        {
            _gamesetPhaseHandler = gamesetPhaseHandler;
        }

        public override void Handle(IGameAction gameAction, DateTime timeActual)
        {
            var endGamesetAction = (EndGamesetAction) gameAction;

            if (!endGamesetAction.IsRegularEnd)
            {
                // Returning here means an unfinished irregular end creates no Period live-stream
                // action and sends no message, and only the state changes.
                if (!endGamesetAction.IsWorkflowFinished)
                {
                    Context.CurrentGamesetState = GamesetState.Ended;
                    return;
                }

                // The match score is counted from Context.EndedGamesets by winner: if that list
                // holds sets won by team one, team two and team one, then TeamOneScore is 2 and
                // TeamTwoScore is 1.
                Context.TeamOneScore = Context.EndedGamesets.Count(x => x.WinnerTeamId == TeamId.TeamOne);
                Context.TeamTwoScore = Context.EndedGamesets.Count(x => x.WinnerTeamId == TeamId.TeamTwo);

                // The set score comes straight from the game action's own score snapshot rather
                // than from the context.
                Context.TeamOneSetScore = gameAction.Score.TeamOneScore;
                Context.TeamTwoSetScore = gameAction.Score.TeamTwoScore;

                _gamesetPhaseHandler.AddTeamLoseMessage(endGamesetAction.Reason,
                    endGamesetAction.WinnerTeamId.GetOppositeTeam(), timeActual, endGamesetAction.GamesetClock);
            }

            // Regular ends and finished irregular ends both reach this point and share the same
            // Period action for this game action.
            var action = GetOrAddLiveStreamAction(endGamesetAction, ActionType.Period, timeActual);

            if (endGamesetAction.IsWorkflowFinished)
            {
                _gamesetPhaseHandler.ConfirmGameset(action, timeActual, endGamesetAction.GamesetClock);
                Context.CurrentGamesetState = GamesetState.Confirmed;
            }
            else
            {
                _gamesetPhaseHandler.EndGameset(action, timeActual, endGamesetAction.GamesetClock);
                Context.CurrentGamesetState = GamesetState.Ended;
            }
        }
    }
}
