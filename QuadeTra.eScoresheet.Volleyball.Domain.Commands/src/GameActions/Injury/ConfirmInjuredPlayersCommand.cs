/*
 * Serializable command confirming the players chosen for an existing injury, addressed by its id.
 */
using System;
using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Commands.GameActions.Injury;

[DataContract]
public sealed class ConfirmInjuredPlayersCommand : VolleyballCommand
{
    [DataMember(Name = "injuryId")]
    public Guid InjuryId { get; set; }
}
