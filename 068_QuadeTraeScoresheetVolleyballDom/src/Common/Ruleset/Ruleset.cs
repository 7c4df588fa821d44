/*
 * Gathers a match's rule settings into one serializable object: top-level switches, the set count,
 * and nested player, point, sanction, substitution, timeout and challenge rules. DataMember names
 * fix the camelCase keys used when serialized. Equality is built from just three of these values,
 * listed in GetEqualityComponents.
 */
using System.Runtime.Serialization;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.Common.Ruleset.Timeout;
using QuadeTra.LiveStats.Core;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Shared.Common.Ruleset;

[DataContract]
public class Ruleset : Equatable
{
    [DataMember(Name = "disciplineType")]
    public VolleyballDiscipline DisciplineType { get; set; }

    [DataMember(Name = "coinTossConfiguration")]
    public CoinTossConfiguration CoinTossConfiguration { get; set; }

    [DataMember(Name = "isFirstServerIndicationEnabled")]
    public bool IsFirstServerIndicationEnabled { get; set; }

    [DataMember(Name = "isPlayerRotationEnabled")]
    public bool IsPlayerRotationEnabled { get; set; }

    [DataMember(Name = "isProtestCallerSelectionRequired")]
    public bool IsProtestCallerSelectionRequired { get; set; }

    [DataMember(Name = "numberOfSets")]
    public int NumberOfSets { get; set; }

    [DataMember(Name = "isSignoffEnabled")]
    public bool IsSignoffEnabled { get; set; }

    [DataMember(Name = "isCaptainSelectionEnabledForFirstSetOnly")]
    public bool IsCaptainSelectionEnabledForFirstSetOnly { get; set; }

    [DataMember(Name = "isRecoveryInterruptionEnabled")]
    public bool IsRecoveryInterruptionEnabled { get; set; }

    [DataMember(Name = "player")]
    public PlayerRuleset Player { get; set; }

    [DataMember(Name = "point")] 
    public PointRuleset Point { get; set; }

    [DataMember(Name = "sanction")] 
    public SanctionRuleset Sanction { get; set; }

    [DataMember(Name = "substitution")] 
    public SubstitutionRuleset Substitution { get; set; }

    /// <summary>
    /// Holds any number of manual timeout rules, one entry per type.
    /// </summary>
    [DataMember(Name = "manualTimeouts")]
    public List<ManualTimeoutRuleset> ManualTimeouts { get; set; }
    
    [DataMember(Name = "periodicTimeout")] 
    public PeriodicTimeoutRuleset PeriodicTimeout { get; set; }
    
    [DataMember(Name = "challenge")] 
    public ChallengeRuleset Challenge { get; set; }

    /// <summary>
    /// Yields only the set count and the two winning point totals, so two rulesets that differ only
    /// in discipline, timeouts, sanctions or switches give the same components.
    /// </summary>
    protected override IEnumerable<object> GetEqualityComponents()
    {
        yield return NumberOfSets;
        // Point is dereferenced without a check, so a Ruleset whose Point is null throws
        // NullReferenceException here.
        yield return Point.PointsToWinNormalSet;
        yield return Point.PointsToWinTiebreak;
    }
}
