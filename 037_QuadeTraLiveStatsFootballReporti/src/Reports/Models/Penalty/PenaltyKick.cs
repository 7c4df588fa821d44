/*
 * One shootout kick: the taker, its result and the teams' score after it.
 */
using QuadeTra.LiveStats.Football.ReportingService.Reports.Models.Persons;

namespace QuadeTra.LiveStats.Football.ReportingService.Reports.Models.Penalty;

using QuadeTra.LiveStats.Football.Shared.Statistics;

public sealed class PenaltyKick
{
    public PenaltyKick()
    {
        // Starts with a new Stats, so the score is not null when a caller never sets it.
        TeamsScoreAfterKick = new Stats();
    }

    public Player Player { get; init; } = null!;
    public PenaltyResult Result { get; init; }
    public Stats TeamsScoreAfterKick { get; set; }
}
