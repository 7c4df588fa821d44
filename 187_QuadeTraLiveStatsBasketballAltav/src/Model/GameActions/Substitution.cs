/*
 * Records one player going in or out for a team at a given time, with a Guid supplied by the
 * caller. The display text depends only on IsOut, and with the base summary it adds nothing to the
 * stats counts.
 */
using QuadeTra.LiveStats.Basketball.Altavel.Aggregators.Common;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts;
using QuadeTra.LiveStats.Basketball.Altavel.PlayByPlay.Properties;
using System;

namespace QuadeTra.LiveStats.Basketball.Altavel.PlayByPlay.Model.GameActions
{
    public sealed class Substitution : GameAction
    {
        public Guid GroupId { get; }
        public bool IsOut { get; internal set; }

        public Substitution(int id, GameTime time, TeamIdDto teamId, bool isOut, Player player, Guid groupId)
            : base(id)
        {
            TeamId = teamId;
            Time = time;
            Player = player;
            IsOut = isOut;
            GroupId = groupId;
        }

        public override string GetDisplayString()
        {
            return IsOut ? Resources.SubstitutionOut : Resources.SubstitutionIn;
        }
    }
}
