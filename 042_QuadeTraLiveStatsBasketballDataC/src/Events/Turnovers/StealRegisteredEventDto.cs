/*
 * Registers a steal by a player against a turnover. TurnoverId is separate from the game action id
 * passed to the base, so the steal has its own action id.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.DataContracts.Events;

namespace QuadeTra.LiveStats.Basketball.DataContracts.Events.Turnovers;

[DataContract]
public sealed class StealRegisteredEventDto : GameActionEventDto
{
    [DataMember(Name = "turnoverId")]
    public int TurnoverId { get; set; }
    [DataMember(Name = "playerId")]
    public long PlayerId { get; set; }

    public StealRegisteredEventDto() { }

    public StealRegisteredEventDto(string fixtureId, int gameActionId, int turnoverId, long playerId)
        : base(fixtureId, gameActionId)
    {
        TurnoverId = turnoverId;
        PlayerId = playerId;
    }
}
