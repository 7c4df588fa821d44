/*
 * Tells the game clock to start, giving the remaining time on the clock and the UTC instant of the
 * start. StopClockCommand has the same three data members.
 */
using System;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Core.DataContracts.Commands;

namespace QuadeTra.LiveStats.Basketball.Domain.Commands.Clock;

[DataContract]
public class StartClockCommand : FibaCommand
{
    public StartClockCommand()
    {
    }

    /// <summary>
    /// FromClockDevice is left false by this constructor; set it after construction when the
    /// command comes from a clock device.
    /// </summary>
    public StartClockCommand(Guid commandId, Guid correlationId, string fixtureId, DateTime timeStampUtc, TimeSpan remainingTime) :
        base(commandId, correlationId, fixtureId)
    {
        TimeStampUtc = timeStampUtc;
        RemainingTime = remainingTime;
    }

    [DataMember(IsRequired = true, Name = "timeStampUtc")]
    public DateTime TimeStampUtc { get; set; }

    [DataMember(IsRequired = true, Name = "remainingTime")]
    public TimeSpan RemainingTime { get; set; }

    [DataMember(IsRequired = true, Name = "fromClockDevice")]
    public bool FromClockDevice { get; set; }
}
