/*
 * In-game command that names which team kicks off.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Football.Domain.Events;

namespace QuadeTra.LiveStats.Football.Domain.Commands.Actions.KickOffs;

[DataContract]
public class ChooseTeamForKickOffCommand : InGameCommandBase
{
    /// <summary>
    /// Not marked required, so input without kickOffTeam leaves the TeamId default.
    /// </summary>
    [DataMember(Name = "kickOffTeam")]
    public TeamId KickOffTeam { get; set; }
}
