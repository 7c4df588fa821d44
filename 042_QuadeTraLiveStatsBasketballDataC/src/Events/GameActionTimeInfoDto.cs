/*
 * Carries the timing of one game action: the period it falls in, an optional game-clock value and
 * a wall-clock timestamp, serialized under the lower-case keys given in each DataMember attribute.
 */
namespace QuadeTra.LiveStats.Basketball.DataContracts.Events;

using QuadeTra.LiveStats.Basketball.DataContracts.Events.PeriodControl;
using QuadeTra.LiveStats.DataContracts.Events;
using System;
using System.Runtime.Serialization;

[DataContract]
public sealed class GameActionTimeInfoDto
{
    [DataMember(Name = "period")]
    public PeriodInfoDto Period { get; set; }

    [DataMember(Name = "gameTime")]
    public TimeSpan? GameTime { get; set; }

    [DataMember(Name = "actualTimeUtc")]
    public DateTime ActualTimeUtc { get; set; }

    public GameActionTimeInfoDto()
    {
    }

    /// <summary>
    /// Copies each argument unchanged; GameTime may stay null, and ActualTimeUtc is stored as
    /// given, with no conversion of its DateTime kind.
    /// </summary>
    public GameActionTimeInfoDto(
        PeriodInfoDto? period,
        TimeSpan? gameTime,
        DateTime actualTimeUtc)
    {
        Period = period;
        GameTime = gameTime;
        ActualTimeUtc = actualTimeUtc;
    }
}
