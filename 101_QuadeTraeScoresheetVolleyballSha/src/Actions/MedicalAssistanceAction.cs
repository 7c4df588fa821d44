/*
 * Records a medical assistance stoppage for an optional team, with its type, the serving team, a
 * duration and an optional end time. It counts as finished only when IsConfirmed is true.
 * MedicalTimeoutAction builds on it.
 */
using System;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameActions;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameActions.MedicalAssistance;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Actions.Interfaces;

namespace QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Actions;

public class MedicalAssistanceAction : GameAction, IConfirmableGameAction, IDurationGameAction
{
    public MedicalAssistanceAction(Guid id, DateTime time, int gamesetNumber, TeamId? teamId) : base(id, time, gamesetNumber)
    {
        TeamId = teamId;
    }

    public MedicalAssistanceType? MedicalAssistanceType { get; set; }

    public override ActionType Type => ActionType.MedicalAssistance;
    public bool IsConfirmed { get; set; }
    public override bool IsWorkflowFinished => IsConfirmed;
    public TeamId? Serving { get; set; }
    public TeamId? TeamId { get; set; }
    public TimeSpan Duration { get; set; }
    public DateTime? EndTime { get; set; }
}
