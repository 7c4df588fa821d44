/*
 * Event data that carries only the fixture id whose live-stream publish state is being reported.
 */
using System;

namespace QuadeTra.LiveStats.DataWarehouse.LiveStream
{
    public sealed class LiveStreamPublishStateEventArgs : EventArgs
    {
        public string FixtureId { get; }

        public LiveStreamPublishStateEventArgs(string fixtureId)
        {
            FixtureId = fixtureId;
        }
    }
}
