/*
 * Serializable record that a goal was registered; the full constructor forwards fixture, action
 * and timing data to the base registration event and keeps only the team locally.
 */
using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Events.Goals
{
    [DataContract]
    public class GoalAddedEvent : GameActionRegistrationEvent
    {
        /// <summary>
        /// Serialized under the key "goalForTeam", unlike the "goalForTeamId" key used by the goal
        /// edit and insert events.
        /// </summary>
        [DataMember(Name = "goalForTeam")]
        public TeamId GoalForTeam { get; set; }
        
        public GoalAddedEvent()
        { }

        public GoalAddedEvent(string fixtureId, DateTime utcEventTime, int gameActionId, GameTime gameTime, DateTime actualTimeUtc, TeamId goalForTeam)
            : base(fixtureId, utcEventTime, gameActionId, gameTime, actualTimeUtc)
        {
            GoalForTeam = goalForTeam;
        }
    }
}
