/*
 * Immutable win, loss and draw counts for a team, equal when all three match. There are no range
 * checks, so any integers are accepted.
 */
using QuadeTra.LiveStats.Domain;
using System.Collections.Generic;

namespace QuadeTra.LiveStats.Football.Domain.Setup
{
    internal class TeamStatistics : ValueObjectBase
    {
        public int Wins { get; }
        public int Losses { get; }
        public int Draws { get; }

        public TeamStatistics(int wins, int losses, int draws)
        {
            Wins = wins;
            Losses = losses;
            Draws = draws;
        }

        protected override IEnumerable<object> GetEqualityComponents()
        {
            yield return Wins;
            yield return Losses;
            yield return Draws;
        }
    }
}
