/*
 * Base for actions tied to one player. Subclasses validate player ids and may override PlayerId,
 * and the player is expected on court unless a subclass says otherwise.
 */
using QuadeTra.LiveStats.Basketball.DataContracts;
namespace QuadeTra.LiveStats.Basketball.Domain.GameActions
{
    internal abstract class PlayerGameAction : GameAction, IGameActionWithPlayer
    {
        protected PlayerGameAction(int id) : base(id)
        {
        }

        public abstract bool ValidatePlayerId(long? playerId);

        public virtual long? PlayerId { get; set; }

        public virtual bool PlayerShouldBeOnCourt => true;

        public bool DoesPlayerDiffer(long? playerId)
        {
            // Compares nullable ids, so two nulls count as equal and a null against any id counts
            // as a difference.
            return PlayerId != playerId;
        }
    }
}
