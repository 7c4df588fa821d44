/*
 * Pairs a phase with a time value in the game, with no check on either.
 */
namespace QuadeTra.LiveStats.Football.Aggregators
{
    public class PhaseTime
    {
        public PhaseTime(Phase phase, TimeSpan time)
        {
            Phase = phase;
            Time = time;
        }

        public Phase Phase { get; }

        public TimeSpan Time { get; }
    }
}
