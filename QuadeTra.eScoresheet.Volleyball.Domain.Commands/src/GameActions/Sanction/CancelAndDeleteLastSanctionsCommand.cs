/*
 * Serializable command cancelling and deleting the last sanctions, given the id of the last.
 */
using System;
using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Commands.GameActions.Sanction;

[DataContract]
public sealed class CancelAndDeleteLastSanctionsCommand : VolleyballCommand
{
    [DataMember(Name = "lastSanctionId")]
    public Guid LastSanctionId { get; set; }
}
