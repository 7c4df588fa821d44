/*
 * Serializable command starting a rally with a serve, naming the serving team, the server's player
 * id and the server's position number.
 */
using System.Runtime.Serialization;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Commands.GameActions.Rally;

[DataContract]
public sealed class ServeAndStartRallyCommand : VolleyballCommand
{
    [DataMember(Name = "teamId")]
    public TeamId TeamId { get; set; }

    [DataMember(Name = "serverId")]
    public long ServerId { get; set; }

    [DataMember(Name = "serverPosition")]
    public int ServerPosition { get; set; }
}
