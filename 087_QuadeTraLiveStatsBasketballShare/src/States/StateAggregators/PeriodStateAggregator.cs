/*
 * Keeps the list of periods in each fixture's game state up to date from period control events. A
 * setup event adds a new pending period. The later events edit the latest period through
 * UpdateLatestPeriodInfo, moving its status through InProgress, Finished and Confirmed, and record
 * create, start and finish actions with timestamps. The delete events step the status back or
 * remove the latest period. Every handler ends by calling UpdateGameClockAfterPeriodTransition
 * with the event time, so the clock is refreshed after each period change, deletions included.
 */
using QuadeTra.LiveStats.Basketball.Aggregators.Common;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.PeriodControl;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Extensions;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Common;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.State;
using QuadeTra.LiveStats.Basketball.SharedAggregators.States.Models;
using QuadeTra.LiveStats.DataContracts.Events;
using System;

namespace QuadeTra.LiveStats.Basketball.SharedAggregators.States.StateAggregators;

internal sealed class PeriodStateAggregator(GameStateAggregator aggregator)
{
    private readonly GameStateAggregator _aggregator = aggregator;

    /// <summary>
    /// Hooks the nine handlers into the aggregator's dispatcher. Each type argument selects the
    /// HandleEvent overload that takes that event type.
    /// </summary>
    public void RegisterEvents()
    {
        var dispatcher = _aggregator.EventDispatcher;
        dispatcher.Register<PeriodSetupEventDto>(this, HandleEvent);

        dispatcher.Register<PeriodStartedEventDto>(this, HandleEvent);

        dispatcher.Register<PeriodFinishedEventDto>(this, HandleEvent);

        dispatcher.Register<PeriodEarlyFinishedEventDto>(this, HandleEvent);

        dispatcher.Register<PeriodEarlyFinishEditedEventDto>(this, HandleEvent);

        dispatcher.Register<PeriodConfirmedEventDto>(this, HandleEvent);

        dispatcher.Register<PeriodSetupDeletedEventDto>(this, HandleEvent);

        dispatcher.Register<PeriodStartDeletedEventDto>(this, HandleEvent);

        dispatcher.Register<PeriodFinishDeletedEventDto>(this, HandleEvent);
    }

    private void HandleEvent(PeriodSetupEventDto @event)
    {
        var x = _aggregator.GetAggregatedValue(@event.FixtureId);

        // A new period begins Pending with its full length left. For example, a 10:00 period
        // stores Length 10:00 and RemainingTime 10:00.
        var state = new PeriodInfoModel
        {
            Status = PeriodStatus.Pending,
            Period = @event.Period.ToAggregatorPeriod(),
            Length = @event.Period.Length,
            RemainingTime = @event.Period.Length
        };

        // The create action snapshots the period number, its length and the Pending status as they
        // stand at setup.
        state.PeriodCreateAction = new PeriodActionModel
        {
            Metadata = Metadata.FromConfirmedEvent(@event),
            PeriodTime = new PeriodTime(state.Period, state.Length),
            PeriodStatus = state.Status
        };

        // The period is added before the clock is refreshed, matching the order every handler here
        // keeps: change the period data first, then update the clock.
        x.AddPeriodInfo(state);

        x.UpdateGameClockAfterPeriodTransition(@event.UtcEventTime);
    }

    private void HandleEvent(PeriodStartedEventDto @event)
    {
        var x = _aggregator.GetAggregatedValue(@event.FixtureId);

        x.UpdateLatestPeriodInfo(
            periodInfo =>
            {
                // The status is set first so the start action records InProgress. Its PeriodTime
                // carries the full Length, not the remaining time.
                periodInfo.Status = PeriodStatus.InProgress;
                periodInfo.PeriodStartAction = new PeriodActionModel
                {
                    Metadata = Metadata.FromConfirmedEvent(@event),
                    PeriodTime = new PeriodTime(periodInfo.Period, periodInfo.Length),
                    PeriodStatus = periodInfo.Status
                };
            });

        x.UpdateGameClockAfterPeriodTransition(@event.UtcEventTime);
    }

    private void HandleEvent(PeriodFinishedEventDto @event)
    {
        var x = _aggregator.GetAggregatedValue(@event.FixtureId);

        x.UpdateLatestPeriodInfo(periodInfo =>
        {
            // RemainingTime is zeroed before the finish action is built, so that action's
            // PeriodTime records the period with 00:00.
            periodInfo.Status = PeriodStatus.Finished;
            periodInfo.Finish = FinishStateDto.Regular;
            periodInfo.RemainingTime = TimeSpan.Zero;
            periodInfo.PeriodFinishAction = new PeriodActionModel
            {
                Metadata = Metadata.FromRegisteredEvent(@event),
                PeriodTime = new PeriodTime(periodInfo.Period, periodInfo.RemainingTime),
                PeriodStatus = periodInfo.Status
            };
        });

        x.UpdateGameClockAfterPeriodTransition(@event.UtcEventTime);
    }

