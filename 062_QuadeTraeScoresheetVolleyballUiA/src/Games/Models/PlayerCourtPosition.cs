/*
 * One court slot in a team's lineup: which player stands at which numbered position and whether
 * that player is serving.
 */
using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models;

[DataContract]
public class PlayerCourtPosition
{
    [DataMember(Name = "position")]
    public int Position { get; set; }

    [DataMember(Name = "playerId")]
    public long PlayerId { get; set; }

    [DataMember(Name = "isServing")]
    public bool IsServing { get; set; }
}
