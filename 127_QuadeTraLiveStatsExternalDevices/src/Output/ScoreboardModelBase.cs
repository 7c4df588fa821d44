/*
 * Immutable base for all scoreboard models, holding the game clock and nullable running flags;
 * subclasses pass null where a message carries no such state.
 */
using System;

namespace QuadeTra.LiveStats.ExternalDevices.ScoreboardIntegration.Output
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
