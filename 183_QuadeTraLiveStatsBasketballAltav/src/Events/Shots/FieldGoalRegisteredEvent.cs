/*
 * Registers a new field goal by game time, team, result and court location. Player and shot type
 * are not part of this event. Shared shot fields go to ShotRegisteredEvent, and only the location
 * and a fast-break suggestion are kept here. Every flag defaults to false in both constructors.
 */
using System;
using QuadeTra.LiveStats.Core;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.Events.Shots
{
    public class FieldGoalRegisteredEvent : ShotRegisteredEvent
    {
        public CourtLocationInfo Location { get; }

        /// <summary>
        /// This is a suggestion flag, separate from the IsFastBreak stored by the edit and
        /// shot-type events.
        /// </summary>
        public bool FastBreakSuggested { get; }

        public FieldGoalRegisteredEvent(string fixtureId, DateTime utcEventTime, int gameActionId, GameActionTimeInfo gameTime, TeamId teamId, bool succeeded,
            CourtLocationInfo location, bool secondChancePoints = false, bool fastBreakSuggested = false, bool pointsFromTurnover = false)
            : base(fixtureId, utcEventTime, gameActionId, gameTime, teamId, succeeded, secondChancePoints, pointsFromTurnover)
        {
            // These checks run after the base constructor, which has already guarded and stored
            // gameTime.
            Guard.ArgumentNotNull(gameTime, nameof(gameTime));
            Guard.ArgumentNotNull(location, nameof(location));
            
            Location = location;
            FastBreakSuggested = fastBreakSuggested;
        }

        public FieldGoalRegisteredEvent(string fixtureId, int gameActionId, GameActionTimeInfo gameTime, TeamId teamId, bool succeeded,
            CourtLocationInfo location, bool secondChancePoints = false, bool fastBreakSuggested = false, bool pointsFromTurnover = false)
            : this(fixtureId, DateTime.UtcNow, gameActionId, gameTime, teamId, succeeded, location, secondChancePoints, fastBreakSuggested, pointsFromTurnover)
        {
        }
    }
}
