/*
 * Two Translate overloads copy an id's QuadeTra, stats-engine and external ids into view-model and
 * data-contract shapes.
 */
using QuadeTra.LiveStats.Basketball.Hubs.GameSetup;
using QuadeTra.LiveStats.Basketball.LocalStorage.Models.V2;

namespace QuadeTra.LiveStats.Basketball.Hubs.Extensions
{
    public static class IdExtensions
    {
        public static IdViewModel Translate(this Id id)
        {
            // The storage Id gives LiveStatsId a fixed 0, while the other three ids are copied
            // unchanged.
            return new IdViewModel()
            {
                LiveStatsId = 0,
                QuadeTraId = id.QuadeTraId,
                StatsEngineId = id.StatsEngineId,
                StatsEngineExternalId = id.StatsEngineExternalId
            };
        }

        public static DataContracts.Id Translate(this Domain.Commands.Id id)
        {
            // Here all four ids are copied, including LiveStatsId.
            return new DataContracts.Id()
            {
                LiveStatsId = id.LiveStatsId,
                QuadeTraId = id.QuadeTraId,
                StatsEngineId = id.StatsEngineId,
                StatsEngineExternalId = id.StatsEngineExternalId
            };
        }
    }
}
