/*
 * GameActionEvent for a new assist game action, linking it to a shot through ShotId and to a
 * player through PlayerId; the base keeps the fixture id, time and action id.
 */
using System;
using QuadeTra.LiveStats.Basketball.Domain.Commands;
using QuadeTra.LiveStats.Domain.Events;

namespace QuadeTra.LiveStats.Basketball.Domain.Events.Shots
{
    public class AssistRegisteredEvent : GameActionEvent
    {
        public int ShotId { get; }

        public int PlayerId { get; }

        public AssistRegisteredEvent(string fixtureId, DateTime utcEventTime, int gameActionId, int shotId, int playerId)
            : base(fixtureId, utcEventTime, gameActionId)
        {
            ShotId = shotId;
            PlayerId = playerId;
        }

        /// <summary>
        /// Convenience overload that stamps the event with DateTime.UtcNow; the remaining arguments
        /// keep the main constructor's order.
        /// </summary>
        public AssistRegisteredEvent(string fixtureId, int gameActionId, int shotId, int playerId)
            : this (fixtureId, DateTime.UtcNow, gameActionId, shotId, playerId)
        {
        }
    }
}
