/*
 * Tracks the no-rebound state of scoring actions and holds small lookup helpers for the match
 * aggregate. AllowReboundByNextAction scans one period's scoring containers and flags a shot when
 * the container after it is a foul or free throw whose foul subtype gives possession back to the
 * shooting team. Each flag raises a container update. IsNoReboundSituationAvailable reads the same
 * action log and the same subtype set to decide whether a no-rebound entry fits at a position.
 * Both depend on the fixture's ruleset, which is fetched per call from the ruleset provider.
 */
using QuadeTra.LiveStats.Aggregation;
using QuadeTra.LiveStats.Basketball.Aggregators.Common.Extensions;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.PeriodControl;
using static QuadeTra.LiveStats.Basketball.DataContracts.Extensions;
using QuadeTra.LiveStats.Basketball.Hubs.Extensions;
using QuadeTra.LiveStats.Basketball.Hubs.GameSetup.GameRules;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels.Foul;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels.Turnover;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ContainerViewModels;
using QuadeTra.LiveStats.Basketball.Hubs.Match.Calculators;
using QuadeTra.LiveStats.Basketball.PlayersOnCourtCalculator;
using QuadeTra.LiveStats.Basketball.Rulesets;
using QuadeTra.LiveStats.Basketball.Rulesets.Extensions;
using QuadeTra.LiveStats.Basketball.Rulesets.Rules.Actions.Fouls;
using QuadeTra.LiveStats.Basketball.Rulesets.Services;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.GameLifecycle;
using QuadeTra.LiveStats.Hubs.Game.Models;
using QuadeTra.LiveStats.Instrumentation;
using Microsoft.Extensions.Options;
using QuadeTra.Logging;

namespace QuadeTra.LiveStats.Basketball.Hubs.Match;

public sealed partial class MatchValue : AggregatedValueBase, IDisposable
{
    private static readonly ILogger _logger = LoggerManager.GetLogger(typeof(MatchValue));

    /// <summary>
    /// Returns early when the period is unknown or the fixture ruleset has no-rebound disabled.
    /// SkipWhile drops only the end-type containers at the head of the ordered sequence, and later
    /// ones pass through. The Where keeps only scoring containers that are not yet flagged, so a
    /// flag is never cleared here and a shot already flagged raises no second update.
    /// </summary>
    private void AllowReboundByNextAction(int? periodNumber, bool? isOvertime)
    {
        if (periodNumber == null || isOvertime == null)
        {
            return;
        }

        if (this._gameRulesetProvider.GetGameRuleset(FixtureId).Game.IsNoReboundEnabled == false)
        {
            return;
        }

        var containersToUpdate = _actionsLog.GetPeriodContainersOrderedByOrderNumber(
                periodNumber.Value,
                isOvertime.Value
            )
            .ToArray()
            .SkipWhile(
                c => c.Type.In(
                    ContainerType.PeriodEnd,
                    ContainerType.GameEnd,
                    ContainerType.EarlyGameEnd,
                    ContainerType.FinalBox
                )
            )
            .OfType<ScoringActionContainerViewModel>()
            .Where(c => c.IsNoReboundAllowedByNextAction == false);

        foreach (var scoringAction in containersToUpdate)
        {
            var actionContainer = _actionsLog.GetNextContainer<GameActionContainerViewModel>(scoringAction.Id);
            // A null Foul makes the comparison null rather than true, so a foul without details
            // never flags the shot. The foul case and the free throw case cannot both match one
            // container, so each shot raises at most one update per call.
            if (actionContainer is FoulContainerViewModel foulContainer &&
                foulContainer.Foul?.Subtype.In(this._foulSubtypesThatAwardsPossessionToShootingTeam) == true)
            {
                scoringAction.IsNoReboundAllowedByNextAction = true;
                RaiseContainerUpdated(scoringAction);
            }

            if (actionContainer is FreeThrowContainerViewModel freeThrowContainer &&
                freeThrowContainer.Foul?.Subtype.In(this._foulSubtypesThatAwardsPossessionToShootingTeam) == true)
            {
                scoringAction.IsNoReboundAllowedByNextAction = true;
                RaiseContainerUpdated(scoringAction);
            }
        }
    }

