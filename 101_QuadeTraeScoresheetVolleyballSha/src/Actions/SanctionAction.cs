/*
 * A sanction log entry naming the team, an optional player and a type, with an optional outcome, a
 * substituted-in player and a linked parent action. It can change the score, and its workflow
 * finishes once it is confirmed.
 */
using QuadeTra.eScoresheet.Volleyball.Domain.Shared;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameActions;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameActions.Sanction;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Actions.Interfaces;

namespace QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Actions;

public class SanctionAction : GameAction, IScoreChangingGameAction, IConfirmableGameAction, IPlayerRecoverableAction
{
    public TeamId SanctionedTeamId { get; set; }
    public SanctionFor? SanctionFor { get; set; }
    public long? SanctionedPlayerId { get; set; }
    public SanctionType? SanctionType { get; set; }
    public SanctionOutcome? SanctionOutcome { get; set; }
    public long? SubstitutedInPlayerId { get; set; }
    public Guid? LinkedParentActionId { get; set; }
    public Guid SubstitutionId { get; set; }
    public bool IsConfirmed { get; set; }
    public List<TeamPlayer> RecoveredPlayers { get; set; }
    
    public override ActionType Type => ActionType.Sanction;
    public override bool IsWorkflowFinished => this.IsConfirmed;
    public PointAction Point { get; set; }

    public SanctionAction(Guid id, DateTime time, int gamesetNumber) : base(id, time, gamesetNumber)
    {
            // Starts with an empty recovered-player list, so callers can add to it without a null
            // check.
            RecoveredPlayers = new();
    }

    /// <summary>
    /// MemberwiseClone is shallow: the clone shares the same RecoveredPlayers list as the original,
    /// so adding to one affects the other.
    /// </summary>
    public SanctionAction Clone()
    {
        return (SanctionAction)MemberwiseClone();
    }
}
