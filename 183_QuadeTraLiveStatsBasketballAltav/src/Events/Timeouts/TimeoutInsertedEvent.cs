/*
 * Describes a timeout inserted among existing game actions; the relative position and game action
 * id go to GameActionInsertedEvent. It carries the same game time, subtype, team and two settable
 * flags as the edited timeout event.
 */
using System;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.Events.Timeouts
{
    public class TimeoutInsertedEvent : GameActionInsertedEvent
    {
        public GameActionTimeInfo GameTime { get; }
        public ActionSubtype TimeoutType { get; }
        public TeamId TeamId { get; }

        public bool IsBloodRule { get; set; }
        public bool IsCallReview { get; set; }

        /// <summary>
        /// No argument is checked; after the base has taken the id and position, every value is
        /// stored as given.
        /// </summary>
        public TimeoutInsertedEvent(string fixtureId, DateTime utcEventTime, int gameActionId, GameActionRelativePosition position, GameActionTimeInfo gameTime, ActionSubtype timeoutType, TeamId teamId, bool isBloodRule, bool isCallReview) 
            : base(fixtureId, utcEventTime, gameActionId, position)
        {
            GameTime = gameTime;
            TimeoutType = timeoutType;
            TeamId = teamId;
            IsBloodRule = isBloodRule;
            IsCallReview = isCallReview;
        }

        public TimeoutInsertedEvent(string fixtureId, int gameActionId, GameActionRelativePosition position, GameActionTimeInfo gameTime, ActionSubtype timeoutType, TeamId teamId, bool isBloodRule, bool isCallReview)
            : this(fixtureId, DateTime.UtcNow, gameActionId, position, gameTime, timeoutType, teamId, isBloodRule, isCallReview)
        {
        }
    }
}
