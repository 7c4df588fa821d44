/*
 * Null-object implementation of IPlayerPlayTime for a player who never played: it has no entry
 * time, every total is zero, and Value is its only instance.
 */
namespace QuadeTra.LiveStats.Football.Aggregators.PlayerOnPitchTimeCalculator
{
    public class NoPlayTime: IPlayerPlayTime
    {
        public static IPlayerPlayTime Value { get; } = new NoPlayTime();

        private NoPlayTime()
        {
        }
        
        public PhaseTime GetInitialEntryGameTime()
        {
            // Callers must handle null here, since there is no entry phase time to report.
            return null;
        }

        public PlayTimeMark GetTotalTime()
        {
            return PlayTimeMark.Zero;
        }

        public PlayTimeMark GetTotalTimeAsGoalkeeper()
        {
            return PlayTimeMark.Zero;
        }

        public PlayTimeMark GetTotalTimeInPhase(Phase phase)
        {
            return PlayTimeMark.Zero;
        }
    }
}
