/*
 * ShotRegisteredEvent for a newly registered field goal, adding a court location and a
 * FastBreakSuggested flag; it has no player, shot type or relative position, unlike
 * FieldGoalInsertedEvent. Game time, team, result and the two scoring flags go to
 * ShotRegisteredEvent, and the second constructor only stamps DateTime.UtcNow.
 */
using System;
using QuadeTra.LiveStats.Basketball.Domain.Commands;
using QuadeTra.LiveStats.Core;

namespace QuadeTra.LiveStats.Basketball.Domain.Events.Shots
{
    public class FieldGoalRegisteredEvent : ShotRegisteredEvent
    {
        public CourtLocationInfo Location { get; }

        /// <summary>
        /// Declared here because ShotRegisteredEvent has no fast-break property, so this is the
        /// only place the value is kept.
        /// </summary>
        public bool FastBreakSuggested { get; }

        public FieldGoalRegisteredEvent(
            string fixtureId,
            DateTime utcEventTime,
            int gameActionId,
            GameActionTimeInfo gameTime,
            TeamId teamId,
            bool succeeded,
            CourtLocationInfo location,
            bool secondChancePoints = false,
            bool fastBreakSuggested = false,
            bool pointsFromTurnover = false)
            : base(fixtureId, utcEventTime, gameActionId, gameTime, teamId, succeeded, secondChancePoints, pointsFromTurnover)
        {
            // The gameTime check repeats the one the base constructor already ran; location is
            // checked only here.
            Guard.ArgumentNotNull(gameTime, nameof(gameTime));
            Guard.ArgumentNotNull(location, nameof(location));
            Location = location;
            FastBreakSuggested = fastBreakSuggested;
        }

        public FieldGoalRegisteredEvent(
            string fixtureId,
            int gameActionId,
            GameActionTimeInfo gameTime,
            TeamId teamId,
            bool succeeded,
            CourtLocationInfo location,
            bool secondChancePoints = false,
            bool fastBreakSuggested = false,
            bool pointsFromTurnover = false) : this(
            fixtureId, 
            DateTime.UtcNow, 
            gameActionId, 
            gameTime, 
            teamId,
            succeeded,
            location,
            secondChancePoints,
            fastBreakSuggested,
            pointsFromTurnover)
        {
        }
    }
}
