/*
 * One substitution entry holding one or more player swaps across either team, plus recovered
 * players; per-team counts are derived from the swap list.
 */
using QuadeTra.eScoresheet.Volleyball.Domain.Shared;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameActions;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameActions.Substitution;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Actions.Interfaces;

namespace QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Actions;

public class SubstitutionAction : GameAction, IConfirmableGameAction, IPlayerRecoverableAction
{
    public List<SubstitutionItem> Substitutions { get; set; }

    /// <summary>
    /// Example: items for TeamOne, TeamOne and TeamTwo give 2 here and 1 below.
    /// </summary>
    public int TeamOneSubstitutionsMade => this.Substitutions.Count(x => x.TeamId == TeamId.TeamOne);

    public int TeamTwoSubstitutionsMade => this.Substitutions.Count(x => x.TeamId == TeamId.TeamTwo);

    public SubstitutionAction(Guid id, DateTime time, int gamesetNumber) : base(id, time, gamesetNumber)
    {
        Substitutions = [];
        RecoveredPlayers = [];
    }

    public override ActionType Type => ActionType.Substitution;
    public bool IsConfirmed { get; set; }
    /// <summary>
    /// Needs at least one swap, an incoming player on every swap, and confirmation; an empty list
    /// is never finished.
    /// </summary>
    public override bool IsWorkflowFinished => this.Substitutions.Any() && this.Substitutions.All(x => x.PlayerInId.HasValue) && this.IsConfirmed;
    public List<TeamPlayer> RecoveredPlayers { get; set; }
}
