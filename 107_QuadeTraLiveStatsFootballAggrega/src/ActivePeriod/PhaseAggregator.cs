/*
 * Keeps a per-fixture PhaseValue read model up to date from the event stream and exposes queries
 * over it. Each incoming event is routed, by its runtime type, to one static ApplyEvent overload,
 * which calls the matching PhaseValue mutator. That work runs under a lock on the fixture's value,
 * and listeners are notified afterwards. Query methods create an empty value for an unknown
 * fixture rather than failing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Aggregation.V2;
using QuadeTra.LiveStats.Football.Aggregators.Translators;
using QuadeTra.LiveStats.Football.Domain.Events;
using QuadeTra.LiveStats.Football.Domain.Events.Phases;
using QuadeTra.LiveStats.Football.Domain.Events.Setup;
using QuadeTra.LiveStats.Football.Shared;
using HalvesProvider = QuadeTra.LiveStats.Football.Aggregators.ActivePeriod.HalvesProvider;

namespace QuadeTra.LiveStats.Football.Aggregators.ActivePeriod
{
    /// <summary>
    /// Stores one PhaseValue per fixture id, created on demand by CreateAggregatedValue.
    /// </summary>
    public sealed class PhaseAggregator : ReadModelAggregatorBase<PhaseValue>
    {
        public PhaseAggregator(IEventStreamSubscriber eventStreamSubscriber) : base(eventStreamSubscriber)
        {
            // Registers a single handler for the base Event type, so every event reaches
            // HandleEvent and type dispatch happens there.
            Dispatcher.Register<Event>(this, HandleEvent);
        }

        public Period GetCurrentPeriod(string fixtureId)
            => GetOrCreateAggregatedValue(fixtureId).CurrentPeriod;

        public Period GetActivePeriod(string fixtureId)
            => GetOrCreateAggregatedValue(fixtureId).GetActivePeriod();

        public Period GetFirstHalf(string fixtureId)
            => GetOrCreateAggregatedValue(fixtureId).FirstPeriod;

        public TimeSpan GetGameDuration(string fixtureId)
            => GetOrCreateAggregatedValue(fixtureId).GetGameDuration();

        public DateTime? GetGameEndTime(string fixtureId)
            => GetOrCreateAggregatedValue(fixtureId).GetGameEndTime();

        public bool IsGameEnded(string fixtureId)
            => GetOrCreateAggregatedValue(fixtureId).IsGameEnded;

        public bool IsGameAbandoned(string fixtureId)
            => GetOrCreateAggregatedValue(fixtureId).IsGameAbandoned;

        public TeamsValue<AttackDirection> GetAttackDirectionsInPhase(string fixtureId, Phase phase)
            => GetOrCreateAggregatedValue(fixtureId).GetAttackDirectionsInPhase(phase);

        public IReadOnlyDictionary<Phase, TeamsValue<AttackDirection>> GetAttackDirections(string fixtureId)
            => GetOrCreateAggregatedValue(fixtureId).GetAttackDirections();

        public Phase[] GetPhases(string fixtureId)
            => GetOrCreateAggregatedValue(fixtureId).GetPhases();

        public Period[] GetPeriods(string fixtureId)
            => GetOrCreateAggregatedValue(fixtureId).GetPeriods();

        public Period GetPreviousPeriod(string fixtureId, Phase current)
            => GetOrCreateAggregatedValue(fixtureId).GetPreviousPeriod(current);

        public Period GetPeriod(string fixtureId, Phase phase)
            => GetOrCreateAggregatedValue(fixtureId).GetPeriod(phase);

        /// <summary>
        /// Drops shootout phases and keeps regular and extra-time phases in the order GetPhases
        /// returns them.
        /// </summary>
        public Phase[] GetRegularAndExtraTimePhases(string fixtureId)
            => GetPhases(fixtureId).Where(p => p.Type != PhaseType.Shootout).ToArray();

        public bool HasPenaltyShootout(string fixtureId)
            => GetOrCreateAggregatedValue(fixtureId).HasPenaltyShootout();

        public HalvesProvider GetHalvesProvider(string fixtureId)
            => GetOrCreateAggregatedValue(fixtureId).GetHalvesProvider();

        private void HandleEvent(Event @event)
        {
            try
            {
                var phaseValue = GetOrCreateAggregatedValue(@event.FixtureId);
                // Locking the fixture's own value serialises updates to one fixture, while
                // different fixtures can be processed in parallel.
                lock (phaseValue)
                {
                    // The dynamic cast makes overload resolution run at runtime against the
                    // event's concrete type. Types without a dedicated overload fall back to the
                    // Event overload and are ignored.
                    ApplyEvent((dynamic) @event, phaseValue);

                    // The notification is raised inside the lock, so listeners see the state as it
                    // stood right after this event.
                    RaiseStateChanged(@event.FixtureId);
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "Error consuming event.");
                // The exception is logged and then rethrown, so the subscriber still sees the
                // failure.
                throw;
            }
        }

        /// <summary>
        /// Catch-all for event types with no specific handler; without it, dynamic dispatch would
        /// throw for them.
        /// </summary>
        private static void ApplyEvent(Event @event, PhaseValue phaseValue)
        {
            // Ignore
        }

        private static void ApplyEvent(RulesUpdatedEvent @event, PhaseValue phaseValue)
        {
            phaseValue.UpdateRules(@event.Rules);
        }

        private static void ApplyEvent(PhaseSetupEvent @event, PhaseValue phaseValue)
        {
            // The event's phase is translated into the aggregator's Phase type before it is
            // stored.
            phaseValue.SetupPhase(@event.GameTime.Phase.Translate(), @event.GameTime.Time);
        }

        private static void ApplyEvent(PhaseSetupDeletedEvent @event, PhaseValue phaseValue)
        {
            phaseValue.DeletePhaseSetup();
        }

        private static void ApplyEvent(GameStartedEvent @event, PhaseValue phaseValue)
        {
            phaseValue.StartGame(@event.GameTime.Phase.Translate(), @event.GameActionId, @event.ActualTimeUtc);
        }

        private static void ApplyEvent(PhaseStartedEvent @event, PhaseValue phaseValue)
        {
            phaseValue.StartPhase(@event.GameTime.Phase.Translate(), @event.ActionId);
        }

        private static void ApplyEvent(PhaseEndedEvent @event, PhaseValue phaseValue)
        {
            phaseValue.EndPhase(@event.ActionId, @event.GameTime.Phase.Translate(), @event.GameTime.Time);
        }

        private static void ApplyEvent(PhaseEndEditedEvent @event, PhaseValue phaseValue)
        {
            // Unlike the other phase handlers, this one passes the raw GameTime and the action id,
            // and leaves the lookup of the phase to PhaseValue.
            phaseValue.EditPhaseEnd(@event.GameActionId, @event.GameTime);
        }

        private static void ApplyEvent(PhaseConfirmedEvent @event, PhaseValue phaseValue)
        {
            phaseValue.ConfirmPhase(@event.GameTime.Phase.Translate());
        }

        private static void ApplyEvent(PeriodEndDeletedEvent @event, PhaseValue phaseValue)
        {
            phaseValue.DeletePeriodEnd();
        }

        private static void ApplyEvent(GameFinishedEvent @event, PhaseValue phaseValue)
        {
            phaseValue.FinishGame(@event.ActualTimeUtc);
        }

        private static void ApplyEvent(GameFinishDeletedEvent @event, PhaseValue phaseValue)
        {
            phaseValue.DeleteGameFinish();
        }

        private static void ApplyEvent(GameAbandonedEvent @event, PhaseValue phaseValue)
        {
            phaseValue.AbandonGame(@event.ActualTimeUtc, @event.Type);
        }

        private static void ApplyEvent(PeriodStartDeletedEvent @event, PhaseValue phaseValue)
        {
            phaseValue.DeletePeriodStart();
        }

        private static void ApplyEvent(PhaseKickOffEditedEvent @event, PhaseValue phaseValue)
        {
            phaseValue.UpdatePeriodKickOffTeam(@event.GameTime.Phase.Translate(), @event.KickOffTeam);
        }

        private static void ApplyEvent(TeamsAttackDirectionUpdatedEvent @event, PhaseValue phaseValue)
        {
            // A direction update and a kick-off direction choice have the same effect: both set
            // the current period's directions.
            phaseValue.UpdateCurrentPeriodTeamsAttackDirection(@event.TeamOneAttackDirection, @event.TeamTwoAttackDirection);
        }

        private static void ApplyEvent(KickOffAttackDirectionsChosenEvent @event, PhaseValue phaseValue)
        {
            phaseValue.UpdateCurrentPeriodTeamsAttackDirection(@event.TeamOneAttackDirection, @event.TeamTwoAttackDirection);
        }

        private static void ApplyEvent(KickOffTeamChosenEvent @event, PhaseValue phaseValue)
        {
            phaseValue.ChooseCurrentPeriodKickOffTeam(@event.KickOffTeam);
        }
        
        private static void ApplyEvent(GameStartEditedEvent @event, PhaseValue phaseValue)
        {
            // An edited game start always applies to the first period, whatever the current period
            // is.
            phaseValue.UpdatePeriodKickOffTeam(phaseValue.FirstPeriod.Id, @event.TeamId);
        }
        
        /// <summary>
        /// The fixture id is stamped onto each new value at creation.
        /// </summary>
        protected override PhaseValue CreateAggregatedValue(string fixtureId) => new PhaseValue {FixtureId = fixtureId};

        protected override void AfterRebootstrap(string fixtureId, PhaseValue aggregatedValue)
        {
        }
        
        /// <summary>
        /// Tells the base class to build a fresh value when the aggregator is bootstrapped again,
        /// so stale state is not reused.
        /// </summary>
        protected override bool RecreateAggregatedValueOnBootstrap => true;
    }
}
