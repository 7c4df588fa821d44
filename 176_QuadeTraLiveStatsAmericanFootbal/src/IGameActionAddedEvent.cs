/*
 * Shared contract for added-action events, exposing the fixture, aggregate and preceding action
 * identifiers.
 */
using System;

namespace QuadeTra.LiveStats.AmericanFootball.Domain.Events
{
    public interface IGameActionAddedEvent
    {
        string FixtureId { get; }
        Guid AggregateId { get; }
        Guid PreviousActionId { get; }
    }
}
