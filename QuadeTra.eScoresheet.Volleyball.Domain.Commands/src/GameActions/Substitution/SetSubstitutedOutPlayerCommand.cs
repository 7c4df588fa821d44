/*
 * A data-contract volleyball command with the same four fields as the one for the player
 * substituted in, except that its substitution item id is a nullable Guid and may be left empty.
 */
using System;
using System.Runtime.Serialization;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Commands.GameActions.Substitution;

[DataContract]
public sealed class SetSubstitutedOutPlayerCommand : VolleyballCommand
{
    [DataMember(Name = "substitutionId")]
    public Guid SubstitutionId { get; set; }

    [DataMember(Name = "teamId")]
    public TeamId TeamId { get; set; }

    /// <summary>
    /// Nullable here, unlike in SetSubstitutedInPlayerCommand, so a command may name the
    /// substitution without one of its items.
    /// </summary>
    [DataMember(Name = "substitutionItemId")]
    public Guid? SubstitutionItemId { get; set; }

    [DataMember(Name = "playerId")]
    public long PlayerId { get; set; }
}
