/*
 * Per-team totals of timeouts, substitutions and wins, for one set or summed across a match.
 */
namespace QuadeTra.eScoresheet.Volleyball.Reporting.Reports.Scoresheet.Models;

public class TeamResult
{
    public int Timeouts { get; set; }
    public int Substitutions { get; set; }
    public int Wins { get; set; }

    public TeamResult()
    {
    }
}
