/*
 * Game-action event for a timeout inserted at a GameActionRelativePosition. It carries the same
 * timeout details as the edited event, plus that position.
 */
using System;

namespace QuadeTra.LiveStats.Basketball.Domain.Events.Timeouts
{
    public class TimeoutInsertedEvent : GameActionInsertedEvent
    {
        /// <summary>
        /// The position goes to the GameActionInsertedEvent base, along with the fixture id, event
        /// time and action id, so the base class holds where the timeout is placed. isBloodRule and
        /// isCallReview are adjacent bools, so swapping them still compiles.
        /// </summary>
        public TimeoutInsertedEvent(string fixtureId,
                                    DateTime utcEventTime,
                                    int gameActionId,
                                    GameActionRelativePosition position,
                                    GameActionTimeInfo gameTime,
                                    ActionSubtype timeoutType,
                                    TeamId teamId,
                                    bool isBloodRule,
                                    bool isCallReview)
            : base(fixtureId, utcEventTime, gameActionId, position)
        {
            GameTime = gameTime;
            TimeoutType = timeoutType;
            TeamId = teamId;
            IsBloodRule = isBloodRule;
            IsCallReview = isCallReview;
        }

        /// <summary>
        /// Convenience overload that stamps DateTime.UtcNow as the event time and forwards every
        /// other argument in the same order.
        /// </summary>
        public TimeoutInsertedEvent(string fixtureId,
                                    int gameActionId,
                                    GameActionRelativePosition position,
                                    GameActionTimeInfo gameTime,
                                    ActionSubtype timeoutType,
                                    TeamId teamId,
                                    bool isBloodRule,
                                    bool isCallReview)
            : this(fixtureId,
                   DateTime.UtcNow,
                   gameActionId,
                   position,
                   gameTime,
                   timeoutType,
                   teamId,
                   isBloodRule,
                   isCallReview)
        {
        }

        public GameActionTimeInfo GameTime { get; }
        public ActionSubtype TimeoutType { get; }
        public TeamId TeamId { get; }
        /// <summary>
        /// IsBloodRule and IsCallReview stay settable after construction; the other three
        /// properties are get-only.
        /// </summary>
        public bool IsBloodRule { get; set; }
        public bool IsCallReview { get; set; }
    }
}
