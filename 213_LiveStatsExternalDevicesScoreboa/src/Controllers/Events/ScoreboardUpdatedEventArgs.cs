/*
 * Immutable event data that the controller raises with each scoreboard model, built from the
 * reader's mutable Output args.
 */
using System;
using QuadeTra.LiveStats.ExternalDevices.ScoreboardIntegration.Output;

namespace LiveStats.ExternalDevices.ScoreboardIntegration.Controllers.Events
{
    public class ScoreboardUpdatedEventArgs<T> : EventArgs where T : ScoreboardModelBase
    {
        public T Scoreboard { get; }

        public ScoreboardUpdatedEventArgs(T scoreboard)
        {
            Scoreboard = scoreboard;
        }
    }
}
