/*
 * Declares how box scores are fetched by fixture id: for a whole match, for a time range, or as an
 * advanced per-period breakdown.
 */
using QuadeTra.LiveStats.Basketball.Altavel.Aggregators.Common;

namespace QuadeTra.LiveStats.Basketball.Altavel.BoxScore
{
    public interface IBoxScoreProvider
    {
        Model.BoxScore GetBoxScore(string fixtureId);

        Model.BoxScore GetBoxScore(string fixtureId, MatchTimeRange timeRange);

        Model.AdvancedBoxScore GetAdvancedBoxScore(string fixtureId, MatchTimeRange timeRange, bool combineOvertimesToOne);
    }
}
