/*
 * Models one lineup position: the player who started there, the ordered substitutes who later took
 * it, and the service rounds served from it. PlayerDetails is the shared pair of id and uniform
 * number, which SubstitutePlayer extends.
 */
namespace QuadeTra.eScoresheet.Volleyball.Reporting.Reports.Scoresheet.Models;

public class PlayerDetails
{
    public long PlayerId { get; set; }
    public int PlayerUniformNumber { get; set; }

    public PlayerDetails(long playerId, int playerUniformNumber)
    {
        PlayerId = playerId;
        PlayerUniformNumber = playerUniformNumber;
    }
}

public class PlayerSpot
{
    public int Position { get; set; }
    public PlayerDetails InitialPlayer { get; set; }
    /// <summary>
    /// The last substitute in the list is the player on court; with no substitutes, or a null list,
    /// the initial player is returned.
    /// </summary>
    public PlayerDetails CurrentPlayer => SubstitutePlayers?.LastOrDefault() ?? InitialPlayer;
    public List<SubstitutePlayer> SubstitutePlayers { get; set; }
    public List<ServiceRound> ServiceRounds { get; set; }

    public PlayerSpot(long playerId, int playerUniformNumber, int startingPosition)
    {
        SubstitutePlayers = new List<SubstitutePlayer>();
        InitialPlayer = new PlayerDetails(playerId, playerUniformNumber);
        ServiceRounds = new List<ServiceRound>();
        Position = startingPosition;
    }
}
