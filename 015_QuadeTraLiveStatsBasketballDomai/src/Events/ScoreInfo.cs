/*
 * Immutable pair of scores, one per team. There is no range check, so any int, including a
 * negative one, is stored as given.
 */
namespace QuadeTra.LiveStats.Basketball.Domain.Events
{
    public class ScoreInfo
    {
        public ScoreInfo(int team1Score, int team2Score)
        {
            Team1Score = team1Score;
            Team2Score = team2Score;
        }

        public int Team1Score { get; }
        public int Team2Score { get; }
    }
}
