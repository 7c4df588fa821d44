/*
 * Event placing a new substitution group for a team at a relative position among game actions,
 * with its game time, its group Guid, the substitutions in it and, optionally, the Guid of the
 * group that follows. gameTime goes to Guard.ArgumentNotNull and the array to
 * Guard.ArgumentNotEmpty before any value is stored.
 */
using System;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Domain.Events;

namespace QuadeTra.LiveStats.Basketball.Domain.Events.Substitutions
{
    public class SubstitutionGroupInsertedEvent : Event
    {
        public GameActionRelativePosition Position { get; }

        public GameActionTimeInfo GameTime { get; }

        public TeamId TeamId { get; }

        public Guid SubstitutionGroupId { get; }

        /// <summary>
        /// Null when no following group is given, which is the default in both constructors.
        /// </summary>
        public Guid? NextSubstitutionGroupId { get; }

        public PlayerSubstitution[] PlayerSubstitutions { get; }

        public SubstitutionGroupInsertedEvent(
            string fixtureId,
            DateTime utcEventTime,
            GameActionRelativePosition position,
            GameActionTimeInfo gameTime,
            TeamId teamId,
            Guid substitutionGroupId,
            PlayerSubstitution[] playerSubstitutions,
            Guid? nextSubstitutionGroupId = null)
            : base(fixtureId, utcEventTime)
        {
            Guard.ArgumentNotNull(gameTime, nameof(gameTime));
            Guard.ArgumentNotEmpty(playerSubstitutions, nameof(playerSubstitutions));
            Position = position;
            GameTime = gameTime;
            TeamId = teamId;
            SubstitutionGroupId = substitutionGroupId;
            // The array is stored as passed, not copied, so later changes the caller makes to its
            // elements show through PlayerSubstitutions.
            PlayerSubstitutions = playerSubstitutions;
            NextSubstitutionGroupId = nextSubstitutionGroupId;
        }

        public SubstitutionGroupInsertedEvent(
            string fixtureId,
            GameActionRelativePosition position,
            GameActionTimeInfo gameTime,
            TeamId teamId,
            Guid substitutionGroupId,
            PlayerSubstitution[] playerSubstitutions,
            Guid? nextSubstitutionGroupId = null)
            : this(fixtureId, DateTime.UtcNow, position, gameTime, teamId, substitutionGroupId, playerSubstitutions,
                nextSubstitutionGroupId)
        {
        }
    }
}
