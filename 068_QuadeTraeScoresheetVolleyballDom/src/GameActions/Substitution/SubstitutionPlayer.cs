/*
 * Links a team player to a substitution item through SubstitutionItemId, which holds that
 * SubstitutionItem's Guid Id rather than the item itself. Neither constructor checks that the id
 * matches an existing item.
 */
using System;
using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameActions.Substitution
{
    [DataContract]
    public class SubstitutionPlayer
    {
        [DataMember(Name = "teamPlayer")]
        public TeamPlayer TeamPlayer { get; set; }

        [DataMember(Name = "substitutionItemId")]
        public Guid SubstitutionItemId { get; set; }

        public SubstitutionPlayer()
        {
        }

        public SubstitutionPlayer(TeamPlayer teamPlayer, Guid substitutionItemId)
        {
            this.TeamPlayer = teamPlayer;
            this.SubstitutionItemId = substitutionItemId;
        }
    }
}
