/*
 * A shot registered at the end of the log for a team, with its pitch location.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Events.Shots
{
    [DataContract]
    public class ShotAddedEvent : GameActionRegistrationEvent
    {
        [DataMember(Name = "teamId")]
        public TeamId TeamId { get; set; }

        [DataMember(Name = "pitchLocation")]
        public Location PitchLocation { get; set; }
    }
}
