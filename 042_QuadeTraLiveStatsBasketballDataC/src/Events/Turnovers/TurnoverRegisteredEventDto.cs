/*
 * Registers a turnover with only its game time, team and court location. The player and turnover
 * type are absent here; they appear in the allocated, type-assigned and edited turnover events.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.DataContracts.Events;

namespace QuadeTra.LiveStats.Basketball.DataContracts.Events.Turnovers;

[DataContract]
public sealed class TurnoverRegisteredEventDto : GameActionEventDto
{
    [DataMember(Name = "gameTime")]
    public GameActionTimeInfoDto GameTime { get; set; }
    [DataMember(Name = "teamId")]
    public TeamIdDto TeamId { get; set; }
    [DataMember(Name = "location")]
    public CourtLocationInfoDto Location { get; set; }

    public TurnoverRegisteredEventDto() { }

    /// <summary>
    /// The fixture and game action ids go to the base constructor.
    /// </summary>
    public TurnoverRegisteredEventDto(string fixtureId, int gameActionId, GameActionTimeInfoDto gameTime, TeamIdDto teamId, CourtLocationInfoDto location) : base(fixtureId, gameActionId)
    {
        GameTime = gameTime;
        TeamId = teamId;
        Location = location;
    }
}
