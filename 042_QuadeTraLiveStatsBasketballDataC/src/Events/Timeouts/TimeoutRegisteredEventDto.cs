/*
 * Registers a timeout with its game time, subtype and team. Unlike the edited and inserted timeout
 * events, it carries no blood-rule or call-review flags.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.DataContracts.Events;

namespace QuadeTra.LiveStats.Basketball.DataContracts.Events.Timeouts;

[DataContract]
public sealed class TimeoutRegisteredEventDto : GameActionEventDto
{
    [DataMember(Name = "gameTime")]
    public GameActionTimeInfoDto GameTime { get; set; }
    [DataMember(Name = "timeoutType")]
    public ActionSubtypeDto TimeoutType { get; set; }
    [DataMember(Name = "teamId")]
    public TeamIdDto TeamId { get; set; }

    public TimeoutRegisteredEventDto() { }

    /// <summary>
    /// The fixture and game action ids go to the base constructor.
    /// </summary>
    public TimeoutRegisteredEventDto(string fixtureId, int gameActionId, GameActionTimeInfoDto gameTime, ActionSubtypeDto timeoutType, TeamIdDto teamId) : base(fixtureId, gameActionId)
    {
        GameTime = gameTime;
        TimeoutType = timeoutType;
        TeamId = teamId;
    }
}
