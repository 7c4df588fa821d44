/*
 * Placeholder flow with no phase: it permits no transition, and both fallback states are the
 * current state, so moving back or unpreparing leaves it unchanged.
 */
using System;

namespace QuadeTra.LiveStats.Football.Domain.State.PhaseStateFlows
{
    public class NullPhaseStateFlow : PhaseStateFlow
    {
        public override DateTime? EndedTime { get; set; }

        public override DateTime? EndedActualTimeUtc { get; set; }

        public NullPhaseStateFlow() : base(null)
        {
        }

        protected override PhaseStartState PhaseStateBeforeStart => State;

        protected override PhaseStartState PhaseStateBeforePreparedForKickOff => State;

        public override bool CanAdvanceTo(PhaseStartState advanceTo)
        {
            return false;
        }
    }
}
