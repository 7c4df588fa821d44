/*
 * Describes an edit to one team's substitution group, identified by a Guid, as three change sets:
 * modified substitutions, added substitutions and the ids of deleted ones. Each input sequence is
 * wrapped in a ReadOnlySet, and the game time is stored as given. No Guard checks run in this
 * constructor. The shorter constructor fills the event time with DateTime.UtcNow.
 */
using System;
using System.Collections.Generic;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Domain.Events;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.Events.Substitutions
{
    public class SubstitutionGroupEditedEvent : Event
    {
        public Guid SubstitutionGroupId { get; }
        public TeamId TeamId { get; }
        public GameActionTimeInfo GameTime { get; }
        public ReadOnlySet<PlayerSubstitution> ModifiedSubstitutions { get; }
        public ReadOnlySet<PlayerSubstitution> AddedSubstitutions { get; }
        /// <summary>
        /// Holds bare substitution ids, while the modified and added sets hold full
        /// PlayerSubstitution values with type and player.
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
            IEnumerable<int> deletedSubstitutionIds) : base(fixtureId, utcEventTime)
        {
            SubstitutionGroupId = substitutionGroupId;
            TeamId = teamId;
            GameTime = gameTime;
            // None of the three sequences is checked before it is wrapped, unlike the Guard checks
            // in the inserted and registered group events.
            ModifiedSubstitutions = new ReadOnlySet<PlayerSubstitution>(modifiedSubstitutions);
            AddedSubstitutions = new ReadOnlySet<PlayerSubstitution>(addedSubstitutions);
            DeletedSubstitutionIds = new ReadOnlySet<int>(deletedSubstitutionIds);
        }

        public SubstitutionGroupEditedEvent(
            string fixtureId,
            Guid substitutionGroupId,
            TeamId teamId,
            GameActionTimeInfo gameTime,
            IEnumerable<PlayerSubstitution> modifiedSubstitutions,
            IEnumerable<PlayerSubstitution> addedSubstitutions,
            IEnumerable<int> deletedSubstitutionIds) : this(
            fixtureId, 
            DateTime.UtcNow,
            substitutionGroupId, 
            teamId,
            gameTime, 
            modifiedSubstitutions, 
            addedSubstitutions, 
            deletedSubstitutionIds)
        {
        }
    }
}
