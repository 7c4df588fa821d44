/*
 * Event assigning license options to a fixture; the options object is stored exactly as passed.
 */
using System;
using QuadeTra.LiveStats.Domain.Events;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.Events
{
    public class LicenseOptionsSetEvent : Event
    {
        public LicenseOptions Options { get; }

        public LicenseOptionsSetEvent(string fixtureId, DateTime utcEventTime, LicenseOptions options) : base(fixtureId, utcEventTime)
        {
            Options = options;
        }
    }
}
