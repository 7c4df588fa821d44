/*
 * Holds one phase-setup action and reports it, along with its phase and setup time, through
 * GetActions and ToModel until RemoveAction detaches it.
 */
using System.Collections.Generic;
using Models = QuadeTra.LiveStats.Football.Hubs.Games.Models;
using QuadeTra.LiveStats.Football.Hubs.Games.ActionLogging.Actions;

namespace QuadeTra.LiveStats.Football.Hubs.Games.ActionLogging.Containers
{
    internal sealed class PhaseSetupContainer : GameActionContainer, IPhaseContainer
    {
        public PhaseSetup Setup { get; private set; }

        public override Models.Clocks.GameTime GameTime => Setup?.GameTime;
        /// <summary>
        /// Finished only once the setup's game time carries an actual time; a removed setup gives
        /// null and so counts as unfinished.
        /// </summary>
        public override bool IsWorkflowFinished => Setup?.GameTime.ActualTimeUtc != null;

        public PhaseSetupContainer(PhaseSetup phaseSetup)
		{
			this.Setup = phaseSetup;
			phaseSetup.Container = this;
		}

		public override IEnumerable<GameAction> GetActions()
		{
			if (this.Setup != null)
				yield return Setup;
		}

        public override void RemoveAction(GameAction action)
        {
            if (this.Setup != null && this.Setup.Id == action.Id)
            {
                this.Setup.Container = null;
                Setup = null;
            }
        }

        public override Models.Containers.ActionContainer ToModel()
        {
            var model = new Models.Containers.PhaseSetupContainer
            {
                Type = Models.Containers.ContainerType.PhaseSetup,
                Setup = Setup,
                Phase = Setup?.GameTime.Phase,
                SetupTimeUtc = Setup?.GameTime.ActualTimeUtc ?? default
            };
            base.ToModel(model);
            return model;
        }
    }
}