    /// <summary>
    /// Before uses the source container itself as the candidate. After uses the next container in
    /// the log, which may be null. For After, it returns true early when nothing follows, a period
    /// end follows, or a possession-awarding foul or free throw follows. Otherwise both orders fall
    /// through to the turnover test below. Example: After, where the next container is a team 1
    /// shot-clock turnover, gives true for team 1 and false for team 2.
    /// </summary>
    public bool IsNoReboundSituationAvailable(TeamIdDto teamId, GameActionRelativePositionDto position)
    {
        var positionSourceContainer = _actions.GetAction(position.GameActionId).Container;
        var positionContainer = position.Order == RelativeOrderDto.Before
            ? positionSourceContainer
            : _actionsLog.FindNextContainer<ActionContainerViewModel>(positionSourceContainer.Id);

        if (position.Order == RelativeOrderDto.After)
        {
            switch (positionContainer)
            {
                // Nothing after
                case null:
                // Nothing after in regulation
                case PeriodEndContainerViewModel:
                    return true;
                case FoulContainerViewModel foulContainer
                    when foulContainer.Foul?.Subtype.In(this._foulSubtypesThatAwardsPossessionToShootingTeam) == true:
                    return true;
                case FreeThrowContainerViewModel freeThrowContainer
                    when freeThrowContainer.Foul?.Subtype.In(this._foulSubtypesThatAwardsPossessionToShootingTeam) == true:
                    return true;
            }

            // If the previous action of the NR action is from an earlier period or overtime,
            // we know the NR action is the first action in a new period.
            if (positionSourceContainer.GameTime.Period.Number != positionContainer.GameTime.Period.Number ||
                positionSourceContainer.GameTime.Period.IsOvertime != positionContainer.GameTime.Period.IsOvertime)
            {
                return true;
            }
        }

        // A null container matches no pattern and yields false. Only 24-second or shot-clock
        // turnovers committed by the requested team qualify.
        return positionContainer is TurnoverContainerViewModel
        {
            Turnover:
            {
                Subtype: TurnoverSubtype.Sec24 or TurnoverSubtype.ShotClock, TeamId: var turnoverOffendingTeamId
            }
        }
               && turnoverOffendingTeamId == teamId;
    }

    public ActionContainerViewModel[] GetContainers()
    {
        return _actionsLog.GetContainers(false).ToArray();
    }

    #region IDisposable

    public void Dispose()
    {
        _bootstrapEvent?.Dispose();
    }

    #endregion

    /// <summary>
    /// Returns null when the role or id is missing, the team is not found, the role is neither
    /// Player nor TeamMember, or no person has the id. The cast gives both switch arms the common
    /// base type.
    /// </summary>
    private PersonViewModelBase GetPerson(TeamIdDto teamId, PersonRoleDto? role, long? personId)
    {
        return role == null || personId == null
            ? null
            : role switch
            {
                PersonRoleDto.Player => (PersonViewModelBase) GetTeam(teamId)
                    ?.Players
                    .FirstOrDefault(x => x.Id == personId),
                PersonRoleDto.TeamMember => GetTeam(teamId)
                    ?.Members
                    .FirstOrDefault(x => x.Id == personId),
                _ => null
            };
    }

    /// <summary>
    /// Fouls are hidden only when fighting fouls are enabled and set to be hidden individually. The
    /// foul must then either have one of the configured fighting subtypes or carry a source foul
    /// id. Any other combination leaves the foul visible.
    /// </summary>
    private bool ShouldFoulBeVisible(ActionSubtypeDto subtype, int? sourceFoulId)
    {
        var fightingFoulRules = this._gameRulesetProvider.GetGameRuleset(this.FixtureId).FightingFoul;
        if (fightingFoulRules.FightingFoulEnabled && fightingFoulRules.HideIndividualFightingFouls)
        {
            if (fightingFoulRules.FightingFoulTypes.Value.Select(x => x.ToActionSubtype()).Contains(subtype)
                || sourceFoulId != null)
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Callers that already hold the ruleset can pass it to skip the provider lookup. The
    /// calculator's first item goes to team 1 and its second to team 2.
    /// </summary>
    private void UpdateTotalFreeThrowsSuggestion(FightingFoulContainerViewModel fightingFoulContainer,
        IGameRuleset ruleset = null)
    {
        ruleset ??= this._gameRulesetProvider.GetGameRuleset(this.FixtureId);

        var result = FightingFreeThrowsCountSuggestionCalculator.Calculate(fightingFoulContainer.FightingFoul, ruleset);
        fightingFoulContainer.Team1SuggestedFreeThrowsToBeShot = result.Item1;
        fightingFoulContainer.Team2SuggestedFreeThrowsToBeShot = result.Item2;
    }

    /// <summary>
    /// Only actions in the last regulation period count, with overtime excluded. Example: with
    /// NumberOfPeriods 4, an action in period 4 at 1:59 gives true. An action at exactly 2:00 does
    /// not count, and neither does an action in overtime or one with no recorded time.
    /// </summary>
    private bool IsInFinalTwoMinutes()
    {
        var lastPeriodNumber = this._gameRules.NumberOfPeriods;

        return this._actions.GetActions<ActionViewModel>().Any(
            x => x.InGameTime != null && x.InGameTime.IsPeriodNumber(lastPeriodNumber, false) &&
                 x.InGameTime.PeriodTime.Time is { } periodTime && periodTime < TimeSpan.FromMinutes(2));
    }
}
