/*
 * Serializable command setting who receives an existing sanction.
 */
using System;
using System.Runtime.Serialization;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameActions.Sanction;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Commands.GameActions.Sanction;

[DataContract]
public sealed class SetSanctionReceiverCommand : VolleyballCommand
{
    [DataMember(Name = "sanctionId")]
    public Guid SanctionId { get; set; }

    [DataMember(Name = "sanctionFor")]
    public SanctionFor SanctionFor { get; set; }

    /// <summary>
    /// Nullable, so a receiver kind can be sent without naming a player.
    /// </summary>
    [DataMember(Name = "sanctionedPlayerId")]
    public long? SanctionedPlayerId { get; set; }
}
