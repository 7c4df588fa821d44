/*
 * Serializable command adding a sanction against a team.
 */
using System;
using System.Runtime.Serialization;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameActions.Sanction;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Commands.GameActions.Sanction;

[DataContract]
public sealed class AddSanctionCommand : VolleyballCommand
{
    [DataMember(Name = "sanctionedTeamId")]
    public TeamId SanctionedTeamId { get; set; }

    /// <summary>
    /// Outcome and linked sanction id are nullable, so either may be left out when adding.
    /// </summary>
    [DataMember(Name = "sanctionOutcome")]
    public SanctionOutcome? SanctionOutcome { get; set; }

    [DataMember(Name = "linkedSanctionId")]
    public Guid? LinkedSanctionId { get; set; }
}
