/*
 * Event saying that the clock time of one game action changed; the identifying values go through
 * the base type and only the new clock value is added here.
 */
namespace QuadeTra.LiveStats.Basketball.DataContracts.Events;

using System;
using System.Runtime.Serialization;

[DataContract]
public sealed class GameActionTimeModifiedEventDto : GameActionEventDto
{
    [DataMember(Name = "gameClockTime")]
    public TimeSpan GameClockTime { get; set; }

    public GameActionTimeModifiedEventDto()
    {
    }

    /// <summary>
    /// fixtureId and gameActionId go to the GameActionEventDto constructor before GameClockTime is
    /// assigned.
    /// </summary>
    public GameActionTimeModifiedEventDto(string fixtureId, int gameActionId, TimeSpan gameClockTime)
        : base(fixtureId, gameActionId)
    {
        GameClockTime = gameClockTime;
    }
}
