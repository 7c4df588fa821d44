/*
 * Base for turnover actions: fixes the team at construction, leaves Location to subclasses, checks
 * only that a candidate player is active, and hands possession to the opposing team.
 */
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Extensions;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Domain.Events;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.GameActions
{
    internal abstract class Turnover : PlayerGameAction, IGameActionWithLocation
    {
        protected Turnover(int id, Team team)
            : base(id)
        {
            Guard.ArgumentNotNull(team, "team");
            Team = team;
        }

        public override ActionType Type
        {
            get { return ActionType.Turnover; }
        }

        public override Team Team { get; }

        public abstract CourtLocation Location { get; set; }

        public override bool ValidatePlayerId(int? playerId)
        {
            CheckPlayerIsActive(playerId);
            // True when the candidate differs from the current player.
            return playerId != PlayerId;
        }

        public override TeamId? GetBallPosession()
        {
            // After a turnover, possession belongs to the opponent of the team that lost the ball.
            return Team.Opponent.Id;
        }
    }
}
