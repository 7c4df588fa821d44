/*
 * Pairs one on-court interval with the score change recorded for it.
 */
using QuadeTra.LiveStats.Basketball.PlayersOnCourtCalculator.Model;

namespace QuadeTra.LiveStats.Basketball.ReportingService.FibaReports.PlayerEvaluation;

public class PlayerOnCourtIntervalDetailed
{
    public PlayerOnCourtInterval Interval { get; }

    public int ScoreChange { get; }
    
    public PlayerOnCourtIntervalDetailed(PlayerOnCourtInterval interval, int scoreChange)
    {
        Interval = interval;
        ScoreChange = scoreChange;
    }
}
