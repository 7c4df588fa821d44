using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Domain.Commands;

/// <summary>
/// GameActionId carries a DataMember attribute, and the class does have DataContract, so the id is
/// included in data contract serialization.
/// </summary>
[DataContract]
public class FlagGameActionCommand : AltavelCommand
{
    [DataMember(Name = "gameActionId")]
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
