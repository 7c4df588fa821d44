/*
 * Event carrying the statisticians of a fixture as a ReadOnlySet.
 */
using System;
using System.Collections.Generic;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Domain.Events;

namespace QuadeTra.LiveStats.Basketball.Domain.Events
{
    public class StatisticiansUpdatedEvent : Event
    {
        public StatisticiansUpdatedEvent(string fixtureId, DateTime utcEventTime, IEnumerable<StatisticianInfo> statisticians)
            : base(fixtureId, utcEventTime)
        {
            // A null sequence is replaced by an empty array first, so passing null gives an empty
            // Statisticians set rather than a null property.
            Statisticians = new ReadOnlySet<StatisticianInfo>(statisticians ?? Array.Empty<StatisticianInfo>());
        }

        public ReadOnlySet<StatisticianInfo> Statisticians { get; }
    }
}
