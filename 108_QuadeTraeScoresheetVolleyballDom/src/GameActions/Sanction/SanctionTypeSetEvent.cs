/*
 * Records the type chosen for a sanction; the type is not nullable, so the empty constructor
 * leaves it at its default value.
 */
using System.Runtime.Serialization;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameActions.Sanction;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Events.GameActions.Sanction;

[DataContract]
public class SanctionTypeSetEvent : VolleyballEvent
{
    [DataMember(Name = "sanctionType")]
    public SanctionType SanctionType { get; set; }

    public SanctionTypeSetEvent()
    {
    }

    public SanctionTypeSetEvent(SanctionType sanctionType)
    {
        SanctionType = sanctionType;
    }
}
