/*
 * Sources an event may come from; Unknown is zero and the default.
 */
namespace QuadeTra.DataPlatform.Contracts.StandardEvents.Basketball.Common
{
    public enum EventSource
    {
        Unknown,
        GeniusLiveStats,
        GeniusLiveStatsTest,
        GeniusScoresheet,
        GeniusScoresheetTest
    }

}
