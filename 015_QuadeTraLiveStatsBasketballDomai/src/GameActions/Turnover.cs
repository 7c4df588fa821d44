/*
 * Base for turnovers: it fixes a non-null team at construction and leaves location to subclasses.
 * Possession goes to the opponent of the team that lost the ball.
 */
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Basketball.Domain.Extensions;
using QuadeTra.LiveStats.Basketball.Domain.Properties;

namespace QuadeTra.LiveStats.Basketball.Domain.GameActions
{
    internal abstract class Turnover : PlayerGameAction, IGameActionWithLocation
    {
        public override ActionType Type => ActionType.Turnover;
        public override Team Team { get; }
        public abstract CourtLocation Location { get; set; }

        protected Turnover(int id, Team team) : base(id)
        {
            Guard.ArgumentNotNull(team, nameof(team));
            Team = team;
        }

        /// <summary>
        /// Requires an active player and returns true only when the id differs from the current
        /// one.
        /// </summary>
        public override bool ValidatePlayerId(long? playerId)
        {
            CheckPlayerIsActive(playerId);
            return PlayerId != playerId;
        }

        public override TeamIdDto? GetBallPossession() => Team.Opponent.Id;
    }
}
