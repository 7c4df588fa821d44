/*
 * Records a timeout's duration and the score when it was taken.
 */
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Models;

namespace QuadeTra.eScoresheet.Volleyball.Reporting.Reports.Scoresheet.Models;

public class Timeout
{
    public int Duration { get; set; }
    public Score ScoreAtTimeout { get; set; }
}
