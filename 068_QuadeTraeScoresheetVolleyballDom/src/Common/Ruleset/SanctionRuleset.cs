using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.Domain.Shared.Common.Ruleset;

/// <summary>
/// Read by the sanction handling; the comments describe each flag's effect, but the enforcement
/// lives elsewhere.
/// </summary>
[DataContract]
public class SanctionRuleset
{
    /// <summary>
    /// Defines how many red cards can be given to a single team
    /// before the match gets forcefully ended.
    /// </summary>
    [DataMember(Name = "maxNumberOfRedCards")]
    public int MaxNumberOfRedCards { get; set; }

    /// <summary>
    /// Defines whether the delay sanction (yellow or red card)
    /// assigns a point to the opponent team.
    /// </summary>
    [DataMember(Name = "isDelaySanctionAssignPointToTheOpponentTeam")]
    public bool IsDelaySanctionAssignPointToTheOpponentTeam { get; set; }

    /// <summary>
    /// Defines whether the delay sanction (yellow or red card) resets
    /// for each new set.
    /// </summary>
    [DataMember(Name = "isDelaySanctionResetForEachSet")]
    public bool IsDelaySanctionResetForEachSet { get; set; }

    /// <summary>
    /// Defines whether the improper request sanction (yellow or red card)
    /// resets for each new set.
    /// </summary>
    [DataMember(Name = "isImproperRequestSanctionResetForEachSet")]
    public bool IsImproperRequestSanctionResetForEachSet { get; set; }

    /// <summary>
    /// Defines whether the player warning sanction (yellow or red card)
    /// resets for each new set.
    /// </summary>
    [DataMember(Name = "isPlayerWarningSanctionResetForEachSet")]
    public bool IsPlayerWarningSanctionResetForEachSet { get; set; }

    /// <summary>
    /// Defines whether the player penalties sanction (yellow, red and expulsion card)
    /// assigns a point to the opponent team.
    /// </summary>
    [DataMember(Name = "isPlayerPenaltiesAssignPointToTheOpponentTeam")]
    public bool IsPlayerPenaltiesAssignPointToTheOpponentTeam { get; set; }

    /// <summary>
    /// Defines whether the player penalties sanction (yellow, red and expulsion card)
    /// resets for each new set.
    /// </summary>
    [DataMember(Name = "isPlayerPenaltiesSanctionResetForEachSet")]
    public bool IsPlayerPenaltiesSanctionResetForEachSet { get; set; }

    /// <summary>
    /// Defines whether the player expulsion sanction assigns a point to the opponent team.
    /// </summary>
    [DataMember(Name = "isPlayerExpulsionSanctionAssignPointToTheOpponentTeam")]
    public bool IsPlayerExpulsionSanctionAssignPointToTheOpponentTeam { get; set; }

    /// <summary>
    /// Defines whether the player expulsion sanction (expulsion card)
    /// forcefully ends the match.
    /// </summary>
    [DataMember(Name = "isPlayerExpulsionSanctionForcefullyEndingGame")]
    public bool IsPlayerExpulsionSanctionForcefullyEndingGame { get; set; }

    /// <summary>
    /// Defines whether the player disqualification sanction assigns a point to the opponent team.
    /// </summary>
    [DataMember(Name = "isDisqualificationSanctionAssignPointToTheOpponentTeam")]
    public bool IsDisqualificationSanctionAssignPointToTheOpponentTeam { get; set; }
}
