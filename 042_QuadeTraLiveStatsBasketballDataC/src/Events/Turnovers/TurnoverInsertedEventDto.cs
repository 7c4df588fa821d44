/*
 * Describes a turnover inserted at a relative position, with the same game time, team, optional
 * player, location and subtype fields as the edited turnover event.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.DataContracts.Events;

namespace QuadeTra.LiveStats.Basketball.DataContracts.Events.Turnovers;

[DataContract]
public sealed class TurnoverInsertedEventDto : GameActionInsertedEventDto
{
    [DataMember(Name = "gameTime")]
    public GameActionTimeInfoDto GameTime { get; set; }
    [DataMember(Name = "teamId")]
    public TeamIdDto TeamId { get; set; }
    [DataMember(Name = "playerId")]
    public long? PlayerId { get; set; }
    [DataMember(Name = "location")]
    public CourtLocationInfoDto Location { get; set; }
    [DataMember(Name = "turnoverType")]
    public ActionSubtypeDto TurnoverType { get; set; }

    public TurnoverInsertedEventDto() { }

    /// <summary>
    /// The position travels with the fixture and action ids to the GameActionInsertedEventDto base.
    /// The remaining values are stored unchanged, and PlayerId may be null.
    /// </summary>
    public TurnoverInsertedEventDto(string fixtureId, int gameActionId, GameActionRelativePositionDto position, GameActionTimeInfoDto gameTime, TeamIdDto teamId, long? playerId, CourtLocationInfoDto location, ActionSubtypeDto turnoverType) : base(fixtureId, gameActionId, position)
    {
        GameTime = gameTime;
        TeamId = teamId;
        PlayerId = playerId;
        Location = location;
        TurnoverType = turnoverType;
    }
}
