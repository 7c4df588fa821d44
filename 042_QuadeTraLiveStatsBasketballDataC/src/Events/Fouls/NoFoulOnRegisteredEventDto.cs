/*
 * Registers that no foul was committed on anyone, and sends only the fixture and the foul's id.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.DataContracts.Events.Fouls;

[DataContract]
public sealed class NoFoulOnRegisteredEventDto : GameActionEventDto
{
    public NoFoulOnRegisteredEventDto()
    {
    }

    /// <summary>
    /// The foul id is passed as the base game action id, so the event is keyed by the foul itself.
    /// </summary>
    public NoFoulOnRegisteredEventDto(string fixtureId, int foulId) : base(fixtureId, foulId)
    {
    }
}
