/*
 * Update command that carries one required ShotOutcome. Because the value is non-nullable, it
 * cannot be cleared through this command.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Football.Domain.Events;
using QuadeTra.LiveStats.Football.Domain.Events.Shots;

namespace QuadeTra.LiveStats.Football.Domain.Commands.Actions.Shots;

[DataContract]
public class AssignShotOutcomeCommand : UpdateGameActionCommandBase
{
    [DataMember(Name = "shotOutcome", IsRequired = true)]
    public ShotOutcome ShotOutcome { get; set; }
}
