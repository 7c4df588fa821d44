/*
 * Event that carries a list of officials using the Official type from the Obsoletes namespace. The
 * parameterless constructor leaves the list null.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameSetup.Obsoletes;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Events.GameSetup;

[DataContract]
public class OfficialsUpdatedEvent : VolleyballEvent
{
    [DataMember(Name = "officials")] public List<Official> Officials { get; set; }

    public OfficialsUpdatedEvent() { }

    public OfficialsUpdatedEvent(List<Official> officials)
    {
        Officials = officials;
    }
}
