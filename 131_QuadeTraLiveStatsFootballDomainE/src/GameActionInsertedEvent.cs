/*
 * Base of every inserted-action event. It holds the insert time, the game time the new action gets
 * and its place in the log beside another action.
 */
using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Events
{
    /// <summary>
    /// A new action put into the log before or after an existing one.
    /// </summary>
    [DataContract]
    public abstract class GameActionInsertedEvent : GameActionEvent
    {
        [DataMember(Name = "insertTimeUtc")]
        public DateTime InsertTimeUtc { get; set; }

        [DataMember(Name = "gameTime")]
        public GameTime GameTime { get; set; }

        /// <summary>
        /// The GameActionId inside this object names the neighbouring action, not the inserted one,
        /// which is the inherited GameActionId.
        /// </summary>
        [DataMember(Name = "gameActionRelativePosition")]
        public GameActionRelativePosition GameActionRelativePosition { get; set; }

        protected GameActionInsertedEvent()
        {
        }

        /// <summary>
        /// The base sets the fixture, event time and action id first; this constructor then sets
        /// the three fields of its own.
        /// </summary>
        protected GameActionInsertedEvent(string fixtureId, DateTime utcEventTime, int gameActionId,
            DateTime insertTimeUtc, GameTime gameTime, GameActionRelativePosition gameActionRelativePosition)
            : base(fixtureId, utcEventTime, gameActionId)
        {
            InsertTimeUtc = insertTimeUtc;
            GameTime = gameTime;
            GameActionRelativePosition = gameActionRelativePosition;
        }
    }
}
