/*
 * Sets the shot type of an existing field goal, given by its id, and records whether the shot was
 * a fast break. All three values are required members of the contract.
 */
using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Domain.Commands.Shots;

[DataContract]
public sealed class AssignFieldGoalShotTypeCommand : AltavelCommand 
{
    public AssignFieldGoalShotTypeCommand() {}

    public AssignFieldGoalShotTypeCommand(
        Guid commandId, 
        Guid correlationId,
        string fixtureId,
        int fieldGoalId,
        ShotType shotType,
        bool isFastBreak) 
        : base(commandId, correlationId, fixtureId)
    {
        FieldGoalId = fieldGoalId;
        ShotType = shotType;
        IsFastBreak = isFastBreak;
    }

    [DataMember(IsRequired = true, Name = "fieldGoalId")]
    public int FieldGoalId { get; set; }
    
    [DataMember(IsRequired = true, Name = "shotType")]
    public ShotType ShotType { get; set; }
        
    /// <summary>
    /// On the wire this is fastBreak, while EditFieldGoalCommand uses isFastBreak, so payloads for
    /// the two commands name the flag differently.
    /// </summary>
    [DataMember(IsRequired = true, Name = "fastBreak")]
    public bool IsFastBreak { get; set; }
}
