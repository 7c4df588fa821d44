using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using QuadeTra.LiveStats.ALTAVAN.Compatibility.Shared;

namespace QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Infrastructure
{
    /// <summary>
    /// Gives the aggregator of a sport, created on first request and kept, so its feed client
    /// keeps running while the user moves between pages.
    /// </summary>
    public class MultiSportAggregatorFactory
    {
        private readonly IReadOnlyDictionary<SportType, Func<ISportAggregator>> creators;
        private readonly ConcurrentDictionary<SportType, ISportAggregator> aggregators = new ConcurrentDictionary<SportType, ISportAggregator>();

        public MultiSportAggregatorFactory(IReadOnlyDictionary<SportType, Func<ISportAggregator>> creators)
        {
            Guard.ArgumentNotNull(creators, nameof(creators));

            this.creators = creators;
        }

        /// <summary>
        /// Throws NotSupportedException for a sport this build has no aggregator for.
        /// </summary>
        public ISportAggregator GetOrCreate(SportType sportType)
        {
            return aggregators.GetOrAdd(sportType, sport => creators.TryGetValue(sport, out var create)
                ? create()
                : throw new NotSupportedException($"{sport.GetDisplayName()} is not available in this build."));
        }
    }
}
