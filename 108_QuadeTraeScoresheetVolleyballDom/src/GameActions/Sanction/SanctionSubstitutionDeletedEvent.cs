/*
 * Records that the sanction-related substitution with the given Guid was deleted; only its id is
 * carried.
 */
using System;
using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Events.GameActions.Sanction;

[DataContract]
public class SanctionSubstitutionDeletedEvent : VolleyballEvent
{
    [DataMember(Name = "substitutionId")]
    public Guid SubstitutionId { get; set; }

    public SanctionSubstitutionDeletedEvent()
    {
    }

    public SanctionSubstitutionDeletedEvent(Guid substitutionId)
    {
        SubstitutionId = substitutionId;
    }
}
