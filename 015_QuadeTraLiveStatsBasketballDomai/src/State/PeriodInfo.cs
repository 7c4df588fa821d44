/*
 * Holds the state of one period: its lifecycle state and the ids of the actions that set it up,
 * started it and finished it. It also holds per-team timeout tallies and possession and
 * shooting-direction values captured around those transitions. Forward moves go through
 * TransitionTo, which records the action id for the new state. The TransitionBack methods undo a
 * start or an end by clearing the matching id and restoring the earlier state.
 */
using System;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.DataContracts;

namespace QuadeTra.LiveStats.Basketball.Domain.State;

internal sealed class PeriodInfo
{
    public required Period Period { get; init; }

    public PeriodState PeriodState { get; private set; }

    public int? SetupActionId { get; private set; }

    public int? StartActionId { get; private set; }

    public int? FinishActionId { get; private set; }

    public TimeSpan? FinishGameTime { get; set; }

    public bool Pending => PeriodState == PeriodState.Pending;

    public bool Started => PeriodState == PeriodState.Started;

    /// <summary>
    /// Confirmed counts as ended too, so TransitionBackFromEnded accepts either state.
    /// </summary>
    public bool Ended => PeriodState is PeriodState.Ended or PeriodState.Confirmed;

    public TeamInfo TeamOneInfo { get; } = new TeamInfo();

    public TeamInfo TeamTwoInfo { get; } = new TeamInfo();

    public (TeamIdDto Attacking, Location Basket) ShootingDirectionBeforeEnded { get; set; }

    public TeamIdDto PossessionArrowBeforeStart { get; set; }

    public TeamIdDto PossessionArrowAfterStart { get; set; }

    public TeamIdDto PossessionArrowBeforeSetup { get; set; }

    public TeamIdDto BallPossessionBeforeSetup { get; set; }

    /// <summary>
    /// Private, so instances come only from New, which sets the required Period.
    /// </summary>
    private PeriodInfo()
    {

    }

    public void TransitionTo(PeriodState periodState, int? actionId)
    {
        // The state is set even for values the switch doesn't list; those record no action id.
        PeriodState = periodState;
        switch (periodState)
        {
            case PeriodState.Pending:
                {
                    SetupActionId = actionId;
                    break;
                }
            case PeriodState.Started:
                {
                    StartActionId = actionId;
                    break;
                }
            case PeriodState.Ended:
            case PeriodState.Confirmed:
                {
                    // Ended and Confirmed share one slot, so confirming overwrites the end action
                    // id.
                    FinishActionId = actionId;
                    break;
                }
            default:
                {
                    break;
                }
        }
    }

    public void TransitionBackFromStarted()
    {
        if (!Started)
        {
            throw new InvalidOperationException($"Cannot move from started state as current state is {PeriodState}.");
        }

        StartActionId = null;
        // Only the start id is cleared; SetupActionId is kept, so the period goes back to its
        // pending setup.
        PeriodState = PeriodState.Pending;
    }

    public void TransitionBackFromEnded()
    {
        if (!Ended)
        {
            throw new InvalidOperationException($"Cannot move from ended state as current state is {PeriodState}.");
        }

        FinishActionId = null;
        FinishGameTime = null;
        // StartActionId is kept, so the period returns to the start it had before it ended.
        PeriodState = PeriodState.Started;
    }

    public TeamInfo GetTeamInfo(TeamIdDto team) => team switch
    {
        TeamIdDto.Team1 => TeamOneInfo,
        TeamIdDto.Team2 => TeamTwoInfo,
        _ => throw new ArgumentOutOfRangeException(nameof(team), team, null)
    };

    public static PeriodInfo New(Period period) => new() { Period = period };
}
