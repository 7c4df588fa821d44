/*
 * Holds one phase-start action, linked back to this container on construction, and reports it
 * through GetActions and ToModel. The workflow is finished for as long as the action is held.
 * After RemoveAction it is unfinished, and the model's phase and start time come out null.
 */
using System.Collections.Generic;
using Models = QuadeTra.LiveStats.Football.Hubs.Games.Models;
using QuadeTra.LiveStats.Football.Hubs.Games.ActionLogging.Actions;

namespace QuadeTra.LiveStats.Football.Hubs.Games.ActionLogging.Containers
{
    internal sealed class PhaseStartContainer : GameActionContainer, IPhaseContainer
    {
        public override Models.Clocks.GameTime GameTime => Start?.GameTime;
        public override bool IsWorkflowFinished => Start != null;
        public PhaseStart Start { get; private set; }

        public PhaseStartContainer(PhaseStart phaseStart)
        {
            this.Start = phaseStart;
            phaseStart.Container = this;
        }

        public override Models.Containers.ActionContainer ToModel()
        {
            var model = new Models.Containers.PhaseStartContainer
            {
                Type = Models.Containers.ContainerType.PhaseStart,
                Start = Start,
                Phase = Start?.GameTime.Phase,
                StartTimeUtc = Start?.GameTime.ActualTimeUtc
            };
            base.ToModel(model);
            return model;
        }

        public override IEnumerable<GameAction> GetActions()
        {
            if (this.Start != null)
                yield return this.Start;
        }

        public override void RemoveAction(GameAction action)
        {
            // Only an action with the held action's Id is detached. Both the action's back-link
            // and this field are cleared, so neither side keeps pointing at the other.
            if (this.Start != null && this.Start.Id == action.Id)
            {
                this.Start.Container = null;
                this.Start = null;
            }
        }
    }
}
