/*
 * Holds the current set of action risks and the VAR risk, and changes them by publishing events
 * rather than by assigning state directly. Each command method works out the new value, stamps it
 * with the phase game time from the game state aggregate, and publishes a RiskStateChangedEvent or
 * VarRiskStateChangedEvent. Within this class, the handlers registered in the constructor are the
 * only code that assigns ActionRisks and VarRisk, and they take the values from those events.
 * Commands that would change nothing, such as clearing an empty set or setting the VAR risk
 * already held, publish no event.
 */
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Football.Domain.Events;
using QuadeTra.LiveStats.Football.Domain.Events.Risks;
using QuadeTra.LiveStats.Football.Domain.State;
using QuadeTra.LiveStats.Football.Domain.State.Risks;
using QuadeTra.LiveStats.Football.Domain.Translators;
using System;
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Football.Domain.Clocks;
using ActionRisk = QuadeTra.LiveStats.Football.Domain.State.Risks.ActionRisk;

namespace QuadeTra.LiveStats.Football.Domain.Risk
{
    internal class RiskAggregate : AggregateBase
    {
        /// <summary>
        /// Used only to turn the supplied game time into the current phase game time for outgoing
        /// events.
        /// </summary>
        private readonly GameStateAggregate gameState;

        private ReadOnlySet<ActionRisk> ActionRisks { get; set; }
        public VarRisk VarRisk { get; set; }

        public RiskAggregate(
            Func<string> fixtureIdProvider,
            SequencedIdProvider sequencedId,
            EventDispatcher eventDispatcher,
            GameStateAggregate gameState) : base(fixtureIdProvider, sequencedId, eventDispatcher)
        {
            this.gameState = gameState;
            // Starts with no action risks and no VAR risk. The registrations below keep both in
            // step with published events.
            ActionRisks = new ReadOnlySet<ActionRisk>();
            VarRisk = VarRisk.NoRisk;
            EventDispatcher.Register<RiskStateChangedEvent>(this, HandleEvent);
            EventDispatcher.Register<VarRiskStateChangedEvent>(this, HandleEvent);
        }

        public void ToggleActionRisk(DateTime actualTimeUtc, TimeSpan gameTime, ActionRisk actionRisk)
        {
            var newRisk = ToggleRisk(ActionRisks, actionRisk);
            ChangeRiskState(actualTimeUtc, gameTime, newRisk);
        }

        /// <summary>
        /// Works out the set that results from a toggle. A risk already present is removed.
        /// Otherwise, for a mutually exclusive risk, the value returned by WithOpponentTeam is
        /// removed first, so the two never sit in the set together, and then the risk is added.
        /// </summary>
        private static ReadOnlySet<ActionRisk> ToggleRisk(ReadOnlySet<ActionRisk> risks, ActionRisk risk)
        {
            if (risks.Contains(risk)) 
                return risks.Remove(risk);
            
            var removedMutuallyExclusiveRisks = risk.IsMutuallyExclusive() ? risks.Remove(risk.WithOpponentTeam()) : risks;
            return removedMutuallyExclusiveRisks.Add(risk);
        }

        public void ClearAllActionRisks(DateTime actualTimeUtc, TimeSpan gameTime)
        {
            // The VAR risk is cleared first and on its own, so it is reset even when no action
            // risks are set. The early return then avoids publishing a change from empty to empty.
            ClearVarRisk(actualTimeUtc, gameTime);
            if (!ActionRisks.Any()) return;
            ChangeRiskState(actualTimeUtc, gameTime, Enumerable.Empty<ActionRisk>());
        }
        
        public void ClearActionRisks(DateTime actualTimeUtc, TimeSpan gameTime, IEnumerable<ActionRiskType> actionRiskTypes)
        {
            // Removes each listed type for TeamOne, TeamTwo and None. Example: types [X] applied
            // to {X for TeamOne, Y for TeamTwo} gives {Y for TeamTwo}. An empty type list leaves
            // the set as it was.
            var newRisks = actionRiskTypes
                .Aggregate(ActionRisks, (risks, riskType) =>
                {
                    return risks
                        .Remove(new ActionRisk(riskType, TeamId.TeamOne))
                        .Remove(new ActionRisk(riskType, TeamId.TeamTwo))
                        .Remove(new ActionRisk(riskType, TeamId.None));
                });
            
            // Publishes only when the result compares unequal to the current set.
            if (ActionRisks != newRisks)
                ChangeRiskState(actualTimeUtc, gameTime, newRisks);
        }

        private void ChangeRiskState(DateTime actualTimeUtc, TimeSpan gameTime, IEnumerable<ActionRisk> risks)
        {
            // Risks are converted to their event form here, and HandleEvent converts them back, so
            // the stored state is always rebuilt from what the event carries.
            var translatedRisks = risks.Select(EventTranslator.Translate).ToArray();

            var gameClockTime = gameState.GetCurrentPhaseGameTime(gameTime, actualTimeUtc);
            var @event = new RiskStateChangedEvent
            {
                ActualTimeUtc = actualTimeUtc,
                GameTime = EventTranslator.Translate(gameClockTime),
                ActionRisks = translatedRisks
            };
            PublishEvent(@event);
        }

        /// <summary>
        /// Rebuilds the set from the event. This is how a published change becomes visible in
        /// ActionRisks.
        /// </summary>
        private void HandleEvent(RiskStateChangedEvent @event)
        {
            ActionRisks = @event.ActionRisks.Select(EventTranslator.Translate).ToReadOnlySet();
        }

        public void ToggleVarRisk(DateTime actualTimeUtc, TimeSpan gameTime)
        {
            ChangeVarRiskState(actualTimeUtc, gameTime, VarRisk.Toggle());
        }

        public void ClearVarRisk(DateTime actualTimeUtc, TimeSpan gameTime)
        {
            ChangeVarRiskState(actualTimeUtc, gameTime, VarRisk.NoRisk);
        }

        public void ChangeVarRisk(DateTime actualTimeUtc, TimeSpan gameTime, VarRisk newVarRisk)
        {
            ChangeVarRiskState(actualTimeUtc, gameTime, newVarRisk);
        }

        private void ChangeVarRiskState(DateTime actualTimeUtc, TimeSpan gameTime, VarRisk newVarRisk)
        {
            // An equal value publishes nothing, so clearing an absent risk or setting the same
            // risk again has no effect.
            if (VarRisk == newVarRisk) return;

            var gameClockTime = gameState.GetCurrentPhaseGameTime(gameTime, actualTimeUtc);
            var @event = new VarRiskStateChangedEvent
            {
                ActualTimeUtc = actualTimeUtc,
                GameTime = EventTranslator.Translate(gameClockTime),
                VarRiskType = newVarRisk.RiskType,
                TeamId = newVarRisk.TeamId,
                IsTurnedOn = newVarRisk.IsTurnedOn
            };
            PublishEvent(@event);
        }

        private void HandleEvent(VarRiskStateChangedEvent @event)
        {
            // Rebuilds VarRisk from the three fields written in ChangeVarRiskState.
            VarRisk = new VarRisk(@event.VarRiskType, @event.TeamId, @event.IsTurnedOn);
        }
    }
}
