/*
 * Serializable command opening a protest against the action whose id it carries.
 */
using System;
using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Commands.GameActions.Protest;

[DataContract]
public sealed class AddProtestCommand : VolleyballCommand
{
    [DataMember(Name = "protestedActionId")]
    public Guid ProtestedActionId { get; set; }
}
