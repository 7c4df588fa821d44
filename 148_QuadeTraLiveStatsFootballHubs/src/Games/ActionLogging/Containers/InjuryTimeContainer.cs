/*
 * Wraps a single injury-time action so the action log can treat it as a container. The constructor
 * links the action back to this container, GetActions exposes it, RemoveAction detaches it and
 * ToModel copies it into the matching model type. The container's game time and workflow state
 * both follow the held action, so removing it leaves no time and an unfinished workflow.
 */
using System.Collections.Generic;
using QuadeTra.LiveStats.Football.Hubs.Extensions;
using QuadeTra.LiveStats.Football.Hubs.Games.ActionLogging.Actions;
using Models = QuadeTra.LiveStats.Football.Hubs.Games.Models;

namespace QuadeTra.LiveStats.Football.Hubs.Games.ActionLogging.Containers
{
    internal class InjuryTimeContainer : GameActionContainer
    {
        public override Models.Clocks.GameTime GameTime => InjuryTime?.GameTime;
        /// <summary>
        /// Finished as soon as an action is held, since there are no further fields to wait for.
        /// </summary>
        public override bool IsWorkflowFinished => this.InjuryTime != null;

        public InjuryTime InjuryTime { get; private set; }

        public InjuryTimeContainer(InjuryTime injuryTime)
        {
            this.InjuryTime = injuryTime;
            injuryTime.Container = this;
        }

        public override IEnumerable<GameAction> GetActions()
        {
            if (this.InjuryTime != null)
                yield return this.InjuryTime;
        }

        public override void RemoveAction(GameAction action)
        {
            if (this.InjuryTime != null && this.InjuryTime.Id == action.Id)
            {
                this.InjuryTime.Container = null;
                this.InjuryTime = null;
            }
        }

        public override Models.Containers.ActionContainer ToModel()
        {
            var model = new Models.Containers.InjuryTimeContainer()
            {
                Type = Models.Containers.ContainerType.InjuryTime,
                InjuryTime = this.InjuryTime,
            };
            base.ToModel(model);
            return model;
        }
    }
}
