/*
 * Event registering a substitution group for a team at a game time, without the relative position
 * or next-group id of SubstitutionGroupInsertedEvent. gameTime and the substitution array go
 * through the same Guard calls before anything is stored, and the second constructor adds
 * DateTime.UtcNow as the event time.
 */
using System;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Domain.Events;

namespace QuadeTra.LiveStats.Basketball.Domain.Events.Substitutions
{
    public class SubstitutionGroupRegisteredEvent : Event
    {
        public GameActionTimeInfo GameTime { get; }

        public TeamId TeamId { get; }

        public Guid SubstitutionGroupId { get; }

        public PlayerSubstitution[] PlayerSubstitutions { get; }

        public SubstitutionGroupRegisteredEvent(
            string fixtureId,
            DateTime utcEventTime,
            GameActionTimeInfo gameTime,
            TeamId teamId,
            Guid substitutionGroupId,
            PlayerSubstitution[] playerSubstitutions) : base(fixtureId, utcEventTime)
        {
            Guard.ArgumentNotNull(gameTime, nameof(gameTime));
            Guard.ArgumentNotEmpty(playerSubstitutions, nameof(playerSubstitutions));
            GameTime = gameTime;
            TeamId = teamId;
            SubstitutionGroupId = substitutionGroupId;
            // Stores the caller's array reference itself, so the event and the caller share one
            // array.
            PlayerSubstitutions = playerSubstitutions;
        }

        public SubstitutionGroupRegisteredEvent(
            string fixtureId,
            GameActionTimeInfo gameTime,
            TeamId teamId,
            Guid substitutionGroupId,
            PlayerSubstitution[] playerSubstitutions)
            : this(fixtureId, DateTime.UtcNow, gameTime, teamId, substitutionGroupId, playerSubstitutions)
        {
        }
    }
}
