using System;
using System.Collections.Generic;
using System.Linq;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.Extensions;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameActions;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameActions.Point;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Actions.Interfaces;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Models;

namespace QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Actions;

/// <summary>
/// A single point. The recorded winner can be overridden or reversed by later modifying actions.
/// </summary>
public sealed class PointAction : GameAction, IDisableableAction, IConfirmableGameAction
{
    public override ActionType Type => ActionType.Point;

    public TeamId WinnerTeamId { get; set; }

    /// <summary>
    /// The team that the point is ultimately award to.
    /// </summary>
    public TeamId AwardedTo => GetAwardedTo();

    /// <summary>
    /// Indicates whether the AwardedTo team is the reverse of the WinnerTeamId
    /// </summary>
    public bool IsReversed => ModifiedByActions.Count(x => x.Value == PointModification.Reversed) % 2 != 0;

    public OrderedDictionary<Guid, PointModification> ModifiedByActions { get; set; }
    public ActionType? ModifiedByActionType { get; set; }

    public Guid? RallyId { get; }

    public Guid? CreatedByActionId { get; set; }

    /// <summary>
    /// The rally id takes precedence over the creating action id when both are set.
    /// </summary>
    public Guid? ParentActionId => RallyId ?? CreatedByActionId;

    public Guid? DisabledByActionId { get; set; }

    public bool IsConfirmed { get; set; }

    /// <summary>
    /// Each point adds exactly one to the awarded team. For example, AwardedTo Two gives (0, 1).
    /// </summary>
    public Score ScoreDelta => AwardedTo == TeamId.TeamOne ? new Score(1, 0) : new Score(0, 1);

    public PointAction(Guid id, DateTime time, int gamesetNumber, Guid? rallyId) : base(id, time, gamesetNumber)
    {
        RallyId = rallyId;
        ModifiedByActions = new();
    }

    /// <summary>
    /// With no modifications, the recorded winner stands.
    /// </summary>
    private TeamId GetAwardedTo()
    {
        if (ModifiedByActions.Count == 0)
            return WinnerTeamId;

        // Only the latest entry (the ordered dictionary keeps insertion order) is inspected. Safe
        // because the empty case returned above.
        var pointModification = ModifiedByActions.LastOrDefault();

        var pointForTeam = pointModification.Value.ToTeamId();

        // A modification that names a team overrides the recorded winner outright, ignoring any
        // reversals.
        if (pointForTeam != null)
            return pointForTeam.Value;

        // Otherwise the parity of all Reverse entries decides whether the point flips to the other
        // team.
        return IsReversed ? WinnerTeamId.GetOppositeTeam() : WinnerTeamId;
    }
}
