/*
 * Registers an assist as a game action of its own, linked to a shot through ShotId and credited to
 * PlayerId. gameActionId and shotId are separate values. The shorter constructor stamps the
 * current UTC time.
 */
using System;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.Events.Shots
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

        public AssistRegisteredEvent(string fixtureId, int gameActionId, int shotId, int playerId)
            : this(fixtureId, DateTime.UtcNow, gameActionId, shotId, playerId)
        {
        }
    }
}
