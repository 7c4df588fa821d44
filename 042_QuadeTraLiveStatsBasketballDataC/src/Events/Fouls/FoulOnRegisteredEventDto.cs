/*
 * Registers the player a foul was committed on. This is a game-action event of its own that
 * references the foul through FoulId.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.DataContracts.Events.Fouls;

[DataContract]
public sealed class FoulOnRegisteredEventDto : GameActionEventDto
{
    public FoulOnRegisteredEventDto()
    {
    }
        
    /// <summary>
    /// FoulId and gameActionId are separate: the base gets the event's own id, and FoulId points at
    /// the foul.
    /// </summary>
    public FoulOnRegisteredEventDto(string fixtureId, int gameActionId, int foulId, long playerId) : 
        base(fixtureId, gameActionId)
    {
        FoulId = foulId;
        PlayerId = playerId;
    }
        
    [DataMember(Name = "foulId")] 
    public int FoulId { get; set; }

    [DataMember(Name = "playerId")]
    public long PlayerId { get; set; }
}
