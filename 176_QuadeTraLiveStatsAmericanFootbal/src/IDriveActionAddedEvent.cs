/*
 * Extends the game-action-added contract with the drive the action belongs to.
 */
using System;

namespace QuadeTra.LiveStats.AmericanFootball.Domain.Events
{
    public interface IDriveActionAddedEvent : IGameActionAddedEvent
    {
        Guid DriveId { get; }
    }
}
