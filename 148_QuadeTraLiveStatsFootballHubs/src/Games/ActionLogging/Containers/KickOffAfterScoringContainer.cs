/*
 * Holds one kick-off-after-scoring action, links it back to this container, and reports it through
 * GetActions and ToModel until RemoveAction detaches it. Workflow completion and data completeness
 * are the same check here, so the container stays open until the kick-off names a team.
 */
using System.Collections.Generic;
using QuadeTra.LiveStats.Football.Hubs.Games.ActionLogging.Actions;
using Models = QuadeTra.LiveStats.Football.Hubs.Games.Models;

namespace QuadeTra.LiveStats.Football.Hubs.Games.ActionLogging.Containers
{
    internal class KickOffAfterScoringContainer : GameActionContainer
    {
        public override Models.Clocks.GameTime GameTime => KickOff?.GameTime;
        public override bool IsWorkflowFinished => IsDataComplete();

        /// <summary>
        /// False when the kick-off was removed or has no team yet, because the null-conditional
        /// gives null in both cases.
        /// </summary>
        public override bool IsDataComplete() =>
            KickOff?.TeamId != null;

        public KickOffAfterScoring KickOff { get; private set; }

        public KickOffAfterScoringContainer(KickOffAfterScoring kickOff)
        {
            this.KickOff = kickOff;
            kickOff.Container = this;
        }

        public override IEnumerable<GameAction> GetActions()
        {
            if (this.KickOff != null)
                yield return this.KickOff;
        }

        public override void RemoveAction(GameAction action)
        {
            // Matching is by Id, so an action with any other Id leaves the container unchanged.
            if (this.KickOff != null && this.KickOff.Id == action.Id)
            {
                this.KickOff.Container = null;
                this.KickOff = null;
            }
        }

        public override Models.Containers.ActionContainer ToModel()
        {
            var model = new Models.Containers.KickOffAfterScoringContainer()
            {
                Type = Models.Containers.ContainerType.KickOffAfterScoring,
                KickOff = KickOff,
            };
            base.ToModel(model);
            return model;
        }
    }
}
