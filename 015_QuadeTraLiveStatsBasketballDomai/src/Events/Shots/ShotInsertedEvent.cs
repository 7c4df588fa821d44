/*
 * Abstract base for inserted shots, used by FieldGoalInsertedEvent and FreeThrowInsertedEvent: it
 * keeps game time, team, optional player, result and three scoring flags, and hands fixture id,
 * time, action id and relative position to GameActionInsertedEvent.
 */
using System;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Domain.Events;

namespace QuadeTra.LiveStats.Basketball.Domain.Events.Shots
{
    public abstract class ShotInsertedEvent : GameActionInsertedEvent
    {
        public GameActionTimeInfo GameTime { get; }
        
        public TeamId TeamId { get; }

        public int? PlayerId { get; }
        
        public bool Succeeded { get; }

        public bool SecondChancePoints { get; }

        public bool IsFastBreak { get; }

        public bool PointsFromTurnover { get; }

        /// <summary>
        /// Protected, so only subclasses build it; its gameTime check runs before any subclass
        /// constructor body, and the subclasses' own gameTime checks follow it.
        /// </summary>
        protected ShotInsertedEvent(
            string fixtureId,
            DateTime utcEventTime,
            int gameActionId,
            GameActionRelativePosition position,
            GameActionTimeInfo gameTime,
            TeamId teamId, 
            int? playerId, 
            bool succeeded, 
            bool secondChancePoints,
            bool isFastBreak,
            bool pointsFromTurnover)
            : base(fixtureId, utcEventTime, gameActionId, position)
        {
            Guard.ArgumentNotNull(gameTime, nameof(gameTime));
            GameTime = gameTime;
            TeamId = teamId;
            Succeeded = succeeded;
            PlayerId = playerId;
            SecondChancePoints = secondChancePoints;
            IsFastBreak = isFastBreak;
            PointsFromTurnover = pointsFromTurnover;
        }
    }
}
