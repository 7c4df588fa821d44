/*
 * Holds one team's record for one set: player spots, timeouts, points from sanctions, substitution
 * and improper-request counts, and the serving position, which cycles through the players.
 */
namespace QuadeTra.eScoresheet.Volleyball.Reporting.Reports.Scoresheet.Models;

public class GamesetTeamDetails
{
    public List<PlayerSpot> Players { get; set; }

    public List<Timeout> Timeouts { get; set; }
    public List<int> PointsBySanctions { get; set; }
    public int SubstitutionCount { get; set; }
    public int ServingPosition { get; set; }
    public int ImproperRequestCount { get; set; }

    public GamesetTeamDetails()
    {
        Players = new List<PlayerSpot>();
        Timeouts = new List<Timeout>();
        PointsBySanctions = new List<int>();
    }

    public void IncrementServingPosition()
    {
        // The position cycles through 1..Players.Count: with six players, 6 becomes 1 and 0
        // becomes 1. An empty Players list makes the modulo throw DivideByZeroException.
        ServingPosition = (ServingPosition % Players.Count) + 1;
    }
}
