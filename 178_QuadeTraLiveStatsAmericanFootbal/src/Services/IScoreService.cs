/*
 * Gives a team's total score in a fixture and the score of a single play, and raises an event when
 * a score changes.
 */
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Scores;
using System;
namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Services
{
    public interface IScoreService
    {
        int GetTotalScore(string fixtureId, TeamId scoreOfTeamId);
        Score GetPlayScore(string fixtureId, Guid playId);
		event EventHandler<ScoreChangedEventArgs> ScoreChanged;
    }
}
