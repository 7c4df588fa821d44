using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Events
{
    /// <summary>
    /// A new action added at the end of the log, at the given game time.
    /// </summary>
    [DataContract]
    public abstract class GameActionRegistrationEvent : GameActionEvent
    {
        [DataMember(Name = "gameTime")]
        public GameTime GameTime { get; set; }

        [DataMember(Name = "actualTimeUtc")]
        public DateTime ActualTimeUtc { get; set; }

        protected GameActionRegistrationEvent()
        {
        }

        protected GameActionRegistrationEvent(string fixtureId, DateTime utcEventTime, int gameActionId,
            GameTime gameTime, DateTime actualTimeUtc)
            : base(fixtureId, utcEventTime, gameActionId)
        {
            GameTime = gameTime;
            ActualTimeUtc = actualTimeUtc;
        }
    }
}
