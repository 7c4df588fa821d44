/*
 * Update command that assigns a VAR review to a required team, on top of the fields of
 * UpdateGameActionCommandBase.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Football.Domain.Events;

namespace QuadeTra.LiveStats.Football.Domain.Commands.Actions.VideoAssistantReferee;

[DataContract]
public class AssignVarTeamCommand : UpdateGameActionCommandBase
{
    [DataMember(Name = "teamId", IsRequired = true)]
    public TeamId TeamId { get; set; }
}
