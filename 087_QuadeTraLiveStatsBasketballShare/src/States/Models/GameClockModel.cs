/*
 * A serializable snapshot of the game clock: whether it is running, how much time remains, and the
 * UTC moment of that reading; all three fields are required.
 */
using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.SharedAggregators.States.Models;

[DataContract]
public sealed class GameClockModel
{
    [DataMember(Name = "timeStampUtc", IsRequired = true)]
    public DateTime TimeStampUtc { get; set; }

    [DataMember(Name = "isRunning", IsRequired = true)]
    public bool IsRunning { get; set; }
    
    [DataMember(Name = "remainingTime", IsRequired = true)]
    public TimeSpan RemainingTime { get; set; }
}
