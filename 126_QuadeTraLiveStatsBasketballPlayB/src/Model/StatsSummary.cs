/*
 * Holds running stat counters for a team or player. Clone takes a snapshot of the counters, and
 * AddFrom adds another summary into this one field by field.
 */
namespace QuadeTra.LiveStats.Basketball.PlayByPlay.Model;

internal class StatsSummary
{
    public int PointsCount { get; set; }

    public int AssistsCount { get; set; }

    public int BlocksCount { get; set; }

    public int ReboundsCount { get; set; }

    public int FoulsCount { get; set; }

    public int FoulOnsCount { get; set; }

    public int TurnoversCount { get; set; }

    public int StealsCount { get; set; }

    public int DeadBallReboundsCount { get; set; }

    /// <summary>
    /// Every member is an int, so the memberwise copy is independent of later changes to the
    /// original.
    /// </summary>
    public StatsSummary Clone()
    {
        return (StatsSummary)MemberwiseClone();
    }

    /// <summary>
    /// A null argument leaves the counters unchanged. Adding a single-action summary with
    /// AssistsCount 1 raises AssistsCount by one.
    /// </summary>
    public void AddFrom(StatsSummary otherSummary)
    {
        if (otherSummary == null)
        {
            return;
        }

        PointsCount += otherSummary.PointsCount;
        AssistsCount += otherSummary.AssistsCount;
        BlocksCount += otherSummary.BlocksCount;
        ReboundsCount += otherSummary.ReboundsCount;
        FoulsCount += otherSummary.FoulsCount;
        FoulOnsCount += otherSummary.FoulOnsCount;
        TurnoversCount += otherSummary.TurnoversCount;
        StealsCount += otherSummary.StealsCount;
        DeadBallReboundsCount += otherSummary.DeadBallReboundsCount;
    }
}
