/*
 * Reports a change in a fixture's score status together with the time info of the game action.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.DataContracts.Events;

namespace QuadeTra.LiveStats.Basketball.DataContracts.Events;

[DataContract]
public class ScoreStatusChangedEventDto : EventDto
{
    [DataMember(Name = "actionTime")]
    public GameActionTimeInfoDto ActionTime { get; set;  }
    [DataMember(Name = "status")]
    public ScoreStatusDto Status { get; set; }

    public ScoreStatusChangedEventDto() { }

    /// <summary>
    /// Both values are assigned as given. The empty constructor leaves ActionTime and Status at
    /// their defaults, so they must be set afterwards.
    /// </summary>
    public ScoreStatusChangedEventDto(string fixtureId, GameActionTimeInfoDto actionTime, ScoreStatusDto status)
    {
        FixtureId = fixtureId;
        ActionTime = actionTime;
        Status = status;
    }
}
