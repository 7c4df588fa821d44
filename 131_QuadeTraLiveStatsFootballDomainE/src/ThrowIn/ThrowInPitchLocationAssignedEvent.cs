/*
 * A workflow step that sets the pitch location of an existing throw-in, named by its game action
 * id; the parameterless constructor leaves PitchLocation at its default until it is set.
 */
using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Events.ThrowIn
{
    [DataContract]
    public class ThrowInPitchLocationAssignedEvent : GameActionWorkflowStepEvent
    {
        [DataMember(Name = "pitchLocation")]
        public Location PitchLocation { get; set; }

        public ThrowInPitchLocationAssignedEvent()
        {
        }

        public ThrowInPitchLocationAssignedEvent(string fixtureId, DateTime utcEventTime, int gameActionId, Location pitchLocation)
            : base(fixtureId, utcEventTime, gameActionId)
        {
            PitchLocation = pitchLocation;
        }
    }
}
