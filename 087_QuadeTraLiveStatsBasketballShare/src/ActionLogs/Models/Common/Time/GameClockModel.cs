/*
 * Snapshot of the game clock: the remaining time as of TimeStampUtc and whether it was running
 * then. Clock events overwrite all three values; period events stop the clock.
 */
using System;
using System.Runtime.Serialization;

#nullable enable

namespace QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Common.Time
{
    [DataContract]
    public sealed class GameClockModel
    {
        [DataMember(IsRequired = true, Name = "timeStampUtc")]
        public DateTime TimeStampUtc { get; set; }

        [DataMember(IsRequired = true, Name = "isRunning")]
        public bool IsRunning { get; set; }

        [DataMember(IsRequired = true, Name = "remainingTime")]
        public TimeSpan RemainingTime { get; set; }
    }
}
