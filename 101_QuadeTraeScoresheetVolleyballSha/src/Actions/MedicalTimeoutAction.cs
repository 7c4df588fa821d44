/*
 * Extends medical assistance into a medical timeout, fixing the type and tracking injury
 * substitutions and recovered players. Each team's substitution count is derived from Injuries
 * against the action's CourtState.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameActions;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameActions.MedicalAssistance;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameActions.Substitution;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Actions.Interfaces;

namespace QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Actions;

public sealed class MedicalTimeoutAction : MedicalAssistanceAction, IPlayerRecoverableAction
{
    public MedicalTimeoutAction(Guid id, DateTime time, int gamesetNumber, TeamId? team) : base(id, time, gamesetNumber, team)
    {
        Injuries = new List<SubstitutionItem>();
        RecoveredPlayers = new List<TeamPlayer>();
        MedicalAssistanceType = Domain.Shared.GameActions.MedicalAssistance.MedicalAssistanceType.MedicalTimeout;
    }

    public List<SubstitutionItem> Injuries { get; set; }
    public int TeamOneSubstitutionsMade => SubstitutionCount(Domain.Shared.TeamId.TeamOne);
    public int TeamTwoSubstitutionsMade => SubstitutionCount(Domain.Shared.TeamId.TeamTwo);
    public bool AreInjuredPlayersConfirmed { get; set; }

    public List<TeamPlayer> RecoveredPlayers { get; set; }

    /// <summary>
    /// An entry counts if it has no incoming player and its outgoing player is still on court. It
    /// also counts if its incoming player differs from the outgoing one. CourtState must be set
    /// when any entry lacks an incoming player. For example, team one entries (out 7, in 12), (out
    /// 4, no in, 4 on court) and (out 9, in 9) count 2.
    /// </summary>
    private int SubstitutionCount(TeamId teamId)
    {
        return Injuries.Count(x => x.TeamId == teamId &&
                                   ((x.PlayerInId == null && CourtState.IsPlayerOnCourt(x.PlayerOutId)) ||
                                    (x.PlayerInId != null &&
                                    x.PlayerInId != x.PlayerOutId))); // Player in or out but not both
    }
}
