/*
 * Groups the two teams' shot sequences and stores them as given, so a lazy sequence runs again on
 * each enumeration.
 */
namespace QuadeTra.LiveStats.Basketball.ScoreCalculation.Models
{
    public class Shots
    {
        public IEnumerable<ShotInfo> Team1Shots { get; set; }
        public IEnumerable<ShotInfo> Team2Shots { get; set; }
        public Shots(IEnumerable<ShotInfo> team1Shots, IEnumerable<ShotInfo> team2Shots)
        {
            Team1Shots = team1Shots;
            Team2Shots = team2Shots;
        }
    }
}
