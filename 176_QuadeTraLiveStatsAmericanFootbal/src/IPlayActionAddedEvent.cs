/*
 * Narrows drive-action events further by adding the play the action belongs to.
 */
using System;

namespace QuadeTra.LiveStats.AmericanFootball.Domain.Events
{
    public interface IPlayActionAddedEvent : IDriveActionAddedEvent
    {
        Guid PlayId { get; }
    }
}
