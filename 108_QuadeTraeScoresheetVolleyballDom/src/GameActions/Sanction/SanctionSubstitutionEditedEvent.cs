/*
 * Records that the sanction-related substitution with the given Guid was edited; the changes
 * themselves are not part of this event.
 */
using System;
using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Events.GameActions.Sanction;

[DataContract]
public class SanctionSubstitutionEditedEvent : VolleyballEvent
{
    [DataMember(Name = "substitutionId")]
    public Guid SubstitutionId { get; set; }

    public SanctionSubstitutionEditedEvent()
    {
    }

    public SanctionSubstitutionEditedEvent(Guid substitutionId)
    {
        SubstitutionId = substitutionId;
    }
}