    private void HandleEvent(PeriodEarlyFinishedEventDto @event)
    {
        var x = _aggregator.GetAggregatedValue(@event.FixtureId);

        x.UpdateLatestPeriodInfo(periodInfo =>
        {
            periodInfo.Status = PeriodStatus.Finished;
            periodInfo.Finish = FinishStateDto.Early;
            // An early finish keeps the reported game time as the time remaining; for example,
            // 3:15 left is stored as 3:15. A null time becomes zero.
            periodInfo.RemainingTime = @event.GameTime ?? TimeSpan.Zero;
            periodInfo.PeriodFinishAction = new PeriodActionModel
            {
                Metadata = Metadata.FromRegisteredEvent(@event),
                PeriodTime = new PeriodTime(periodInfo.Period, periodInfo.RemainingTime),
                PeriodStatus = periodInfo.Status
            };
        });

        x.UpdateGameClockAfterPeriodTransition(@event.UtcEventTime);
    }

    private void HandleEvent(PeriodEarlyFinishEditedEventDto @event)
    {
        var x = _aggregator.GetAggregatedValue(@event.FixtureId);

        x.UpdateLatestPeriodInfo(periodInfo =>
        {
            // The remaining time is replaced even when no finish action exists. Only when one does
            // are its timestamps set and its PeriodTime rebuilt from the new value.
            periodInfo.RemainingTime = @event.GameTime ?? TimeSpan.Zero;
            if (periodInfo.PeriodFinishAction != null)
            {
                periodInfo.PeriodFinishAction.Metadata.UpdatedUtc = @event.UtcEventTime;
                periodInfo.PeriodFinishAction.Metadata.EditedUtc = @event.UtcEventTime;
                periodInfo.PeriodFinishAction.PeriodTime = new PeriodTime(periodInfo.Period, periodInfo.RemainingTime);
            }
        });

        x.UpdateGameClockAfterPeriodTransition(@event.UtcEventTime);
    }

    /// <summary>
    /// Confirmation moves a finished period to confirmed and copies that status into the finish
    /// action.
    /// </summary>
    private void HandleEvent(PeriodConfirmedEventDto @event)
    {
        var x = _aggregator.GetAggregatedValue(@event.FixtureId);

        x.UpdateLatestPeriodInfo(periodInfo =>
        {
            // With no finish action present, only the period status changes before the clock is
            // refreshed.
            periodInfo.Status = PeriodStatus.Confirmed;
            if (periodInfo.PeriodFinishAction != null)
            {
                periodInfo.PeriodFinishAction.Metadata.ConfirmedUtc = @event.UtcEventTime;
                periodInfo.PeriodFinishAction.Metadata.UpdatedUtc = @event.UtcEventTime;
                periodInfo.PeriodFinishAction.PeriodStatus = periodInfo.Status;
            }
        });

        x.UpdateGameClockAfterPeriodTransition(@event.UtcEventTime);
    }

    private void HandleEvent(PeriodSetupDeletedEventDto @event)
    {
        var x = _aggregator.GetAggregatedValue(@event.FixtureId);

        // A lone lambda parameter named _ is an ordinary parameter, not a discard, and here it
        // refers to the latest period info.
        x.UpdateLatestPeriodInfo(_ =>
        {
            if (_.PeriodCreateAction != null)
            {
                _.PeriodCreateAction.Metadata.DeletedUtc = @event.UtcEventTime;
            }
        });

        // The create action must be stamped as deleted first, because the period is removed right
        // after.
        x.DeleteLatestPeriodInfo();

        x.UpdateGameClockAfterPeriodTransition(@event.UtcEventTime);
    }

    private void HandleEvent(PeriodStartDeletedEventDto @event)
    {
        var x = _aggregator.GetAggregatedValue(@event.FixtureId);

        x.UpdateLatestPeriodInfo(periodInfo =>
        {
            // Undoing a start returns the period to Pending but keeps the start action, now
            // stamped with DeletedUtc. RemainingTime is left as it was.
            periodInfo.Status = PeriodStatus.Pending;
            if (periodInfo.PeriodStartAction != null)
            {
                periodInfo.PeriodStartAction.Metadata.DeletedUtc = @event.UtcEventTime;
            }
        });

        x.UpdateGameClockAfterPeriodTransition(@event.UtcEventTime);
    }

    private void HandleEvent(PeriodFinishDeletedEventDto @event)
    {
        var x = _aggregator.GetAggregatedValue(@event.FixtureId);

        x.UpdateLatestPeriodInfo(periodInfo =>
        {
            // Undoing a finish returns the period to InProgress. Finish and RemainingTime keep
            // their finished values, for example zero after a regular finish, and the finish
            // action stays in place with DeletedUtc set.
            periodInfo.Status = PeriodStatus.InProgress;
            if (periodInfo.PeriodFinishAction != null)
            {
                periodInfo.PeriodFinishAction.Metadata.DeletedUtc = @event.UtcEventTime;
            }
        });

        x.UpdateGameClockAfterPeriodTransition(@event.UtcEventTime);
    }
}
