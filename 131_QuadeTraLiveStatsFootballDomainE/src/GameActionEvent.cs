using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Events
{
    /// <summary>
    /// An event about one logged game action, named by its id.
    /// </summary>
    [DataContract]
    public abstract class GameActionEvent : Event
    {
        [DataMember(Name = "gameActionId")]
        public int GameActionId { get; set; }

        protected GameActionEvent()
        {
        }

        protected GameActionEvent(string fixtureId, DateTime utcEventTime, int gameActionId)
            : base(fixtureId, utcEventTime)
        {
            GameActionId = gameActionId;
        }
    }
}
