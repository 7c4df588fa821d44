using System;
using QuadeTra.LiveStats.DataContracts;

// Moved here from 074's Events/Event.cs: the contracts' Event implements it, and 050 must not need 074.
namespace QuadeTra.LiveStats.Domain.Events
{
    public interface IEvent : IObjectWithFixtureId
    {
        int SequenceNo { get; set; }
        DateTime UtcEventTime { get; set; }
    }
}
