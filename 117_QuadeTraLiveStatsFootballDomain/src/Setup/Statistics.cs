/*
 * Immutable record of seven counts, a goal total plus wins, losses and draws overall and as
 * goalkeeper, compared by value over all seven. No range checks are made.
 */
using QuadeTra.LiveStats.Domain;
using System.Collections.Generic;

namespace QuadeTra.LiveStats.Football.Domain.Setup
{
    internal class Statistics : ValueObjectBase
    {
        public int Goals { get; }
        public int Wins { get; }
        public int Losses { get; }
        public int Draws { get; }
        public int DrawsAsGk { get; }
        public int WinsAsGk { get; }
        public int LossesAsGk { get; }

        public Statistics(int goals, int wins, int losses, int draws, int winsAsGk, int drawsAsGk, int lossesAsGk)
        {
            Goals = goals;
            Wins = wins;
            Losses = losses;
            Draws = draws;
            // The constructor takes the goalkeeper counts in wins, draws, losses order, which
            // differs from the property order. Callers must pass them positionally in that order.
            WinsAsGk = winsAsGk;
            DrawsAsGk = drawsAsGk;
            LossesAsGk = lossesAsGk;
        }

        protected override IEnumerable<object> GetEqualityComponents()
        {
            yield return Goals;
            yield return Wins;
            yield return Losses;
            yield return Draws;
            yield return DrawsAsGk;
            yield return WinsAsGk;
            yield return LossesAsGk;
        }
    }
}
