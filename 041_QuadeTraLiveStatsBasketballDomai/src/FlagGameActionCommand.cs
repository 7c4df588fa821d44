using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Domain.Commands;

/// <summary>
/// GameActionId carries no DataMember attribute, and the class does have DataContract, so the id is
/// left out of data contract serialization.
/// </summary>
[DataContract]
public class FlagGameActionCommand : AltavelCommand
{
    public int GameActionId { get; set; }

    public FlagGameActionCommand()
    {
    }

    public FlagGameActionCommand(Guid commandId,
        Guid correlationId,
        string fixtureId,
        int gameActionId) : base(commandId, correlationId, fixtureId)
    {
        GameActionId = gameActionId;
    }
}
