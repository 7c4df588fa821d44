/*
 * Serializable command setting the player substituted in for a sanction, as a nullable player id.
 */
using System;
using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Commands.GameActions.Sanction;

[DataContract]
public sealed class SetSanctionSubstitutedInPlayerCommand : VolleyballCommand
{
    [DataMember(Name = "sanctionId")]
    public Guid SanctionId { get; set; }

    [DataMember(Name = "substitutedInPlayerId")]
    public long? SubstitutedInPlayerId { get; set; }
}
