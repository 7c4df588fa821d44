/*
 * Decides whether a successful score counts as a fast break. It keeps the team that last gained
 * possession, the period clock time when it did, and the id of the action that set it.
 * TrackBallPossession updates that state and SetPeriodStart resets it for every period after the
 * first; the IsFastBreak overloads then measure a score against it. The period clock counts down,
 * so elapsed time is the start minus the score time.
 */
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ContainerViewModels;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Utils.Extensions;

namespace QuadeTra.LiveStats.Basketball.Hubs.Match.FastBreak;

public class FastBreakTracker
{
    private static readonly TimeSpan _maxFastBreakDuration = TimeSpan.FromSeconds(8);

    private TimeSpan? _fastBreakStart;
    private TeamIdDto _fastBreakTeamId;
    private int _fastBreakSettingActionId;
    private TeamIdDto _latestBallPossessionRegistered;

    public void TrackBallPossession(TeamIdDto ballPossessionTeamId, GameActionsLog gameActions)
    {
        // The report is recorded before the early returns, so SetPeriodStart later sees even an
        // Unspecified report.
        _latestBallPossessionRegistered = ballPossessionTeamId;

        if (ballPossessionTeamId == TeamIdDto.Unspecified)
        {
            return;
        }

        if (ballPossessionTeamId == _fastBreakTeamId)
        {
            // No change in fastBreak
            return;
        }

        var potentiallyChangingPossessionContainer = gameActions.FindLastContainer(c => c is IPossessionChangingActionContainer);
        if (potentiallyChangingPossessionContainer == null)
        {
            return;
        }

        var determinedBallPossessionTeam = ((IPossessionChangingActionContainer)potentiallyChangingPossessionContainer).GetBallPossessionAfterAction(null, null);

        // Only a container at or after the one that last set the window can move it, so an older
        // container found again does not restart the clock. If the container names the team
        // already stored, nothing changes.
        if (_fastBreakTeamId != determinedBallPossessionTeam && potentiallyChangingPossessionContainer.Id >= _fastBreakSettingActionId)
        {
            _fastBreakStart = potentiallyChangingPossessionContainer.GameTime.PeriodTime.Time;
            // The container may return no team, in which case the reported possession team is used
            // instead.
            _fastBreakTeamId = determinedBallPossessionTeam ?? ballPossessionTeamId;
            _fastBreakSettingActionId = potentiallyChangingPossessionContainer.Id;
        }
    }

    public void SetPeriodStart(PeriodViewModel periodInfo)
    {
        if (!periodInfo.IsOvertime && periodInfo.Number == 1)
        {
            // Do not grant fast break in the first jump in the game;
            return;
        }
        // The full period length is the clock reading at the start of the period, so the window
        // covers the first eight seconds for the team last registered with possession.
        _fastBreakStart = periodInfo.LengthInMilliseconds.Milliseconds();
        _fastBreakTeamId = _latestBallPossessionRegistered;
    }

    public bool IsFastBreak(ScoringActionViewModel scoringAction, GameActionsLog actionsLog)
    {
        if (!scoringAction.Succeeded)
        {
            return false;
        }

        if (scoringAction.FieldLocation.Area == CourtAreaDto.BackCourt)
        {
            return false;
        }

        if (!_fastBreakStart.HasValue || _fastBreakTeamId == TeamIdDto.Unspecified)
        {
            return false;
        }

        if (_fastBreakTeamId != scoringAction.TeamId)
        {
            return false;
        }

        // For example, a window opened at 7:30 left and a basket at 7:23 give seven seconds, which
        // passes. Exactly eight seconds also passes, because only a larger gap fails.
        var timeDifference = _fastBreakStart.Value - scoringAction.InGameTime.PeriodTime.Time;

        if (timeDifference > _maxFastBreakDuration)
        {
            return false;
        }

        if (IsDefenseSet(actionsLog, scoringAction.TeamId))
        {
            return false;
        }

        if (IsDefenseSetByFreeThrowWithRebound(actionsLog))
        {
            return false;
        }

        return true;
    }

    public bool IsFastBreak(TimeSpan gameTime, TeamIdDto teamId)
    {
        if (_fastBreakStart is null || _fastBreakTeamId != teamId)
        {
            return false;
        }

        // This applies the same eight-second bound, but without the other overload's success,
        // back-court and set-defense checks.
        return (_fastBreakStart.Value - gameTime) <= _maxFastBreakDuration;
    }

    private bool IsDefenseSet(GameActionsLog actions, TeamIdDto scoringTeamIdDto)
    {
        var lastShotContainer = actions.FindLastContainer<ShotContainerViewModel>();
        if (lastShotContainer == null)
        {
            return false;
        }

        if (lastShotContainer.Shot.TeamId != scoringTeamIdDto)
        {
            return false;
        }

        // This takes the first foul container that EnumerateFrom yields from the shot's id. A foul
        // by the opponent there counts as the defense having set.
        var fouls = actions.EnumerateFrom(lastShotContainer.Id).OfType<FoulContainerViewModel>();
        var lastFoulAfterShot = fouls.FirstOrDefault();
        if (lastFoulAfterShot == null)
        {
            return false;
        }

        return lastFoulAfterShot.Foul.TeamId == scoringTeamIdDto.Opponent();
    }

    private bool IsDefenseSetByFreeThrowWithRebound(GameActionsLog actions)
    {
        var lastContainer = actions.FindLastContainer();
        if (lastContainer == null)
        {
            return false;
        }

        // If the last action is a free throw rebounded by the shooter's own team, the defense
        // counts as set.
        if (lastContainer is FreeThrowContainerViewModel { Rebound: not null } freeThrowContainer &&
           freeThrowContainer.Rebound.TeamId == freeThrowContainer.Shot1.TeamId)
        {
            return true;
        }

        return false;
    }
}
