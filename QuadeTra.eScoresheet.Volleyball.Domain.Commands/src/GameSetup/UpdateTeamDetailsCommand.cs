/*
 * A data-contract volleyball command that carries the details of both teams, one property each,
 * serialized as teamOne and teamTwo.
 */
using System.Runtime.Serialization;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameSetup;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Commands.GameSetup;

[DataContract]
public sealed class UpdateTeamDetailsCommand : VolleyballCommand
{
    [DataMember(Name = "teamOne")]
    public TeamDetails TeamOne { get; set; }

    [DataMember(Name = "teamTwo")]
    public TeamDetails TeamTwo { get; set; }
}
