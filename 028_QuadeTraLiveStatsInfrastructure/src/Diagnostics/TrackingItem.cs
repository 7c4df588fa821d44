/*
 * Holds one command's name, correlation id and start time; Duration runs from start to the finish
 * time, or to now while unfinished.
 */
using System;
using QuadeTra.LiveStats.DataContracts.Commands;

namespace QuadeTra.LiveStats.Infrastructure.Diagnostics
{
    internal class TrackingItem
    {
        public string CommandName { get; }
        public Guid CorrelationId { get; }
        private DateTime startTimestampUtc { get; }
        private DateTime? endTimestampUtc { get; set; }
        public bool IsFinished => endTimestampUtc.HasValue;

        public TimeSpan Duration => (endTimestampUtc ?? DateTime.UtcNow) - startTimestampUtc;

        private TrackingItem(string commandName, Guid correlationId, DateTime startTimestampUtc) {
            CommandName = commandName;
            CorrelationId = correlationId;
            this.startTimestampUtc = startTimestampUtc;
        }
        /// <summary>
        /// The name is the command's runtime type name, so subclasses report their own.
        /// </summary>
        public static TrackingItem StartTracking(Command command) => new TrackingItem(command.GetType().Name, command.CorrelationId, DateTime.UtcNow);

        /// <summary>
        /// A second call would move the end time; CommandTracker calls it only while IsFinished is
        /// false.
        /// </summary>
        public void FinishTracking() {
            endTimestampUtc = DateTime.UtcNow;
        }
    }
}
