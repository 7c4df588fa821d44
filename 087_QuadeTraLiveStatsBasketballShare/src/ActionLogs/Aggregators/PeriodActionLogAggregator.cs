/*
 * Keeps a fixture's period records and its game clock in step with period setup, start, finish and
 * confirmation events. Setup creates a NotStarted period through AddOrUpdatePeriod. The other
 * three handlers look up an existing period by number and overtime flag and only change its
 * status, so they need a setup for that same period first. Every handler ends with ResetGameClock,
 * so even a period start leaves the clock stopped, stamped with the event time.
 */
using System;
using QuadeTra.LiveStats.Basketball.Aggregators.Common;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.PeriodControl;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Common.Period;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Common.Time;

namespace QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Aggregators
{
    using QuadeTra.LiveStats.Aggregation;

    internal class PeriodActionLogAggregator
    {
        private readonly ActionLogAggregator aggregator;

        public PeriodActionLogAggregator(ActionLogAggregator aggregator)
        {
            this.aggregator = aggregator;
        }

        public void RegisterEvents()
        {
            Dispatcher dispatcher = this.aggregator.EventDispatcher;

            dispatcher.Register<PeriodSetupEventDto>(this, HandleEvent);
            dispatcher.Register<PeriodStartedEventDto>(this, HandleEvent);
            dispatcher.Register<PeriodFinishedEventDto>(this, HandleEvent);
            dispatcher.Register<PeriodConfirmedEventDto>(this, HandleEvent);
        }

        private void HandleEvent(PeriodSetupEventDto @event)
        {
            ActionLogValue actionFile = this.aggregator.GetOrCreateActionLogValue(@event.FixtureId);

            var period = new PeriodModel(@event.Period, PeriodStatus.NotStarted);
            // AddOrUpdatePeriod lets a repeated setup for the same period replace the earlier one
            // rather than fail.
            actionFile.AddOrUpdatePeriod(period);

            this.ResetGameClock(actionFile.GameTime, period, @event.UtcEventTime);
        }

        private void HandleEvent(PeriodStartedEventDto @event)
        {
            ActionLogValue actionFile = this.aggregator.GetOrCreateActionLogValue(@event.FixtureId);
            // The period is found by both number and IsOvertime, so period 1 and overtime 1 are
            // separate entries.
            PeriodModel model = actionFile.GetPeriod(@event.Period.Number, @event.Period.IsOvertime);
            model.Status = PeriodStatus.Started;

            this.ResetGameClock(actionFile.GameTime, model, @event.UtcEventTime);
        }

        private void HandleEvent(PeriodFinishedEventDto @event)
        {
            ActionLogValue actionFile = this.aggregator.GetOrCreateActionLogValue(@event.FixtureId);
            PeriodModel model = actionFile.GetPeriod(@event.Period.Number, @event.Period.IsOvertime);
            model.Status = PeriodStatus.Finished;

            this.ResetGameClock(actionFile.GameTime, model, @event.UtcEventTime);
        }

        private void HandleEvent(PeriodConfirmedEventDto @event)
        {
            ActionLogValue actionFile = this.aggregator.GetOrCreateActionLogValue(@event.FixtureId);
            PeriodModel model = actionFile.GetPeriod(@event.Period.Number, @event.Period.IsOvertime);
            model.Status = PeriodStatus.Confirmed;

            this.ResetGameClock(actionFile.GameTime, model, @event.UtcEventTime);
        }

        /// <summary>
        /// Stops the shared game clock and stamps it with the event's UTC time. The remaining time
        /// depends on how far the period has progressed.
        /// </summary>
        private void ResetGameClock(GameTimeModel gameTime, PeriodModel period, DateTime actualTimeUtc)
        {
            gameTime.GameClock.IsRunning = false;
            gameTime.GameClock.TimeStampUtc = actualTimeUtc;
            // This check relies on the enum's declared order. Statuses at or after Finished give
            // zero remaining time, while NotStarted and Started copy the period's own
            // RemainingTime.
            gameTime.GameClock.RemainingTime = period.Status >= PeriodStatus.Finished ? TimeSpan.Zero : period.RemainingTime;
        }
    }
}
