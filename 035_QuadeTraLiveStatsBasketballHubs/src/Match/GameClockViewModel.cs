/*
 * Snapshot of the game clock: when it was taken and whether it is running. The remaining
 * milliseconds are optional and may be null or absent from the serialized data.
 */
namespace QuadeTra.LiveStats.Basketball.Hubs.Match;

    using System;
    using System.Runtime.Serialization;

    [DataContract]
    public sealed class GameClockViewModel
    {
        [DataMember(IsRequired = true, Name = "timeStampUtc")]
        public DateTime TimeStampUtc { get; set; }

        [DataMember(IsRequired = true, Name = "isRunning")]
        public bool IsRunning { get; set; }

        [DataMember(IsRequired = false, Name = "remainingTimeMilliseconds")]
        public int? RemainingTimeMilliseconds { get; set; }
    }
