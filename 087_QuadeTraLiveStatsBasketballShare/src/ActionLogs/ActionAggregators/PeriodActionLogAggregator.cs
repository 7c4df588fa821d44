/*
 * Tracks each period's lifecycle in a fixture's action log and resets the game clock at every
 * step. A setup event builds the period model, with its full length as the remaining time, and
 * adds or updates it in the log. Start, finish and confirm events look that period up by number
 * and overtime flag, advance its status and record the action metadata. After every event,
 * ResetGameClock stops the clock, stamps it with the event time and takes its remaining time from
 * the period.
 */
using System;
using QuadeTra.LiveStats.Basketball.Aggregators.Common;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.PeriodControl;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Common;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Common.Period;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Common.Time;

#nullable enable

namespace QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.ActionAggregators
{
    internal sealed class PeriodActionLogAggregator
    {
        private readonly ActionLogAggregator _aggregator;

        public PeriodActionLogAggregator(ActionLogAggregator aggregator)
        {
            _aggregator = aggregator;
        }

        public void RegisterEvents()
        {
            var eventDispatcher = _aggregator.EventDispatcher;

            eventDispatcher.Register<PeriodSetupEventDto>(this, HandleEvent);
            eventDispatcher.Register<PeriodStartedEventDto>(this, HandleEvent);
            eventDispatcher.Register<PeriodFinishedEventDto>(this, HandleEvent);
            eventDispatcher.Register<PeriodConfirmedEventDto>(this, HandleEvent);
        }

        private void HandleEvent(PeriodSetupEventDto @event)
        {
            var actionLogValue = _aggregator.GetOrCreateActionLogValue(@event.FixtureId);

            var periodModel = new PeriodModel(@event.Period, PeriodStatus.Created)
            {
                PeriodCreateAction = new PeriodActionModel(Metadata.FromRegisteredEvent(@event))
            };

            actionLogValue.AddOrUpdatePeriod(periodModel);

            // The new model's RemainingTime equals its Length. If Created compares below Finished,
            // a 10-minute period therefore leaves 10:00 on a stopped clock.
            ResetGameClock(actionLogValue.GameTime, periodModel, @event.UtcEventTime);
        }

        private void HandleEvent(PeriodStartedEventDto @event)
        {
            var actionLogValue = _aggregator.GetOrCreateActionLogValue(@event.FixtureId);
            // The lookup uses the number and overtime pair, so the period is expected to have been
            // set up earlier with the same pair.
            var periodModel = actionLogValue.GetPeriod(@event.Period.Number, @event.Period.IsOvertime);

            periodModel.Status = PeriodStatus.Started;
            periodModel.PeriodStartAction = new PeriodActionModel(Metadata.FromRegisteredEvent(@event));

            ResetGameClock(actionLogValue.GameTime, periodModel, @event.UtcEventTime);
        }

        private void HandleEvent(PeriodFinishedEventDto @event)
        {
            var actionLogValue = _aggregator.GetOrCreateActionLogValue(@event.FixtureId);
            var periodModel = actionLogValue.GetPeriod(@event.Period.Number, @event.Period.IsOvertime);

            periodModel.Status = PeriodStatus.Finished;
            periodModel.PeriodFinishAction = new PeriodActionModel(Metadata.FromRegisteredEvent(@event));

            ResetGameClock(actionLogValue.GameTime, periodModel, @event.UtcEventTime);
        }

        private void HandleEvent(PeriodConfirmedEventDto @event)
        {
            var actionLogValue = _aggregator.GetOrCreateActionLogValue(@event.FixtureId);
            var periodModel = actionLogValue.GetPeriod(@event.Period.Number, @event.Period.IsOvertime);

            periodModel.Status = PeriodStatus.Confirmed;
            // Only the finish action's update time changes. The null-forgiving access requires
            // that PeriodFinished was handled for this period first.
            periodModel.PeriodFinishAction!.Metadata.UpdatedUtc = @event.UtcEventTime;

            ResetGameClock(actionLogValue.GameTime, periodModel, @event.UtcEventTime);
        }

        /// <summary>
        /// Each period event leaves the clock stopped and timestamped at the event time.
        /// </summary>
        private void ResetGameClock(GameTimeModel gameTime, PeriodModel period, DateTime actualTimeUtc)
        {
            gameTime.GameClock!.IsRunning = false;
            gameTime.GameClock.TimeStampUtc = actualTimeUtc;
            // Depends on the declared order of PeriodStatus. Statuses below Finished show the
            // period's RemainingTime, while Finished and any later status show zero, so a finished
            // 10-minute period reads 0:00.
            gameTime.GameClock.RemainingTime = period.Status < PeriodStatus.Finished
                ? period.RemainingTime
                : TimeSpan.Zero;
        }
    }
}
