using QuadeTra.eScoresheet.Volleyball.Domain.Shared;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Events.GameActions.CoinToss;

/// <summary>
/// Event raised when a captain is set.
/// No player object included.
/// </summary>
public class CoinTossCaptainSetEvent : VolleyballEvent
{
    /// <summary>
    /// Both members use the full namespace because this file has no using for serialization.
    /// </summary>
    [System.Runtime.Serialization.DataMember(Name = "teamId")]
    public TeamId TeamId { get; set; }

    /// <summary>
    /// A player id only; consumers resolve the player themselves.
    /// </summary>
    [System.Runtime.Serialization.DataMember(Name = "playerId")]
    public long PlayerId { get; set; }

    public CoinTossCaptainSetEvent()
    {
    }

    public CoinTossCaptainSetEvent(TeamId teamId, long playerId)
    {
        TeamId = teamId;
        PlayerId = playerId;
    }
}
