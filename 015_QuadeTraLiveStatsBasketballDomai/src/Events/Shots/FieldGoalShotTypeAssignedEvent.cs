/*
 * GameActionEvent that sets a ShotType and a fast-break flag on the game action named by
 * gameActionId, keeping nothing else beyond the base's fixture id, time and action id.
 */
using System;
using QuadeTra.LiveStats.Basketball.Domain.Commands;
using QuadeTra.LiveStats.Domain.Events;

namespace QuadeTra.LiveStats.Basketball.Domain.Events.Shots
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

        /// <summary>
        /// Same as the main constructor with DateTime.UtcNow as the event time; neither constructor
        /// checks any value.
        /// </summary>
        public FieldGoalShotTypeAssignedEvent(string fixtureId, int gameActionId, ShotType shotType, bool isFastBreak)
            : this(fixtureId, DateTime.UtcNow, gameActionId, shotType, isFastBreak)
        {
        }
    }
}
