/*
 * Lets a source raise an event whenever a re-stream's status changes.
 */
using System;

namespace QuadeTra.LiveStats.Football.Hubs.ReStreaming
{
    public interface IReStreamStatusChanged
    {
        event EventHandler<ReStreamStatusChangedEventArgs> ReStreamStatusChanged;
    }
}
