/*
 * Holds medical-timeout injury entries; the list starts empty, so readers need no null check
 * unless it is reassigned.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.ActionLogging;

namespace QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.Containers;

[DataContract]
public class MedicalTimeoutContainer : ActionContainerBase
{
    [DataMember(Name = "injuries")]
    public List<SubstitutionItem> Injuries { get; set; } = [];
}
