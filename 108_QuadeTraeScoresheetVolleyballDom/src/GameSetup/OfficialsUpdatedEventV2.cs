/*
 * Event that carries officials using the Shared.GameSetup Official type. Unlike
 * OfficialsUpdatedEvent, its parameterless constructor starts with an empty list, not null.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameSetup;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Events.GameSetup;

[DataContract]
public class OfficialsUpdatedEventV2 : VolleyballEvent
{
    [DataMember(Name = "officials")] public List<Official> Officials { get; set; }

    public OfficialsUpdatedEventV2()
    {
        Officials = new List<Official>();
    }

    public OfficialsUpdatedEventV2(List<Official> officials)
    {
        Officials = officials;
    }
}
