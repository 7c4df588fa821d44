/*
 * Assigns a foul to a player by id as a game-action event.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.DataContracts.Events.Fouls;

[DataContract]
public sealed class FoulAllocatedEventDto : GameActionEventDto
{
    public FoulAllocatedEventDto()
    {
    }

    public FoulAllocatedEventDto(
        string fixtureId, int gameActionId, long? playerId) : base(fixtureId, gameActionId)
    {
        // Stored as given, and null is allowed.
        PlayerId = playerId;
    }

    [DataMember(Name = "playerId")]
    public long? PlayerId { get; set; }
}
