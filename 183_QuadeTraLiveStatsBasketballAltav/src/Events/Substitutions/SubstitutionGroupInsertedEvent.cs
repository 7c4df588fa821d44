/*
 * Describes a substitution group inserted at a position relative to other game actions, for one
 * team and game time. Guard checks the game time for null and the substitution array for emptiness
 * before any property is set. The optional next group id defaults to null and is the last
 * parameter of both constructors, so callers can leave it out.
 */
using System;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Domain.Events;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.Events.Substitutions
{
    public class SubstitutionGroupInsertedEvent : Event
    {
        public GameActionRelativePosition Position { get; }
        public GameActionTimeInfo GameTime { get; }
        public TeamId TeamId { get; }
        public Guid SubstitutionGroupId { get; }
        public Guid? NextSubstitutionGroupId { get; }
        /// <summary>
        /// The array is kept by reference rather than copied into a ReadOnlySet, unlike the edited
        /// event.
        /// </summary>
        public PlayerSubstitution[] PlayerSubstitutions { get; }

        public SubstitutionGroupInsertedEvent(
            string fixtureId,
            DateTime utcEventTime,
            GameActionRelativePosition position,
            GameActionTimeInfo gameTime,
            TeamId teamId,
            Guid substitutionGroupId,
            PlayerSubstitution[] playerSubstitutions,
            Guid? nextSubstitutionGroupId = null
            ) : base(fixtureId, utcEventTime)
        {
            Guard.ArgumentNotNull(gameTime, nameof(gameTime));
            Guard.ArgumentNotEmpty(playerSubstitutions, nameof(playerSubstitutions));

            Position = position;
            GameTime = gameTime;
            TeamId = teamId;
            SubstitutionGroupId = substitutionGroupId;
            PlayerSubstitutions = playerSubstitutions;
            NextSubstitutionGroupId = nextSubstitutionGroupId;
        }

        /// <summary>
        /// Passes DateTime.UtcNow as the event time and forwards every other argument unchanged.
        /// </summary>
        public SubstitutionGroupInsertedEvent(
            string fixtureId,
            GameActionRelativePosition position,
            GameActionTimeInfo gameTime,
            TeamId teamId,
            Guid substitutionGroupId,
            PlayerSubstitution[] playerSubstitutions,
            Guid? nextSubstitutionGroupId = null
        )
            :
            this(fixtureId, DateTime.UtcNow, position, gameTime, teamId, substitutionGroupId, playerSubstitutions, nextSubstitutionGroupId)
        {
        }
    }
}
