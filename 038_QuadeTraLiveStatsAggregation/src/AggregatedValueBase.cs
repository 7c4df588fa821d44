namespace QuadeTra.LiveStats.Aggregation
{
    /// <summary>
    /// Base for a per-fixture read model; tracks applied and observed sequence numbers so live
    /// events and replayed history can be reconciled.
    /// </summary>
    public abstract class AggregatedValueBase
    {
        /// <summary>
        /// FixtureId for the game used when logging errors etc from the aggregator.
        /// </summary>
        public string FixtureId { get; set; } // internal only used for logging - do not expose external to service

        public virtual bool IsMessageReady => !IsRebootstrapping;

        public bool IsRebootstrapping { get; private set; }

        public int LastEventSequenceNo { get; private set; }

        internal int HighestReceivedSequenceNo { get; private set; }

        /// <summary>
        /// Resets both counters to zero so the replay starts from an empty state and any live event
        /// seen meanwhile raises the high-water mark.
        /// </summary>
        public virtual void StartRebootstrapping()
        {
            IsRebootstrapping = true;
            HighestReceivedSequenceNo = 0;
            LastEventSequenceNo = 0;
        }

        public virtual void FinishRebootstrapping()
        {
            IsRebootstrapping = false;
        }

        /// <summary>
        /// Keeps the maximum, so late or duplicate lower numbers never lower the mark.
        /// </summary>
        internal void TrackLatestEventDuringRebootstrapping(int latestSequenceNo)
        {
            HighestReceivedSequenceNo = System.Math.Max(HighestReceivedSequenceNo, latestSequenceNo);
        }

        internal void TrackLatestAppliedEventSequenceNo(int latestSequenceNo)
        {
            LastEventSequenceNo = latestSequenceNo;
        }
    }
}
