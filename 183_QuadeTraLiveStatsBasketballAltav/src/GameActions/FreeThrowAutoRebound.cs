/*
 * A rebound attached to a free throw that reports the shot's game time and team instead of holding
 * its own. It cannot be removed while the free throw is a miss, and its comparison ignores the
 * player.
 */
using System;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Extensions;
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Properties;
using QuadeTra.LiveStats.Domain;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.GameActions
{
    internal sealed class FreeThrowAutoRebound : Rebound
    {
        public override GameTime GameTime { get { return Shot.GameTime; } }

        public override Team Team { get { return Shot.Team; } }

        public FreeThrowAutoRebound(int id, FreeThrow freeThrow) : base(id, freeThrow) { }

        public override void ValidateRemoval()
        {
            // Removal is allowed only after the free throw succeeded; a missed shot keeps this
            // rebound, so the call throws.
            if (!Shot.Succeeded)
            {
                throw ErrorCode.CannotRemoveAutomaticallyAddedRebound.Exception(Resources.CannotRemoveAutomaticallyAddedRebound);
            }
        }

        public override bool DoAttributesDiffer(TeamId teamId, GameTime time, int? playerId)
        {
            // playerId is ignored, so only a different team or a game time that compares unequal
            // counts as a difference.
            return Team.Id != teamId || GameTime.CompareTo(time) != 0;
        }
    }
}
