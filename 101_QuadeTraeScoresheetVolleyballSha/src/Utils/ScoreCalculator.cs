/*
 * Derives the next score from the previous score and one game action. A finished action that
 * carries a point adds its score delta. A finished set or a decided match can rewrite the score
 * for forfeits and incomplete teams, using the ruleset's points target, with the tiebreak target
 * for the last set. Any other action returns the copied score unchanged.
 */
using QuadeTra.eScoresheet.Volleyball.Domain.Shared;
using static QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameRuleset;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Actions;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Actions.Interfaces;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Models;

namespace QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Utils;

public static class ScoreCalculator
{
    public static Score Recalculate(Score previousScore, IGameAction gameAction)
    {
        var newScore = previousScore.Copy();
        
        // The cases are tested in order, and only the first match applies.
        switch (gameAction)
        {
            case EndGamesetAction action when action.IsWorkflowFinished:
                newScore = UpdateScore(action.GamesetNumber, action.Reason, action.WinnerTeamId, newScore);
                break;
            // A match that ends without a winner leaves the score unchanged.
            case EndMatchAction action when action.Winner.HasValue:
                newScore = UpdateScore(action.GamesetNumber, action.Reason, action.Winner.Value, newScore);
                break;
            case IScoreChangingGameAction rallyAction when rallyAction.IsWorkflowFinished && rallyAction.Point != null:
                var isDisableableAction = rallyAction as IDisableableAction;
                // For actions that cannot be disabled the cast gives null, and null != true, so
                // their points always count.
                if (isDisableableAction?.IsDisabled != true)
                {
                    newScore += rallyAction.Point.ScoreDelta;
                }

                break;
        }

        return newScore;
    }

    private static Score UpdateScore( int gamesetNumber, ReasonOfEnding reason, TeamId winnerTeamId,Score score)
    {
        // The set whose number equals NumberOfSets is the tiebreak and uses its own target.
        var maxPointForTeam = Ruleset.NumberOfSets == gamesetNumber
            ? Ruleset.Point.PointsToWinTiebreak
            : Ruleset.Point.PointsToWinNormalSet;
        // Reasons other than forfeit and incomplete team keep the score as it is.
        return reason switch
        {
            ReasonOfEnding.Forfeit => GetForfeitEndScore(winnerTeamId, maxPointForTeam, score),
            ReasonOfEnding.IncompleteTeam => CalculateIncompleteTeamScore(winnerTeamId, score, maxPointForTeam,
                gamesetNumber),
            _ => score
        };
    }

    private static Score GetForfeitEndScore(TeamId winnerTeamId, int maxTeamScore, Score currentScore)
    {
        var opponentScore = winnerTeamId == TeamId.TeamOne ? currentScore.TeamTwoScore : currentScore.TeamOneScore;
        // The winner gets the target and the loser keeps its points, with a margin of at least
        // two. With a target of 25, an opponent at 24 gives 26:24 and an opponent at 10 gives
        // 25:10. The winner's previous points are not used.
        var delta = maxTeamScore - opponentScore;
        if (delta < 2)
        {
            var newMaxTeamScore = opponentScore + 2;
            maxTeamScore = Math.Max(maxTeamScore, newMaxTeamScore);
        }

        return winnerTeamId == TeamId.TeamOne
            ? new Score(maxTeamScore, opponentScore)
            : new Score(opponentScore, maxTeamScore);
    }

    private static Score CalculateIncompleteTeamScore(TeamId winnerTeamId, Score score, int maxPointForTeam,
        int gamesetNumber)
    {
        var isWinnerTeamOne = winnerTeamId == TeamId.TeamOne;
        // The winner never loses points: it gets the larger of the target and its current score,
        // while the loser's score stays as it is.
        var winnerScore = Math.Max(maxPointForTeam, isWinnerTeamOne ? score.TeamOneScore : score.TeamTwoScore);
        var loserTeamScore = isWinnerTeamOne ? score.TeamTwoScore : score.TeamOneScore;
        var teamOneScore = isWinnerTeamOne ? winnerScore : loserTeamScore;
        var teamTwoScore = isWinnerTeamOne ? loserTeamScore : winnerScore;

        score = new Score(teamOneScore, teamTwoScore);

        // Only the winner's score rises, one point at a time, until IsFinishedByScore reports the
        // set as finished.
        while (!score.IsFinishedByScore(gamesetNumber))
        {
            teamOneScore = isWinnerTeamOne ? teamOneScore + 1 : teamOneScore;
            teamTwoScore = isWinnerTeamOne ? teamTwoScore : teamTwoScore + 1;
            score = new Score(teamOneScore, teamTwoScore);
        }

        return score;
    }
}
