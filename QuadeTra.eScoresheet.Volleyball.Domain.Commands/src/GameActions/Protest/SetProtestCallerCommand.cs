/*
 * Serializable command setting which team called an existing protest; the caller is a team id,
 * unlike the challenge caller type.
 */
using System;
using System.Runtime.Serialization;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Commands.GameActions.Protest;

[DataContract]
public sealed class SetProtestCallerCommand : VolleyballCommand
{
    [DataMember(Name = "protestId")]
    public Guid ProtestId { get; set; }

    [DataMember(Name = "protestCallerId")]
    public TeamId ProtestCallerId { get; set; }
}
