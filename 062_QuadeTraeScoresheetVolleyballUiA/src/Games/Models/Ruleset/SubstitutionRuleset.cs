/*
 * Substitution rules of a ruleset: whether substitutions are on, how many each set allows, and
 * whether an exceptional substitution is permitted after medical assistance or after a
 * disqualification.
 */
using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.Ruleset;

[DataContract]
public class SubstitutionRuleset
{
    [DataMember(Name = "substitutionsAllowedPerSet")]
    public int SubstitutionsAllowedPerSet { get; set; }

    [DataMember(Name = "areSubstitutionsEnabled")]
    public bool AreSubstitutionsEnabled { get; set; }

    [DataMember(Name = "isExceptionalSubstitutionAllowedAfterMedicalAssistance")]
    public bool IsExceptionalSubstitutionAllowedAfterMedicalAssistance { get; set; }

    [DataMember(Name = "isExceptionalSubstitutionAllowedAfterDisqualification")]
    public bool IsExceptionalSubstitutionAllowedAfterDisqualification { get; set; }
}
