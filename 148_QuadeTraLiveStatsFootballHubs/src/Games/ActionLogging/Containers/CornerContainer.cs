/*
 * Wraps a single corner as a game-action container. Its workflow counts as finished exactly when
 * IsDataComplete holds, and the constructor and RemoveAction link and unlink the corner the same
 * way the other single-action containers do.
 */
using System.Collections.Generic;
using QuadeTra.LiveStats.Football.Hubs.Games.ActionLogging.Actions;
using QuadeTra.LiveStats.Football.Hubs.Games.Models.Clocks;

namespace QuadeTra.LiveStats.Football.Hubs.Games.ActionLogging.Containers
{
    internal class CornerContainer
        : GameActionContainer
    {
        public override GameTime GameTime => Corner?.GameTime;

        public override bool IsWorkflowFinished => IsDataComplete();
        public override Models.Containers.ActionContainer ToModel()
        {
            var model = new Models.Containers.CornerContainer()
            {
                Type = Models.Containers.ContainerType.Corner,
                Corner = Corner,
            };
            ToModel(model);
            return model;
        }

        public Corner Corner { get; private set; }

        public CornerContainer(Corner corner) => (Corner = corner).Container = this;

        /// <summary>
        /// Requires a pitch location, confirmation and a nonzero team id, then either completion by
        /// a following action or a recorded ball landing location. For example, a confirmed corner
        /// for team 5 with a location, no landing location and IsCompletedByAction false returns
        /// false.
        /// </summary>
        public override bool IsDataComplete()
        {
            if (Corner?.PitchLocation == null 
                || !Corner.IsConfirmed 
                || Corner.TeamId == 0)
            {
                return false;
            }

            if (Corner.IsCompletedByAction)
            {
                return true;
            }

            return Corner?.TakenDetails?.BallLandingLocation != null;
        }

        public override IEnumerable<GameAction> GetActions()
        {
            if (Corner != null) {
                yield return Corner;
            }
        }

        public override void RemoveAction(GameAction action)
        {
            // After removal the container yields no actions and its game time is null.
            if (Corner != null && Corner?.Id == action.Id) {
                Corner.Container = null;
                Corner = null;
            }
        }
    }
}
