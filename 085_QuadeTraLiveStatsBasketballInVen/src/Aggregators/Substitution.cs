/*
 * A game action that carries a group id alongside the action id it passes to the base.
 */
using System;

namespace QuadeTra.LiveStats.Basketball.InVenueFeed.Aggregators
{
    internal class Substitution : GameAction
    {
        public Substitution(int id, Guid groupId) : base(id)
        {
            GroupId = groupId;
        }

        public Guid GroupId { get; }
    }
}
