/*
 * Inserts a fighting foul at a position relative to other game actions, carrying the game time of
 * that foul.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.DataContracts.Events.FightingFouls;

[DataContract]
public sealed class FightingFoulInsertedEventDto : GameActionInsertedEventDto
{
    public FightingFoulInsertedEventDto()
    {
        // The parameterless path starts GameTime as an empty instance instead of null, so code
        // reading it after that construction does not need a null check.
        GameTime = new GameActionTimeInfoDto();
    }

    public FightingFoulInsertedEventDto(
        string fixtureId, int gameActionId, GameActionRelativePositionDto position, GameActionTimeInfoDto gameTime) : base(
        fixtureId, gameActionId, position)
    {
        GameTime = gameTime;
    }

    [DataMember(Name = "gameTime")]
    public GameActionTimeInfoDto GameTime { get; set; }
}
