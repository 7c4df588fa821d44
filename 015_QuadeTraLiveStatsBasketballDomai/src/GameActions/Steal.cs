/*
 * Records a steal that exists only as the child of a turnover. Its game time comes from that
 * turnover and its team is the turnover team's opponent, so it always follows the turnover it
 * belongs to.
 */
using System;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.Domain.Extensions;
using QuadeTra.LiveStats.Basketball.Domain.Properties;
using QuadeTra.LiveStats.Core;

namespace QuadeTra.LiveStats.Basketball.Domain.GameActions
{
    internal sealed class Steal : PlayerGameAction
    {
        public override ActionType Type => ActionType.Steal;
        public override GameTime GameTime => Turnover.GameTime;
        public override Team Team => Turnover.Team.Opponent;
        public Turnover Turnover { get; }

        public Steal(int id, Turnover turnover) : base(id)
        {
            Guard.ArgumentNotNull(turnover, nameof(turnover));
            Turnover = turnover;
        }

        /// <summary>
        /// A null id throws and the player must be active. The result tells whether the id would
        /// change.
        /// </summary>
        public override bool ValidatePlayerId(long? playerId)
        {
            if (playerId == null)
            {
                throw new ArgumentNullException(nameof(playerId));
            }
            CheckPlayerIsActive(playerId);
            return PlayerId != playerId;
        }

        /// <summary>
        /// Possession goes to the stealing team.
        /// </summary>
        public override TeamIdDto? GetBallPossession() => Team.Id;
        public override GameAction GetParent() => Turnover;
    }
}
