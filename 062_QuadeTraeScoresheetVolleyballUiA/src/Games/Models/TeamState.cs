/*
 * A team's current court lineup; the constructor starts it with an empty array of positions rather
 * than null.
 */
using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models;

[DataContract]
public class TeamState
{
    [DataMember(Name = "teamId")]
    public TeamId TeamId { get; set; }

    [DataMember(Name = "playersOnCourt")]
    public PlayerCourtPosition[] PlayersOnCourt { get; set; }

    public TeamState()
    {
        PlayersOnCourt = [];
    }
}
