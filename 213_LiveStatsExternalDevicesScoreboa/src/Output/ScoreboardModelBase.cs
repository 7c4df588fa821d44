/*
 * Immutable base for parsed scoreboard models: a clock value plus two nullable flags for whether
 * the game clock and the shot clock are running, as passed in by subclasses.
 */
using System;

namespace LiveStats.ExternalDevices.ScoreboardIntegration.Output
{
    public abstract class ScoreboardModelBase
    {
        protected ScoreboardModelBase(TimeSpan clock, bool? isClockRunning, bool? isShotClockRunning)
        {
            Clock = clock;
            IsClockRunning = isClockRunning;
            IsShotClockRunning = isShotClockRunning;
        }

        public TimeSpan Clock { get; }

        public bool? IsClockRunning { get; }

        public bool? IsShotClockRunning { get; }
    }
}
