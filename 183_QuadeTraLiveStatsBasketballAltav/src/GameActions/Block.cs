/*
 * Represents a block as a child action of a field goal. It takes the shot's time, and its team is
 * always the shooting team's opponent, so both follow any edit of the field goal.
 */
using QuadeTra.LiveStats.Core;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.GameActions
{
    internal sealed class Block : PlayerGameAction
    {
        public override ActionType Type => ActionType.Block;

        public override GameTime GameTime => FieldGoal.GameTime;
        
        public override Team Team => FieldGoal.Team.Opponent;
        
        /// <summary>
        /// Returns false for an unchanged id. A new id goes through the field goal's block-player
        /// check, which tests it against the opposing team, before true is returned.
        /// </summary>
        public override bool ValidatePlayerId(int? playerId)
        {
            if (PlayerId == playerId)
            {
                return false;
            }

            FieldGoal.ValidateBlockPlayer(playerId);

            return true;
        }

        public FieldGoal FieldGoal { get; }

        public override GameAction GetParent()
        {
            return FieldGoal;
        }

        public Block(int id, FieldGoal fieldGoal, int playerId) : base(id)
        {
            Guard.ArgumentNotNull(fieldGoal, nameof(fieldGoal));

            FieldGoal = fieldGoal;
            PlayerId = playerId;
        }
    }
}
