/*
 * In-game command that opens a throw-in for a required team.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Football.Domain.Events;

namespace QuadeTra.LiveStats.Football.Domain.Commands.Actions.ThrowIns;

[DataContract]
public class AddThrowInCommand : InGameCommandBase
{
    [DataMember(Name = "teamId", IsRequired = true)]
    public TeamId TeamId { get; set; }
}
