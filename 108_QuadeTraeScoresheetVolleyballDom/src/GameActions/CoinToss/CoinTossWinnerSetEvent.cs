using System.Runtime.Serialization;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Events.GameActions.CoinToss;

/// <summary>
/// Event raised when the coin toss winner is set.
/// </summary>
[DataContract]
public class CoinTossWinnerSetEvent : VolleyballEvent
{
    /// <summary>
    /// The team ID that won the coin toss.
    /// </summary>
    [DataMember(Name = "winnerTeamId")]
    public TeamId WinnerTeamId { get; set; }

    public CoinTossWinnerSetEvent()
    {
    }

    public CoinTossWinnerSetEvent(TeamId winnerTeamId)
    {
        // Non-nullable, so a winner is always stored.
        WinnerTeamId = winnerTeamId;
    }
}
