/*
 * Describes an edit to a timeout game action, identified by the game action id held in
 * GameActionEvent. Game time, timeout subtype and team are fixed at construction. The blood-rule
 * and call-review flags have public setters. The shorter constructor fills the event time with
 * DateTime.UtcNow.
 */
using System;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.Events.Timeouts
{
    public class TimeoutEditedEvent : GameActionEvent
    {
        public GameActionTimeInfo GameTime { get; }
        public ActionSubtype TimeoutType { get; }
        public TeamId TeamId { get; }

        /// <summary>
        /// These two flags can be changed after construction, unlike the three properties above.
        /// </summary>
        public bool IsBloodRule { get; set; }
        public bool IsCallReview { get; set; }

        public TimeoutEditedEvent(
            string fixtureId, 
            DateTime utcEventTime, 
            int gameActionId, 
            GameActionTimeInfo gameTime, 
            ActionSubtype timeoutType, 
            TeamId teamId, 
            bool isBloodRule, 
            bool isCallReview) 
            : base(fixtureId, utcEventTime, gameActionId)
        {
            GameTime = gameTime;
            TimeoutType = timeoutType;
            TeamId = teamId;
            IsBloodRule = isBloodRule;
            IsCallReview = isCallReview;
        }

        public TimeoutEditedEvent(
            string fixtureId, 
            int gameActionId,
            GameActionTimeInfo gameTime, 
            ActionSubtype timeoutType, 
            TeamId teamId,
            bool isBloodRule,
            bool isCallReview)
            : this(fixtureId, DateTime.UtcNow, gameActionId, gameTime, timeoutType, teamId, isBloodRule, isCallReview)
        {
        }
    }
}
