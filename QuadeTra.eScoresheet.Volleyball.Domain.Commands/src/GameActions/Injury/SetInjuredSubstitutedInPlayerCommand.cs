/*
 * Serializable command setting the player substituted in for an existing injury; a mirror command
 * carries the player substituted out under the same injury id.
 */
using System;
using System.Runtime.Serialization;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameActions.Substitution;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Commands.GameActions.Injury;

[DataContract]
public sealed class SetInjuredSubstitutedInPlayerCommand : VolleyballCommand
{
    [DataMember(Name = "injuryId")]
    public Guid InjuryId { get; set; }

    [DataMember(Name = "substitutionPlayer")]
    public SubstitutionPlayer SubstitutionPlayer { get; set; }
}
