/*
 * Sets the shot type and fast-break flag on an existing field-goal game action, identified by
 * gameActionId. Both values always arrive together, so assigning one means restating the other.
 * The shorter constructor stamps DateTime.UtcNow.
 */
using System;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.Events.Shots
{
    public class FieldGoalShotTypeAssignedEvent : GameActionEvent
    {
        public ShotType ShotType { get; }

        public bool IsFastBreak { get; }

        public FieldGoalShotTypeAssignedEvent(string fixtureId, DateTime utcEventTime, int gameActionId, ShotType shotType, bool isFastBreak)
            : base(fixtureId, utcEventTime, gameActionId)
        {
            ShotType = shotType;
            IsFastBreak = isFastBreak;
        }

        public FieldGoalShotTypeAssignedEvent(string fixtureId, int gameActionId, ShotType shotType, bool isFastBreak)
            : this(fixtureId, DateTime.UtcNow, gameActionId, shotType, isFastBreak)
        {
        }
    }
}
