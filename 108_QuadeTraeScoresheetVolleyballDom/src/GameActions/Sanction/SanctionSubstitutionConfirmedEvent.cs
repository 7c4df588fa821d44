/*
 * Records that the sanction-related substitution with the given Guid was confirmed; no other data
 * is carried.
 */
using System;
using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Events.GameActions.Sanction;

[DataContract]
public class SanctionSubstitutionConfirmedEvent : VolleyballEvent
{
    [DataMember(Name = "substitutionId")]
    public Guid SubstitutionId { get; set; }

    public SanctionSubstitutionConfirmedEvent()
    {
    }

    public SanctionSubstitutionConfirmedEvent(Guid substitutionId)
    {
        SubstitutionId = substitutionId;
    }
}
