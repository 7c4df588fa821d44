/*
 * Base for actions tied to a specific play, adding a play id that cannot change after construction
 * on top of the drive-level GameAction.
 */
using System;

namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.ActionLogs.Actions
{
    public abstract class PlayGameAction : GameAction
    {
        public Guid PlayId { get; }

        protected PlayGameAction(Guid id, Guid driveId, Guid playId) :
            base(id, driveId)
        {
            PlayId = playId;
        }
    }
}
