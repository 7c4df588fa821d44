/*
 * Serializable command setting the outcome of an existing protest, addressed by its id, with the
 * outcome as a non-nullable value.
 */
using System;
using System.Runtime.Serialization;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameActions.Protest;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Commands.GameActions.Protest;

[DataContract]
public sealed class SetProtestOutcomeCommand : VolleyballCommand
{
    [DataMember(Name = "protestId")]
    public Guid ProtestId { get; set; }

    [DataMember(Name = "protestOutcome")]
    public ProtestOutcome ProtestOutcome { get; set; }
}
