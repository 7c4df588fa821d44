using QuadeTra.eScoresheet.Volleyball.Domain.Shared;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Events.GameActions.CoinToss;

/// <summary>
/// Event raised when a team's captain is removed.
/// </summary>
public class CoinTossCaptainUnsetEvent : VolleyballEvent
{
    /// <summary>
    /// Removes the captain of this team only; the other team is unchanged.
    /// </summary>
    [System.Runtime.Serialization.DataMember(Name = "teamId")]
    public TeamId TeamId { get; set; }

    public CoinTossCaptainUnsetEvent()
    {
    }

    public CoinTossCaptainUnsetEvent(TeamId teamId)
    {
        TeamId = teamId;
    }
}
