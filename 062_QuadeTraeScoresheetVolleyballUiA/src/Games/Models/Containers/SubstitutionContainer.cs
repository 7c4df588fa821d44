/*
 * Holds a batch of substitution items; the list is not initialized, so it is null until assigned.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.ActionLogging;

namespace QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.Containers;

public class SubstitutionContainer : ActionContainerBase
{
    [DataMember(Name = "substitutions")]
    public List<SubstitutionItem> Substitutions { get; set; }
}
