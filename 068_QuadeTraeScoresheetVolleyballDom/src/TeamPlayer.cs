/*
 * Serializable pair that names a player by id together with the team the player belongs to.
 */
using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Shared;

[DataContract]
public class TeamPlayer
{
    [DataMember(Name = "teamId")]
    public TeamId TeamId { get; set; }

    [DataMember(Name = "playerId")]
    public long PlayerId { get; set; }

    /// <summary>
    /// Leaves TeamId at its default and PlayerId at 0.
    /// </summary>
    public TeamPlayer()
    {
    }

    public TeamPlayer(TeamId teamId, long playerId)
    {
        TeamId = teamId;
        PlayerId = playerId;
    }
}
