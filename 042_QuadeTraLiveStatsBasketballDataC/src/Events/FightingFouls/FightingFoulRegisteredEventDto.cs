/*
 * Registers a fighting foul as a game action with its game time.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.DataContracts.Events.FightingFouls;

[DataContract]
public sealed class FightingFoulRegisteredEventDto : GameActionEventDto
{
    public FightingFoulRegisteredEventDto()
    {
        // Creates GameTime eagerly, the same way the inserted event does, so objects built without
        // arguments never expose a null GameTime.
        GameTime = new GameActionTimeInfoDto();
    }

    public FightingFoulRegisteredEventDto(string fixtureId, int gameActionId, GameActionTimeInfoDto gameTime) : base(
        fixtureId, gameActionId)
    {
        GameTime = gameTime;
    }

    [DataMember(Name = "gameTime")]
    public GameActionTimeInfoDto GameTime { get; set; }
}
