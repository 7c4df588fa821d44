/*
 * Base for newly registered shots, storing game time, team, result and the second-chance and
 * points-from-turnover flags. Its protected constructor is reached through subclasses such as
 * FieldGoalRegisteredEvent and FreeThrowRegisteredEvent, and it guards gameTime before assigning.
 * Player and fast-break data are left to the subclasses.
 */
using System;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Domain.Events;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.Events.Shots
{
    public class ShotRegisteredEvent : GameActionEvent
    {
        public GameActionTimeInfo GameTime { get; }

        public TeamId TeamId { get; }

        public bool Succeeded { get; }

        public bool SecondChancePoints { get; }

        public bool PointsFromTurnover { get; }

        protected ShotRegisteredEvent(string fixtureId, DateTime utcEventTime, int gameActionId, GameActionTimeInfo gameTime, TeamId teamId, bool succeeded,
            bool secondChancePoints, bool pointsFromTurnover)
            : base(fixtureId, utcEventTime, gameActionId)
        {
            Guard.ArgumentNotNull(gameTime, nameof(gameTime));

            GameTime = gameTime;
            TeamId = teamId;
            Succeeded = succeeded;
            SecondChancePoints = secondChancePoints;
            PointsFromTurnover = pointsFromTurnover;
        }
    }
}
