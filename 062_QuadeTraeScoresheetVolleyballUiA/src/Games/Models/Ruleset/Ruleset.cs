/*
 * Complete game ruleset that a Setup carries: league, discipline, coin-toss and first-server
 * options, set count and several feature switches, plus nested rule groups for players, points,
 * sanctions, substitutions, timeouts and challenges. Each nested group is its own contract
 * serialized under its own camelCase key, so a client reads, for example,
 * ruleset.point.pointsToWinTiebreak.
 */
using System.Runtime.Serialization;
using QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.Ruleset.Timeout;

namespace QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.Ruleset;

[DataContract]
public class Ruleset
{
    [DataMember(Name = "league")]
    public VolleyballLeague League { get; set; }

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
    /// A list, so several manual timeout kinds can be configured, each entry carrying its own type,
    /// duration and count; the periodic timeout below is a single object.
    /// </summary>
    [DataMember(Name = "manualTimeouts")]
    public List<ManualTimeoutRuleset> ManualTimeouts { get; set; }

    [DataMember(Name = "periodicTimeout")]
    public PeriodicTimeoutRuleset PeriodicTimeout { get; set; }
    
    [DataMember(Name = "challenge")]
    public ChallengeRuleset  Challenge {get;set;}
}
