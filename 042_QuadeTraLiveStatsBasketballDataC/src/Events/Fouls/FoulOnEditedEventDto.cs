/*
 * Changes the player a foul was committed on, identified only by the foul's game action and the
 * player id.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.DataContracts.Events.Fouls;

[DataContract]
public sealed class FoulOnEditedEventDto : GameActionEventDto
{
    public FoulOnEditedEventDto()
    {
    }

    public FoulOnEditedEventDto(string fixtureId, int gameActionId, long playerId) : 
        base(fixtureId, gameActionId)
    {
        PlayerId = playerId;
    }

    [DataMember(Name = "playerId")]
    public long PlayerId { get; set; }
}
