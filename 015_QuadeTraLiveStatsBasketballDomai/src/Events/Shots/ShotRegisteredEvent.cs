/*
 * Abstract base for registered shots, used by FieldGoalRegisteredEvent and
 * FreeThrowRegisteredEvent: it keeps game time, team, result and two scoring flags, with no
 * player, position or fast-break field, which each subclass adds as it needs.
 */
using System;
using QuadeTra.LiveStats.Basketball.Domain.Commands;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Domain.Events;

namespace QuadeTra.LiveStats.Basketball.Domain.Events.Shots
{
    public abstract class ShotRegisteredEvent : GameActionEvent
    {
        public GameActionTimeInfo GameTime { get; }
        
        public TeamId TeamId { get; }
        
        public bool Succeeded { get; }

        public bool SecondChancePoints { get; }

        public bool PointsFromTurnover { get; }

        protected ShotRegisteredEvent(
            string fixtureId,
            DateTime utcEventTime,
            int gameActionId,
            GameActionTimeInfo gameTime,
            TeamId teamId,
            bool succeeded,
            bool secondChancePoints,
            bool pointsFromTurnover)
            : base(fixtureId, utcEventTime, gameActionId)
        {
            // Runs before any subclass constructor body, so subclasses get gameTime already
            // checked.
            Guard.ArgumentNotNull(gameTime, nameof(gameTime));
            GameTime = gameTime;
            TeamId = teamId;
            Succeeded = succeeded;
            SecondChancePoints = secondChancePoints;
            PointsFromTurnover = pointsFromTurnover;
        }
    }
}
