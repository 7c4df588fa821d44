/*
 * Lists the statisticians of a fixture as a ReadOnlySet. A null argument is first replaced by an
 * empty array, so the Statisticians property is never null.
 */
using System;
using System.Collections.Generic;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Domain.Events;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.Events
{
    public class StatisticiansUpdatedEvent : Event
    {
        public ReadOnlySet<StatisticianInfo> Statisticians { get; }

        public StatisticiansUpdatedEvent(string fixtureId, DateTime utcEventTime, IEnumerable<StatisticianInfo> statisticians)
            : base(fixtureId, utcEventTime)
        {
            Statisticians = new ReadOnlySet<StatisticianInfo>(statisticians ?? new StatisticianInfo[0]);
        }
    }
}
