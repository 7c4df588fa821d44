namespace QuadeTra.LiveStats.Basketball.Altavel.Hubs.Match
{
    using System;
    using System.Runtime.Serialization;

    /// <summary>
    /// Snapshot of the game clock. Clients can derive the current time from the stamp and the
    /// remaining time while the clock is running.
    /// </summary>
    [DataContract]
    public class GameClockViewModel
    {
        [DataMember(IsRequired = true, Name = "timeStampUtc")]
        public DateTime TimeStampUtc { get; set; }

        [DataMember(IsRequired = true, Name = "isRunning")]
        public bool IsRunning { get; set; }

        /// <summary>
        /// Remaining time in milliseconds.
        /// </summary>
        /// <remarks>
        /// Using millisecond instead of timspan to prevent serialization context from creating a DataContract for it.
        /// </remarks>
        [DataMember(IsRequired = true, Name = "remainingTimeMilliseconds")]
        public int RemainingTimeMilliseconds { get; set; }
    }
}
