/*
 * Holds one fixture's play statistics in memory, keyed by play id, so each play has at most one
 * entry. The aggregator writes to it on every recalculation or deletion and reads it for queries.
 * Rebootstrapping empties it before the base class runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Statistics.Plays;
using QuadeTra.LiveStats.Aggregation;
using QuadeTra.LiveStats.Core;

namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Statistics
{
    public class StatisticsAggregatedValue : AggregatedValueBase
    {
        private readonly Dictionary<Guid, PlayStatistics> playStatistics = new Dictionary<Guid, PlayStatistics>();

        public StatisticsAggregatedValue(string fixtureId)
        {
            FixtureId = fixtureId;
        }

        public bool TryGetPlayStatistics(Guid playId, out PlayStatistics playStats)
        {
            return playStatistics.TryGetValue(playId, out playStats);
        }

        public PlayStatistics[] GetAllPlayStatistics()
        {
            // Copies the values into a new array, so callers can enumerate it while the dictionary
            // changes; the order is not defined.
            return playStatistics.Values.ToArray();
        }

        public override void StartRebootstrapping()
        {
            // Stored figures are discarded first so the rebuilt state starts from an empty store.
            playStatistics.Clear();
            base.StartRebootstrapping();
        }

        public void UpdatePlayStatistics(PlayStatistics updatedStatistics)
        {
            Guard.ArgumentNotNull(updatedStatistics, nameof(updatedStatistics));

            // The play id is taken from the statistics themselves; an existing entry for that play
            // is overwritten, otherwise one is added.
            playStatistics[updatedStatistics.PlayId] = updatedStatistics;
        }

        public void DeletePlayStatistics(Guid playId)
        {
            // Guid.Empty is rejected, while an id with no entry is accepted and Remove simply does
            // nothing.
            Guard.ArgumentNotDefault(playId, nameof(playId));

            playStatistics.Remove(playId);
        }
    }
}
