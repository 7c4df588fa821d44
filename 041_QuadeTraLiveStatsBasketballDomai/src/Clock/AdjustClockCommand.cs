/*
 * Carries a change to the game clock's remaining time as a serializable FibaCommand, holding the
 * value before and after the change and the UTC instant it was made.
 */
using System;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Core.DataContracts.Commands;

namespace QuadeTra.LiveStats.Basketball.Domain.Commands.Clock;

[DataContract]
public sealed class AdjustClockCommand : FibaCommand
{
    public AdjustClockCommand()
    {
    }

    /// <summary>
    /// FromClockDevice is not a parameter here, so it stays false unless it is set after
    /// construction.
    /// </summary>
    public AdjustClockCommand(Guid commandId, Guid correlationId, string fixtureId, DateTime timeStampUtc, TimeSpan remainingTimeBeforeAdjustment, TimeSpan remainingTimeAfterAdjustment) :
        base(commandId, correlationId, fixtureId)
    {
        TimeStampUtc = timeStampUtc;
        RemainingTimeBeforeAdjustment = remainingTimeBeforeAdjustment;
        RemainingTimeAfterAdjustment = remainingTimeAfterAdjustment;
    }

    [DataMember(IsRequired = true, Name = "timeStampUtc")]
    public DateTime TimeStampUtc { get; set; }

    [DataMember(IsRequired = true, Name = "remainingTimeBeforeAdjustment")]
    public TimeSpan RemainingTimeBeforeAdjustment { get; set; }

    [DataMember(IsRequired = true, Name = "remainingTimeAfterAdjustment")]
    public TimeSpan RemainingTimeAfterAdjustment { get; set; }

    /// <summary>
    /// Marked required, so a payload without fromClockDevice fails to deserialize even though no
    /// constructor sets it.
    /// </summary>
    [DataMember(IsRequired = true, Name = "fromClockDevice")]
    public bool FromClockDevice { get; set; }
}
