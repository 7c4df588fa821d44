/*
 * Records that a sanction-related substitution with the given Guid was inserted; nothing but the
 * id is carried.
 */
using System;
using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Events.GameActions.Sanction;

[DataContract]
public class SanctionSubstitutionInsertedEvent : VolleyballEvent
{
    [DataMember(Name = "substitutionId")]
    public Guid SubstitutionId { get; set; }

    public SanctionSubstitutionInsertedEvent()
    {
    }

    public SanctionSubstitutionInsertedEvent(Guid substitutionId)
    {
        SubstitutionId = substitutionId;
    }
}
