/*
 * ShotInsertedEvent for a field goal, adding a court location and a shot type to the shot data
 * held by the base. The main constructor hands position, game time, team, player, result and the
 * three scoring flags to ShotInsertedEvent in that class's own parameter order, so playerId moves
 * ahead of succeeded. The second constructor stamps DateTime.UtcNow and defaults all three flags
 * to false.
 */
using System;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Domain.Events;

namespace QuadeTra.LiveStats.Basketball.Domain.Events.Shots
{
    public class FieldGoalInsertedEvent : ShotInsertedEvent
    {
        public CourtLocationInfo Location { get; }

        public ShotType ShotType { get; }

        public FieldGoalInsertedEvent(
            string fixtureId, 
            DateTime utcEventTime, 
            int gameActionId, 
            GameActionRelativePosition position, 
            GameActionTimeInfo gameTime,
            TeamId teamId, 
            bool succeeded, 
            CourtLocationInfo location, 
            int? playerId,
            ShotType shotType, 
            bool secondChancePoints, 
            bool isFastBreak,
            bool pointsFromTurnover = false)
            : base(fixtureId, utcEventTime, gameActionId, position, gameTime, teamId, playerId, succeeded, secondChancePoints, isFastBreak, pointsFromTurnover)
        {
            // ShotInsertedEvent's constructor runs before this body and has already applied the
            // same check to gameTime, so only the location check is new here.
            Guard.ArgumentNotNull(gameTime, nameof(gameTime));
            Guard.ArgumentNotNull(location, nameof(location));
            Location = location;
            ShotType = shotType;
        }

        /// <summary>
        /// Unlike the main constructor, secondChancePoints and isFastBreak are optional here, so a
        /// call may give only the shot type after playerId.
        /// </summary>
        public FieldGoalInsertedEvent(
            string fixtureId,
            int gameActionId,
            GameActionRelativePosition position,
            GameActionTimeInfo gameTime,
            TeamId teamId,
            bool succeeded,
            CourtLocationInfo location,
            int? playerId,
            ShotType shotType,
            bool secondChancePoints = false,
            bool isFastBreak = false,
            bool pointsFromTurnover = false)
            : this(fixtureId, DateTime.UtcNow, gameActionId, position, gameTime, teamId, succeeded, location, playerId, 
                shotType, secondChancePoints, isFastBreak, pointsFromTurnover)
        {
        }
    }
}
