/*
 * Events carry a fixture id, a sequence number and a UTC time.
 */
using System;
using QuadeTra.LiveStats.DataContracts;

namespace QuadeTra.LiveStats.Domain.Events
{
    public interface IEvent : IObjectWithFixtureId
    {
        int SequenceNo { get; set; }
        DateTime UtcEventTime { get; set; }
    }
}
