/*
 * Base for inserted shots, holding the data that field goals and free throws share: game time,
 * team, player, result and three scoring flags. Its constructor is protected, so in this code only
 * FieldGoalInsertedEvent and FreeThrowInsertedEvent create it. They forward the position on to
 * GameActionInsertedEvent. gameTime is guarded before the properties are assigned.
 */
using System;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Domain;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.Events.Shots
{
    public class ShotInsertedEvent : GameActionInsertedEvent
    {
        public GameActionTimeInfo GameTime { get; }

        public TeamId TeamId { get; }

        public int PlayerId { get; }

        public bool Succeeded { get; }

        public bool SecondChancePoints { get; }

        public bool IsFastBreak { get; }

        public bool PointsFromTurnover { get; }

        protected ShotInsertedEvent(string fixtureId, DateTime utcEventTime, int gameActionId, GameActionRelativePosition position, GameActionTimeInfo gameTime, TeamId teamId, int playerId, 
            bool succeeded, bool secondChancePoints, bool isFastBreak, bool pointsFromTurnover)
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
