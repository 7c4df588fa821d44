/*
 * Sanction rules of a ruleset: a cap on red cards and, per sanction kind, flags saying whether it
 * gives the opponent a point, whether its count restarts each set, and whether an expulsion ends
 * the game.
 */
using System.Runtime.Serialization;
using QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.ActionLogging;

namespace QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.Ruleset;

[DataContract]
public class SanctionRuleset
{
    [DataMember(Name = "maxNumberOfRedCards")]
    public int MaxNumberOfRedCards { get; set; }

    /// <summary>
    /// Flags come in two families by name, AssignPointToTheOpponentTeam and ResetForEachSet, and
    /// not every sanction kind has both: delay and player penalties have both, disqualification has
    /// only the point flag, improper request and player warning only the reset flag.
    /// </summary>
    [DataMember(Name = "isDelaySanctionAssignPointToTheOpponentTeam")]
    public bool IsDelaySanctionAssignPointToTheOpponentTeam {get;set;}
    [DataMember(Name = "isDelaySanctionResetForEachSet")]
    public bool IsDelaySanctionResetForEachSet { get; set; }
    [DataMember(Name = "isImproperRequestSanctionResetForEachSet")]
    public bool IsImproperRequestSanctionResetForEachSet {get;set;}
    [DataMember(Name = "isPlayerWarningSanctionResetForEachSet")]
    public bool IsPlayerWarningSanctionResetForEachSet { get; set; }
    [DataMember(Name = "isPlayerPenaltiesAssignPointToTheOpponentTeam")]
    public bool IsPlayerPenaltiesAssignPointToTheOpponentTeam {get;set;}
    [DataMember(Name = "isPlayerPenaltiesSanctionResetForEachSet")]
    public bool IsPlayerPenaltiesSanctionResetForEachSet { get; set; }
    [DataMember(Name = "isPlayerExpulsionSanctionAssignPointToTheOpponentTeam")]
    public bool IsPlayerExpulsionSanctionAssignPointToTheOpponentTeam { get; set; }
    [DataMember(Name = "isPlayerExpulsionSanctionForcefullyEndingGame")]
    public bool IsPlayerExpulsionSanctionForcefullyEndingGame { get; set; }
    [DataMember(Name = "isDisqualificationSanctionAssignPointToTheOpponentTeam")]
    public bool IsDisqualificationSanctionAssignPointToTheOpponentTeam {get;set;}
}
