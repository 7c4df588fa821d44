/*
 * Describes a substitution group registered for one team at a game time, without the relative
 * position or next group id of the inserted event. The same two Guard checks run first: the game
 * time is checked for null and the substitutions for emptiness. The shorter constructor uses
 * DateTime.UtcNow as the event time.
 */
using System;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Domain.Events;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.Events.Substitutions
{
    public class SubstitutionGroupRegisteredEvent : Event
    {
        public GameActionTimeInfo GameTime { get; }
        public TeamId TeamId { get; }
        public Guid SubstitutionGroupId { get; }
        /// <summary>
        /// Stored as the same array instance the caller passed.
        /// </summary>
        public PlayerSubstitution[] PlayerSubstitutions { get; }

        public SubstitutionGroupRegisteredEvent(
            string fixtureId,
            DateTime utcEventTime,
            GameActionTimeInfo gameTime,
            TeamId teamId,
            Guid substitutionGroupId,
            PlayerSubstitution[] playerSubstitutions
            ) : base(fixtureId, utcEventTime)
        {
            Guard.ArgumentNotNull(gameTime, nameof(gameTime));
            Guard.ArgumentNotEmpty(playerSubstitutions, nameof(playerSubstitutions));

            GameTime = gameTime;
            TeamId = teamId;
            SubstitutionGroupId = substitutionGroupId;
            PlayerSubstitutions = playerSubstitutions;
        }

        public SubstitutionGroupRegisteredEvent(
            string fixtureId,
            GameActionTimeInfo gameTime,
            TeamId teamId,
            Guid substitutionGroupId,
            PlayerSubstitution[] playerSubstitutions
        )
            :
            this(fixtureId, DateTime.UtcNow, gameTime, teamId, substitutionGroupId, playerSubstitutions)
        {
        }
    }
}
