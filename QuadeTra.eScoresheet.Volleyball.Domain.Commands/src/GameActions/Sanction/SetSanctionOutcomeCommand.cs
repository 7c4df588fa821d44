/*
 * Serializable command setting the outcome of an existing sanction; the outcome is nullable, so a
 * command can carry null for it.
 */
using System;
using System.Runtime.Serialization;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameActions.Sanction;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Commands.GameActions.Sanction;

[DataContract]
public sealed class SetSanctionOutcomeCommand : VolleyballCommand
{
    [DataMember(Name = "sanctionId")]
    public Guid SanctionId { get; set; }

    [DataMember(Name = "sanctionOutcome")]
    public SanctionOutcome? SanctionOutcome { get; set; }
}
