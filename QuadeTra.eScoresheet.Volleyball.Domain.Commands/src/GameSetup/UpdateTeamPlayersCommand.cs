/*
 * A data-contract volleyball command that carries the player arrays of both teams, serialized as
 * teamOnePlayers and teamTwoPlayers.
 */
using System.Runtime.Serialization;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameSetup;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Commands.GameSetup;

[DataContract]
public sealed class UpdateTeamPlayersCommand : VolleyballCommand
{
    [DataMember(Name = "teamOnePlayers")]
    public Player[] TeamOnePlayers { get; set; }

    [DataMember(Name = "teamTwoPlayers")]
    public Player[] TeamTwoPlayers { get; set; }
}
