/*
 * Inserts a timeout among existing game actions. The position and insert time go to the
 * insert-command base, and the team, subtype and two flags are kept here.
 */
using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Domain.Commands.Timeouts;

[DataContract]
public sealed class InsertTimeOutCommand : InsertGameActionCommand {
    public InsertTimeOutCommand() { }
        
    public InsertTimeOutCommand(
        Guid commandId,
        Guid correlationId,
        string fixtureId,
        GameActionRelativePosition position,
        InsertTime insertTime,
        TeamId team,
        ActionSubtype subtype,
        bool isBloodRule = false,
        bool isCallReview = false)
        : base(commandId, correlationId, fixtureId, position, insertTime) 
    {
        Team = team;
        Subtype = subtype;
        IsBloodRule = isBloodRule;
        IsCallReview = isCallReview;
    }

    [DataMember(IsRequired = true, Name = "team")]
    public TeamId Team { get; set; }

    [DataMember(IsRequired = true, Name = "subtype")]
    public ActionSubtype Subtype { get; set; }

    [DataMember(IsRequired = true, Name = "isBloodRule")]
    public bool IsBloodRule { get; set; }

    [DataMember(IsRequired = true, Name = "isCallReview")]
    public bool IsCallReview { get; set; }
}
