/*
 * Holds a protest's calling team and outcome as non-nullable values, while ProtestAction keeps
 * both nullable and also stores the protested action's ID.
 */
using System.Runtime.Serialization;
using QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.ActionLogging;

namespace QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.Containers;

[DataContract]
public class ProtestContainer : ActionContainerBase
{
    [DataMember(Name = "protestCallerTeamId")]
    public TeamId ProtestCallerTeamId { get; set; }

    [DataMember(Name = "protestOutcome")]
    public ProtestOutcome ProtestOutcome { get; set; }
}
