using QuadeTra.LiveStats.IceHockey.Domain.Shared.Enums;

namespace QuadeTra.LiveStats.IceHockey.Domain.Shared
{
    /// <summary>
    /// A team's record of wins, losses and draws, as its team details give it.
    /// </summary>
    public class MatchStatistics
    {
        public int Wins { get; }

        public int Losses { get; }

        public int Draws { get; }

        public MatchStatistics(int wins, int losses, int draws)
        {
            Wins = wins;
            Losses = losses;
            Draws = draws;
        }

        /// <summary>
        /// The record with this game counted: its outcome adds one win, loss or draw. A game
        /// without an outcome yet, or an exhibition game, leaves the record as it is.
        /// </summary>
        public MatchStatistics GetMatchStatistics(MatchOutcome? matchOutcome, bool isExhibitionGame = false)
        {
            if (isExhibitionGame || matchOutcome == null)
            {
                return this;
            }

            return new MatchStatistics(
                Wins + (matchOutcome == MatchOutcome.Win ? 1 : 0),
                Losses + (matchOutcome == MatchOutcome.Lose ? 1 : 0),
                Draws + (matchOutcome == MatchOutcome.Draw ? 1 : 0));
        }

        /// <summary>
        /// Wins-losses-draws, for example "10-4-2".
        /// </summary>
        public override string ToString() => $"{Wins}-{Losses}-{Draws}";
    }
}
