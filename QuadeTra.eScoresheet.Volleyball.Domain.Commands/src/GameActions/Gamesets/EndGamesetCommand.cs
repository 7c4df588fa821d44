/*
 * Serializable command ending a game set with a reason; the winner is nullable, so an ending may
 * name none.
 */
using System.Runtime.Serialization;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Commands.GameActions.Gamesets;

[DataContract]
public sealed class EndGamesetCommand : VolleyballCommand
{
    [DataMember(Name = "winner")]
    public TeamId? Winner { get; set; }

    [DataMember(Name = "reason")]
    public ReasonOfEnding Reason { get; set; }
}
