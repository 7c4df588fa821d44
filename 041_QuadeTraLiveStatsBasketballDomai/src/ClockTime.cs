/*
 * Pairs an optional in-game clock value with a wall-clock instant. GameTime is nullable yet
 * required, so the member must be present even when its value is null; nothing enforces a UTC kind
 * on ActualTimeUtc.
 */
using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Domain.Commands;

[DataContract]
public sealed class ClockTime
{
    [DataMember(Name = "gameTime", IsRequired = true)]
    public TimeSpan? GameTime { get; set; }

    [DataMember(Name = "actualTimeUtc", IsRequired = true)]
    public DateTime ActualTimeUtc { get; set; }

    public ClockTime()
    {
    }

    public ClockTime(TimeSpan? gameTime, DateTime actualTimeUtc)
    {
        GameTime = gameTime;
        ActualTimeUtc = actualTimeUtc;
    }
}
