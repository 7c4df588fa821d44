/*
 * One player's pitch time: first entry, total, as goalkeeper, and per phase.
 */
namespace QuadeTra.LiveStats.Football.Aggregators.PlayerOnPitchTimeCalculator
{
    public interface IPlayerPlayTime
    {
        PhaseTime GetInitialEntryGameTime();

        PlayTimeMark GetTotalTime();

        PlayTimeMark GetTotalTimeAsGoalkeeper();

        PlayTimeMark GetTotalTimeInPhase(Phase phase);
    }
}
