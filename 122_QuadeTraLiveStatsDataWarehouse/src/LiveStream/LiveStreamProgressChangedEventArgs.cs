/*
 * Event data that pairs a fixture id with a progress snapshot, so handlers can tell which
 * fixture's stream advanced and how far.
 */
using System;

namespace QuadeTra.LiveStats.DataWarehouse.LiveStream
{
    public sealed class LiveStreamProgressChangedEventArgs : EventArgs
    {
        public string FixtureId { get; }
        public LiveStreamProgress LiveStreamProgress { get; }

        public LiveStreamProgressChangedEventArgs(string fixtureId, LiveStreamProgress liveStreamProgress)
        {
            FixtureId = fixtureId;
            LiveStreamProgress = liveStreamProgress;
        }
    }
}
