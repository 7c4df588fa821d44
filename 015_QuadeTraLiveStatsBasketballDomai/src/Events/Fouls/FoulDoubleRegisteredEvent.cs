/*
 * Event recording a foul game action as part of a double foul. It links the action to the first
 * foul's id and to a person id.
 */
using System;

namespace QuadeTra.LiveStats.Basketball.Domain.Events.Fouls
{
    public class FoulDoubleRegisteredEvent : GameActionEvent
    {
        public int FirstFoulId { get; }
        public int PersonId { get; }

        public FoulDoubleRegisteredEvent(string fixtureId, DateTime utcEventTime, int gameActionId, int firstFoulId, int personId)
            : base(fixtureId, utcEventTime, gameActionId)
        {
            FirstFoulId = firstFoulId;
            PersonId = personId;
        }

        /// <summary>
        /// Overload that stamps the event with DateTime.UtcNow.
        /// </summary>
        public FoulDoubleRegisteredEvent(string fixtureId, int gameActionId, int firstFoulId, int personId) : this(fixtureId,
            DateTime.UtcNow, gameActionId, firstFoulId, personId)
        { }
    }
}
