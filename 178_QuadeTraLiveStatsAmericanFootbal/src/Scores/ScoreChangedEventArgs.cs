/*
 * Immutable carrier of both teams' totals after a score change, plus the fixture and correlation
 * id of the change that caused it; every value is set once in the constructor.
 */
using System;

namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Scores
{
    public class ScoreChangedEventArgs : EventArgs
    {
        public int TeamOneScore { get; }
        public int TeamTwoScore { get; }
        public string FixtureId { get; }

        public Guid CorrelationId { get; }

        public ScoreChangedEventArgs(string fixtureId, Guid correlationId, int teamOneScore, int teamTwoScore)
        {
            TeamOneScore = teamOneScore;
            TeamTwoScore = teamTwoScore;
            FixtureId = fixtureId;
            CorrelationId = correlationId;
        }
    }
}
