/*
 * Mutable event data that the reader raises with each parsed model; the controller rewraps it.
 */
using System;

namespace LiveStats.ExternalDevices.ScoreboardIntegration.Output
{
    public class ScoreboardUpdatedEventArgs<T> : EventArgs where T : ScoreboardModelBase
    {
        public T Scoreboard { get; set; }
    }
}
