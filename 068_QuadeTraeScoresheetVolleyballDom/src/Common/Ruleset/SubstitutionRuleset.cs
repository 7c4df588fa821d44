using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Shared.Common.Ruleset;

/// <summary>
/// A positive per-set limit has no effect unless AreSubstitutionsEnabled is also true; the two
/// exceptional flags apply only once that limit is exceeded.
/// </summary>
[DataContract]
public class SubstitutionRuleset
{
    /// <summary>
    /// Defines how many substitutions can be carried out each set.
    /// </summary>
    [DataMember(Name = "substitutionsAllowedPerSet")]
    public int SubstitutionsAllowedPerSet { get; set; }

    /// <summary>
    /// Defines whether substitutions are enabled.
    /// </summary>
    [DataMember(Name = "areSubstitutionsEnabled")]
    public bool AreSubstitutionsEnabled { get; set; }

    /// <summary>
    /// Defines whether exceptional substitution can be carried out after medical assistance
    /// when substitution limit is exceeded.
    /// </summary>
    [DataMember(Name = "isExceptionalSubstitutionAllowedAfterMedicalAssistance")]
    public bool IsExceptionalSubstitutionAllowedAfterMedicalAssistance { get; set; }

    /// <summary>
    /// Defines whether exceptional substitution can be carried out after disqualification
    /// when substitution limit is exceeded.
    /// </summary>
    [DataMember(Name = "isExceptionalSubstitutionAllowedAfterDisqualification")]
    public bool IsExceptionalSubstitutionAllowedAfterDisqualification { get; set; }
}
