/*
 * Builds a per-fixture read model of ball movement by applying fixture events as they arrive, and
 * answers danger-zone and possession queries from that model. The constructor registers
 * HandleEvent for Event. The handler fetches or creates the fixture's value, locks it, and routes
 * the event through a dynamic call to the best-matching ApplyEvent overload. It then raises a
 * state-change notice while still holding the lock. Events without a specific overload reach the
 * Event overload, which ignores them.
 */
using System;
using System.Collections.Generic;
using QuadeTra.LiveStats.Aggregation.V2;
using QuadeTra.LiveStats.DataContracts;
using QuadeTra.LiveStats.Football.Domain.Events;
using QuadeTra.LiveStats.Football.Domain.Events.BallHandling;
using QuadeTra.LiveStats.Football.Domain.Events.Clocks;
using QuadeTra.LiveStats.Football.Domain.Events.Corners;
using QuadeTra.LiveStats.Football.Domain.Events.Penalties;
using QuadeTra.LiveStats.Football.Domain.Events.Phases;
using QuadeTra.LiveStats.Football.Domain.Events.Setup;

namespace QuadeTra.LiveStats.Football.Aggregators.PitchState
{
    public sealed class BallMovementAggregator : ReadModelAggregatorBase<BallMovementValue>, IDangerZoneCalculator
    {
        /// <summary>
        /// Asking about a fixture that has had no events creates an empty value for it rather than
        /// failing.
        /// </summary>
        public DangerZone GetDangerZone(string fixtureId)
        {
            return GetOrCreateAggregatedValue(fixtureId).DangerZone;
        }

        public IEnumerable<BallPossession> GetAllBallPossessions(string fixtureId)
        {
            return GetOrCreateAggregatedValue(fixtureId).BallPossessions;
        }
        
        public BallMovementAggregator(IEventStreamSubscriber eventStreamSubscriber) : base(eventStreamSubscriber, 0)
        {
            base.Dispatcher.Register<Event>(this, HandleEvent);
        }

        private void HandleEvent(Event @event)
        {
            try
            {
                BallMovementValue ballMovementValue = GetOrCreateAggregatedValue(@event.FixtureId);
                lock (ballMovementValue)
                {
                    // The dynamic cast makes overload choice happen at run time, so a
                    // CornerAddedEvent reaches the CornerAddedEvent overload instead of the Event
                    // one; a type with no overload of its own lands in the do-nothing catch-all.
                    ApplyEvent((dynamic)@event, ballMovementValue);
                    // Raised inside the lock, so the notice for this event goes out before another
                    // event for the same fixture can change the value.
                    RaiseStateChanged(@event.FixtureId);
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "Error consuming event.");
                // After logging, the exception is rethrown so the dispatcher still sees the
                // failure.
                throw;
            }
        }

        private static void ApplyEvent(Event @event, BallMovementValue ballMovementValue)
        {
            // don't care
        }

        private static void ApplyEvent(BallMovedEvent @event, BallMovementValue ballMovementValue)
        {
            ballMovementValue.SetBallPossession(@event.Location, @event.TeamInPossession, @event.GameTime);
        }

        /// <summary>
        /// Corners and penalties get the same treatment: the awarding team is put in the offensive
        /// danger zone at the event's game time.
        /// </summary>
        private static void ApplyEvent(CornerAddedEvent @event, BallMovementValue ballMovementValue)
        {
            ballMovementValue.SetOffensiveDangerZone(@event.TeamId, @event.GameTime);
        }

        private static void ApplyEvent(PenaltyAddedEvent @event, BallMovementValue ballMovementValue)
        {
            ballMovementValue.SetOffensiveDangerZone(@event.TeamId, @event.GameTime);
        }

        private static void ApplyEvent(PhaseEndedEvent @event, BallMovementValue ballMovementValue)
        {
            // skip penalty shootouts
            if (@event.GameTime.Phase.Type == PhaseType.Shootout)
            {
                // An ending shootout phase leaves the phase and the current possession open.
                return;
            }
            
            ballMovementValue.EndPhaseAndPossession(@event.GameTime);
        }

        private static void ApplyEvent(PhaseEndEditedEvent @event, BallMovementValue ballMovementValue)
        {
            ballMovementValue.EditPhaseEndTime(@event.GameTime);
        }

        private static void ApplyEvent(PeriodEndDeletedEvent @event, BallMovementValue ballMovementValue)
        {
            // Deleting a period end and deleting a period start both close the last possession in
            // the same way.
            ballMovementValue.FinishLastPossession();
        }

        private static void ApplyEvent(PeriodStartDeletedEvent @event, BallMovementValue ballMovementValue)
        {
            ballMovementValue.FinishLastPossession();
        }

        private static void ApplyEvent(KickOffAttackDirectionsChosenEvent @event, BallMovementValue ballMovementValue)
        {
            ballMovementValue.UpdateTeamsAttackDirection(@event.TeamOneAttackDirection, @event.TeamTwoAttackDirection);
        }

        private static void ApplyEvent(TeamsAttackDirectionUpdatedEvent @event, BallMovementValue ballMovementValue)
        {
            ballMovementValue.UpdateTeamsAttackDirection(@event.TeamOneAttackDirection, @event.TeamTwoAttackDirection);
        }

        private static void ApplyEvent(ClockSetEvent @event, BallMovementValue ballMovementValue)
        {
            // Uses the clock's new game time, not the event's own time, to decide which
            // possessions to drop.
            ballMovementValue.RemovePossessionAfterCurrentHalfGameTime(@event.NewGameTime);
        }

        private static void ApplyEvent(TeamsAttackDirectionManuallyUpdatedEvent @event, BallMovementValue ballMovementValue)
        {
            ballMovementValue.UpdateTeamsAttackDirectionManually(@event.TeamOneAttackDirection, @event.TeamTwoAttackDirection, @event.Phase );
        }

        protected override BallMovementValue CreateAggregatedValue(string fixtureId)
        {
            // A fresh value carries only the fixture id; everything else comes from the events
            // applied later.
            return new BallMovementValue { FixtureId = fixtureId };
        }

        protected override bool RecreateAggregatedValueOnBootstrap => true;

        protected override void AfterRebootstrap(string fixtureId, BallMovementValue aggregatedValue) { }
    }
}
