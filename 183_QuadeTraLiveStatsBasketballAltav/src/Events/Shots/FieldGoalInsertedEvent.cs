/*
 * Inserts a field goal at a GameActionRelativePosition, adding court location and shot type to the
 * shot data kept by ShotInsertedEvent. The full constructor requires secondChancePoints and
 * isFastBreak. The shorter one defaults all three flags to false and stamps DateTime.UtcNow.
 */
using System;
using QuadeTra.LiveStats.Core;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.Events.Shots
{
    public class FieldGoalInsertedEvent : ShotInsertedEvent
    {
        public CourtLocationInfo Location { get; }

        public ShotType ShotType { get; }

        public FieldGoalInsertedEvent(string fixtureId, DateTime utcEventTime, int gameActionId, GameActionRelativePosition position, GameActionTimeInfo gameTime, TeamId teamId, bool succeeded, CourtLocationInfo location, int playerId, ShotType shotType, bool secondChancePoints, bool isFastBreak, bool pointsFromTurnover = false)
            : base(fixtureId, utcEventTime, gameActionId, position, gameTime, teamId, playerId, succeeded, secondChancePoints, isFastBreak, pointsFromTurnover)
        {
            // The base constructor has already run and guarded gameTime. Location is checked only
            // here, after the inherited properties are set.
            Guard.ArgumentNotNull(gameTime, nameof(gameTime));
            Guard.ArgumentNotNull(location, nameof(location));

            Location = location;
            ShotType = shotType;
        }

        public FieldGoalInsertedEvent(string fixtureId, int gameActionId, GameActionRelativePosition position, GameActionTimeInfo gameTime, 
            TeamId teamId, bool succeeded, CourtLocationInfo location, int playerId, ShotType shotType, bool secondChancePoints = false, 
            bool isFastBreak = false, bool pointsFromTurnover = false)
            : this(fixtureId, DateTime.UtcNow, gameActionId, position, gameTime, teamId, succeeded, location, playerId, shotType, secondChancePoints, isFastBreak, pointsFromTurnover)
        {
        }
    }
}
