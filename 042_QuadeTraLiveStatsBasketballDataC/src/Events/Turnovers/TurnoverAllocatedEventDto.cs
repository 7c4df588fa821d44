/*
 * Assigns a turnover to a player. PlayerId is nullable, so the event can also record that no
 * player is assigned.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.DataContracts.Events;

namespace QuadeTra.LiveStats.Basketball.DataContracts.Events.Turnovers;

[DataContract]
public sealed class TurnoverAllocatedEventDto : GameActionEventDto
{
    [DataMember(Name = "playerId")]
    public long? PlayerId { get; set; }

    public TurnoverAllocatedEventDto() { }

    public TurnoverAllocatedEventDto(string fixtureId, int gameActionId, long? playerId)
        : base(fixtureId, gameActionId)
    {
        PlayerId = playerId;
    }
}
