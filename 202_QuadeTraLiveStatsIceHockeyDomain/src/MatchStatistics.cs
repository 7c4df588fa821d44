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
    }
}
