/*
 * Records the player brought in for a substitution tied to a sanction, keyed by that
 * substitution's Guid; the player id is nullable and may be left null.
 */
using System;
using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Events.GameActions.Sanction;

[DataContract]
public class SanctionSubstitutedInPlayerSetEvent : VolleyballEvent
{
    [DataMember(Name = "substitutionId")]
    public Guid SubstitutionId { get; set; }

    [DataMember(Name = "substitutedInPlayerId")]
    public long? SubstitutedInPlayerId { get; set; }

    public SanctionSubstitutedInPlayerSetEvent()
    {
    }

    public SanctionSubstitutedInPlayerSetEvent(Guid substitutionId, long? substitutedInPlayerId)
    {
        SubstitutionId = substitutionId;
        SubstitutedInPlayerId = substitutedInPlayerId;
    }
}
