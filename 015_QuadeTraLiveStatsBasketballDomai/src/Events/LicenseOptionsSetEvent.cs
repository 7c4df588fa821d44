/*
 * Event carrying the license options set for a fixture. The fixture id and event time go to the
 * Event base, and the options object is stored as given.
 */
using System;
using QuadeTra.LiveStats.Domain.Events;

namespace QuadeTra.LiveStats.Basketball.Domain.Events
{
    public class LicenseOptionsSetEvent : Event
    {
        public LicenseOptionsSetEvent(string fixtureId, DateTime utcEventTime, LicenseOptions options)
            : base(fixtureId, utcEventTime)
        {
            Options = options;
        }

        public LicenseOptions Options { get; }
    }
}
