/*
 * Immutable tally of wins, losses and draws. Each Increase method returns a new record with one
 * count raised by one, so the original and the shared Zero instance never change.
 */
namespace QuadeTra.LiveStats.Football.Aggregators.GameSetup.Models
{
    public class TeamRecord
    {
        public TeamRecord(int wins, int losses, int draws)
        {
            this.Wins = wins;
            this.Losses = losses;
            this.Draws = draws;
        }

        public static TeamRecord Zero { get; } = new TeamRecord(0, 0, 0);

        public int Wins { get; }

        public int Losses { get; }

        public int Draws { get; }


        public TeamRecord IncreaseWins()
            => new TeamRecord(this.Wins + 1, this.Losses, this.Draws);

        public TeamRecord IncreaseLosses()
            => new TeamRecord(this.Wins, this.Losses + 1, this.Draws);

        /// <summary>
        /// Raises the Draws count; there is no separate field for ties.
        /// </summary>
        public TeamRecord IncreaseTies()
            => new TeamRecord(this.Wins, this.Losses, this.Draws + 1);
    }
}
