/*
 * Event describing changes to one substitution group, named by a Guid, for a team at a game time:
 * substitutions modified, substitutions added and ids of substitutions deleted. Each incoming
 * sequence is wrapped in a new ReadOnlySet when the event is built, so readers get set-typed
 * properties rather than the caller's enumerables.
 */
using System;
using System.Collections.Generic;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Domain.Events;

namespace QuadeTra.LiveStats.Basketball.Domain.Events.Substitutions
{
    public class SubstitutionGroupEditedEvent : Event
    {
        public Guid SubstitutionGroupId { get; }

        public TeamId TeamId { get; }

        public GameActionTimeInfo GameTime { get; }

        public ReadOnlySet<PlayerSubstitution> ModifiedSubstitutions { get; }

        public ReadOnlySet<PlayerSubstitution> AddedSubstitutions { get; }

        /// <summary>
        /// Deleted substitutions are named by int id only, while modified and added ones carry full
        /// PlayerSubstitution values.
        /// </summary>
        public ReadOnlySet<int> DeletedSubstitutionIds { get; }

        public SubstitutionGroupEditedEvent(
            string fixtureId,
            DateTime utcEventTime,
            Guid substitutionGroupId,
            TeamId teamId,
            GameActionTimeInfo gameTime,
            IEnumerable<PlayerSubstitution> modifiedSubstitutions,
            IEnumerable<PlayerSubstitution> addedSubstitutions,
            IEnumerable<int> deletedSubstitutionIds)
            : base(fixtureId, utcEventTime)
        {
            // No argument is checked here, unlike the inserted and registered group events, which
            // pass gameTime and the substitution array through Guard.
            SubstitutionGroupId = substitutionGroupId;
            TeamId = teamId;
            GameTime = gameTime;
            ModifiedSubstitutions = new ReadOnlySet<PlayerSubstitution>(modifiedSubstitutions);
            AddedSubstitutions = new ReadOnlySet<PlayerSubstitution>(addedSubstitutions);
            DeletedSubstitutionIds = new ReadOnlySet<int>(deletedSubstitutionIds);
        }

        /// <summary>
        /// Stamps DateTime.UtcNow; the other arguments keep the main constructor's order.
        /// </summary>
        public SubstitutionGroupEditedEvent(
            string fixtureId,
            Guid substitutionGroupId,
            TeamId teamId,
            GameActionTimeInfo gameTime,
            IEnumerable<PlayerSubstitution> modifiedSubstitutions,
            IEnumerable<PlayerSubstitution> addedSubstitutions,
            IEnumerable<int> deletedSubstitutionIds)
            : this(fixtureId, DateTime.UtcNow, substitutionGroupId, teamId, gameTime, modifiedSubstitutions,
                addedSubstitutions, deletedSubstitutionIds)
        {
        }
    }
}
