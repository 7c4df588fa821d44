/*
 * Tells the game clock to stop, giving the remaining time at the stop and its UTC instant. It has
 * the same members as StartClockCommand.
 */
using System;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Core.DataContracts.Commands;

namespace QuadeTra.LiveStats.Basketball.Domain.Commands.Clock;

[DataContract]
public class StopClockCommand : FibaCommand
{
    public StopClockCommand()
    {
    }

    /// <summary>
    /// Like the start command, this constructor does not take FromClockDevice, so it stays false
    /// until it is assigned.
    /// </summary>
    public StopClockCommand(Guid commandId, Guid correlationId, string fixtureId, DateTime timeStampUtc, TimeSpan remainingTime) :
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
