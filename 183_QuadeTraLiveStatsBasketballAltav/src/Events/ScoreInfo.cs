/*
 * Holds two team scores fixed by the constructor; the values are stored as given.
 */
namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.Events
{
    public class ScoreInfo
    {
        public int Team1Score { get; }
        public int Team2Score { get; }

        public ScoreInfo(int team1Score, int team2Score)
        {
            Team1Score = team1Score;
            Team2Score = team2Score;
        }
    }
}
