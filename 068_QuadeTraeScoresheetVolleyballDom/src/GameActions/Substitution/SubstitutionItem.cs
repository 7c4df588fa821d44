/*
 * Describes one substitution for a team: the player going out and, optionally, the player coming
 * in, identified by a Guid.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Core;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameActions.Substitution
{
    [DataContract]
    public class SubstitutionItem : Equatable
    {
        [DataMember(Name = "id")]
        public Guid Id { get; set; }

        [DataMember(Name = "teamId")]
        public TeamId TeamId { get; set; }

        [DataMember(Name = "playerOutId")]
        public long PlayerOutId { get; set; }

        [DataMember(Name = "playerInId")]
        public long? PlayerInId { get; set; }

        public SubstitutionItem()
        {
        }

        public SubstitutionItem(Guid id, TeamId teamId)
        {
            this.Id = id;
            this.TeamId = teamId;
        }

        /// <summary>
        /// Leaves Id out, so two items with different ids but the same team, outgoing player and
        /// incoming player compare equal under the Equatable base.
        /// </summary>
        protected override IEnumerable<object> GetEqualityComponents()
        {
            yield return this.TeamId;
            yield return this.PlayerOutId;
            yield return this.PlayerInId;
        }
    }
}
