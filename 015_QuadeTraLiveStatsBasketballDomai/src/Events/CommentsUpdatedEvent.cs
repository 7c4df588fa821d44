/*
 * Event that carries a fixture's comments as a string array, stored as the same array reference
 * the caller passed.
 */
using System;
using QuadeTra.LiveStats.Domain.Events;

namespace QuadeTra.LiveStats.Basketball.Domain.Events
{
    public class CommentsUpdatedEvent : Event
    {
        public string[] Comments { get; }

        public CommentsUpdatedEvent(string fixtureId, DateTime utcEventTime, string[] comments) : base(fixtureId, utcEventTime)
        {
            Comments = comments;
        }
    }
}
