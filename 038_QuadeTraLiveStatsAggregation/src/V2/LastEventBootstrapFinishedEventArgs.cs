using System;

namespace QuadeTra.LiveStats.Aggregation.V2
{
    /// <summary>
    /// Event arguments for the <see cref="IEventStreamSubscriber.LastEventBootstrapFinished"/> event.
    /// </summary>
    public sealed class LastEventBootstrapFinishedEventArgs : EventArgs
    {
        /// <summary>
        /// ID of the fixture that was bootstrapped.
        /// </summary>
        public string FixtureId { get; }

        /// <summary>
        /// Correlation ID for this bootstrapping operation.
        /// </summary>
        public Guid CorrelationId { get; }

        /// <summary>
        /// The sequence number of the last event bootstrapped. A read model
        /// that is interested in other events before this sequence number should be
        /// rebootstrapped if no events before this number have been received.
        /// </summary>
        public int LastSequenceNo { get; }

        /// <summary>
        /// If it's likely a rebootstrap or force rebootstrap has been requested, set the ShouldRebootstrap flag to true.
        /// By default, this is set to be false and nothing will happen.
        /// </summary>
        public bool ShouldRebootstrap { get; set; }

        /// <summary>
        /// Ctor.
        /// </summary>
        public LastEventBootstrapFinishedEventArgs(string fixtureId, Guid correlationId, int sequenceNo)
        {
            FixtureId = fixtureId;
            LastSequenceNo = sequenceNo;
            CorrelationId = correlationId;
        }
    }
}
