/*
 * Game-action event holding the edited details of the timeout with the given gameActionId: game
 * time, timeout subtype, team, and the blood-rule and call-review flags.
 */
using System;

namespace QuadeTra.LiveStats.Basketball.Domain.Events.Timeouts
{
    public class TimeoutEditedEvent : GameActionEvent
    {
        /// <summary>
        /// fixtureId, utcEventTime and gameActionId go to the GameActionEvent base, and the rest is
        /// stored here. The shorter constructor supplies DateTime.UtcNow as the event time.
        /// </summary>
        public TimeoutEditedEvent(string fixtureId,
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

        public TimeoutEditedEvent(string fixtureId,
                                  int gameActionId,
                                  GameActionTimeInfo gameTime,
                                  ActionSubtype timeoutType,
                                  TeamId teamId,
                                  bool isBloodRule,
                                  bool isCallReview)
            : this(fixtureId, DateTime.UtcNow, gameActionId, gameTime, timeoutType, teamId, isBloodRule, isCallReview)
        {
        }

        public GameActionTimeInfo GameTime { get; }
        public ActionSubtype TimeoutType { get; }
        public TeamId TeamId { get; }
        /// <summary>
        /// IsBloodRule and IsCallReview have public setters, so they can change after construction.
        /// GameTime, TimeoutType and TeamId cannot.
        /// </summary>
        public bool IsBloodRule { get; set; }
        public bool IsCallReview { get; set; }
    }
}
