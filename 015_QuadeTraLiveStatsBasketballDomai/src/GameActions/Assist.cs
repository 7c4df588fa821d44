/*
 * Models an assist credited on a shot. Its time and team are read from that shot, which is also
 * its parent, and any player change is checked against the shot's assist rules before it is
 * accepted.
 */
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Synchronization;

namespace QuadeTra.LiveStats.Basketball.Domain.GameActions
{
    internal sealed class Assist : PlayerGameAction
    {
        public Assist(int id, Shot shot, long playerId)
            : base(id)
        {
            Guard.ArgumentNotNull(shot, "shot");

            Shot = shot;
            PlayerId = playerId;
        }

        public override ActionType Type
        {
            get { return ActionType.Assist; }
        }

        public override GameTime GameTime
        {
            get { return Shot.GameTime; }
        }

        public override Team Team
        {
            get { return Shot.Team; }
        }

        public Shot Shot { get; }

        public override GameAction GetParent()
        {
            return Shot;
        }

        /// <summary>
        /// Returns false when the id is unchanged, so nothing is validated. Otherwise the shot
        /// validates the assisting player and may throw, and true signals that the id can be
        /// applied.
        /// </summary>
        public override bool ValidatePlayerId(long? playerId)
        {
            if (PlayerId == playerId)
            {
                return false;
            }
            Shot.ValidateAssistPlayer(playerId);
            return true;
        }
    }
}
