using QuadeTra.LiveStats.Football.Shared.Statistics;

namespace QuadeTra.LiveStats.Football.ReportingService.Reports.AltavanPlayByPlayReport.Actions;

/// <summary>
/// A play-by-play action after which the score is the one it carries.
/// </summary>
public interface IScoreChangingAction
{
    Stats ScoreAfterAction { get; }
}
