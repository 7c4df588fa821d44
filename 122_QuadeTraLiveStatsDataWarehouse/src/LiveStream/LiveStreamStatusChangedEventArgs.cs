/*
 * Event data for a live-stream status change: the new LiveStreamStatus and an optional message,
 * which defaults to null.
 */
using System;

namespace QuadeTra.LiveStats.DataWarehouse.LiveStream
{
    public sealed class LiveStreamStatusChangedEventArgs : EventArgs
    {
        public LiveStreamStatus LiveStreamStatus { get; }
        public string Message { get; }

        public LiveStreamStatusChangedEventArgs(LiveStreamStatus liveStreamStatus, string message = null)
        {
            LiveStreamStatus = liveStreamStatus;
            Message = message;
        }
    }
}
