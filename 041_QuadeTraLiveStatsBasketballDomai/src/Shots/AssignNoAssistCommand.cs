/*
 * Marks an existing field goal, given by its id, as having no assist. Only that id travels beyond
 * the base command's own ids.
 */
using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Domain.Commands.Shots;

[DataContract]
public sealed class AssignNoAssistCommand : AltavelCommand 
{
    public AssignNoAssistCommand() {}

    public AssignNoAssistCommand(Guid commandId, Guid correlationId, string fixtureId, int fieldGoalId) 
        : base(commandId, correlationId, fixtureId)
    {
        FieldGoalId = fieldGoalId;
    }

    [DataMember(IsRequired = true, Name = "fieldGoalId")]
    public int FieldGoalId { get; set; }
}
