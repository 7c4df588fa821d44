/*
 * Carries a request to set the court location of one recorded game action, picked by its action
 * number. The command, correlation and fixture ids go to the base command, and both fields are
 * required members.
 */
using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Domain.Commands;

[DataContract]
public class SetGameActionPositionCommand :  AltavelCommand 
{
    public SetGameActionPositionCommand() { }
    public SetGameActionPositionCommand(Guid commandId, Guid correlationId, string fixtureId, int actionNo, CourtLocationInfo location ) : base(commandId, correlationId, fixtureId) 
    {
        ActionNo = actionNo;
        Location = location;
    }

    [DataMember(IsRequired = true, Name = "actionNo")]
    public int ActionNo { get; set; }

    [DataMember(IsRequired = true, Name = "location")]
    public CourtLocationInfo Location { get; set; }
}
