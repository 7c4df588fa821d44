using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Events
{
    /// <summary>
    /// An action removed from the log. Raised as it is for actions without a delete event of
    /// their own.
    /// </summary>
    [DataContract]
    public class GameActionDeletedEvent : GameActionEvent
    {
        [DataMember(Name = "deletedTimeUtc")]
        public DateTime DeletedTimeUtc { get; set; }

        public GameActionDeletedEvent()
        {
        }

        public GameActionDeletedEvent(string fixtureId, DateTime utcEventTime, DateTime deletedTimeUtc, int gameActionId)
            : base(fixtureId, utcEventTime, gameActionId)
        {
            DeletedTimeUtc = deletedTimeUtc;
        }
    }
}
