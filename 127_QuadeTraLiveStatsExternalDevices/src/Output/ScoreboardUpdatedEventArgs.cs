/*
 * Event payload carrying one freshly parsed scoreboard model to ScoreboardUpdated subscribers.
 */
using System;

namespace QuadeTra.LiveStats.ExternalDevices.ScoreboardIntegration.Output
{
    public class ScoreboardUpdatedEventArgs<T> : EventArgs where T : ScoreboardModelBase
    {
        public T Scoreboard { get; set; }
    }
}
