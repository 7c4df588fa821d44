/*
 * Edits a phase kick-off to name the kick-off team, which is optional and keeps its default when
 * omitted.
 */
using QuadeTra.LiveStats.Football.Domain.Commands.Actions;
using QuadeTra.LiveStats.Football.Domain.Events;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Commands.State
{
    [DataContract]
    public class EditPhaseKickOffCommand : EditGameActionCommandBase
    {
        [DataMember(Name = "kickOffTeam")]
        public TeamId KickOffTeam { get; set; }
    }
}
