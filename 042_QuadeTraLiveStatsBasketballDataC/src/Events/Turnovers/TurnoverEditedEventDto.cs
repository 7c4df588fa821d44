/*
 * Carries the edited values of a turnover: game time, team, an optional player, court location and
 * turnover subtype. The fixture and game action ids go to the base constructor, and the rest are
 * assigned as given.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.DataContracts.Events;

namespace QuadeTra.LiveStats.Basketball.DataContracts.Events.Turnovers;

[DataContract]
public sealed class TurnoverEditedEventDto : GameActionEventDto
{
    [DataMember(Name = "gameTime")]
    public GameActionTimeInfoDto GameTime { get; set; }
    [DataMember(Name = "teamId")]
    public TeamIdDto TeamId { get; set; }
    /// <summary>
    /// Nullable, so an edit can leave the turnover with no player at all.
    /// </summary>
    [DataMember(Name = "playerId")]
    public long? PlayerId { get; set; }
    [DataMember(Name = "location")]
    public CourtLocationInfoDto Location { get; set; }
    [DataMember(Name = "turnoverType")]
    public ActionSubtypeDto TurnoverType { get; set; }

    public TurnoverEditedEventDto() { }

    public TurnoverEditedEventDto(string fixtureId, int gameActionId, GameActionTimeInfoDto gameTime, TeamIdDto teamId, long? playerId, CourtLocationInfoDto location, ActionSubtypeDto turnoverType) : base(fixtureId, gameActionId)
    {
        GameTime = gameTime;
        TeamId = teamId;
        PlayerId = playerId;
        Location = location;
        TurnoverType = turnoverType;
    }
}
