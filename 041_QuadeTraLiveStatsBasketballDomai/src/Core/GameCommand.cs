using System;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Basketball.Domain.Commands;

namespace QuadeTra.LiveStats.Core.DataContracts.Commands;

/// <summary>
/// Base of FibaCommand, which its files import from this namespace and no part declares. It is
/// the game command of this part, AltavelCommand, with the relative clock time FibaCommand sets,
/// so the commands on either base go to the same handlers.
/// </summary>
[DataContract]
public abstract class GameCommand : AltavelCommand
{
    [DataMember(Name = "relativeClockTime")]
    public ClockTime RelativeClockTime { get; set; }

    protected GameCommand()
    {
    }

    protected GameCommand(Guid commandId, Guid correlationId, string fixtureId) : base(commandId, correlationId, fixtureId)
    {
    }
}
