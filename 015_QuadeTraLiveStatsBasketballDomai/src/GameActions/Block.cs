/*
 * Records a block against a field goal. It takes its time from that shot and belongs to the
 * shooting team's opponent, and player checks are passed to the field goal.
 */
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Basketball.DataContracts;

namespace QuadeTra.LiveStats.Basketball.Domain.GameActions
{
    internal sealed class Block : PlayerGameAction
    {
        public Block(int id, FieldGoal fieldGoal, long playerId)
            : base(id)
        {
            Guard.ArgumentNotNull(fieldGoal, "fieldGoal");

            FieldGoal = fieldGoal;
            PlayerId = playerId;
        }

        public override ActionType Type
        {
            get { return ActionType.Block; }
        }

        public override GameTime GameTime
        {
            get { return FieldGoal.GameTime; }
        }

        public override Team Team
        {
            // The blocker defends, so the team is the shooter's opponent.
            get { return FieldGoal.Team.Opponent; }
        }

        /// <summary>
        /// Returns false for an unchanged id. Otherwise the field goal checks the blocker against
        /// the opposing team before true is returned.
        /// </summary>
        public override bool ValidatePlayerId(long? playerId)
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
    }
}
