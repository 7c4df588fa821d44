/*
 * Represents an assist as a child action of a shot. Its game time and team are read from that shot
 * on each access rather than stored, so they follow any later edit of the shot.
 */
using QuadeTra.LiveStats.Core;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.GameActions
{
    internal sealed class Assist : PlayerGameAction
    {
        public override ActionType Type => ActionType.Assist;

        public override GameTime GameTime => Shot.GameTime;

        public override Team Team => Shot.Team;

        public Shot Shot { get; }
        
        public override GameAction GetParent()
        {
            return Shot;
        }

        /// <summary>
        /// Returns false when the id is unchanged, so callers can skip the update. Otherwise it
        /// hands the new player to the owning shot's assist check and reports true.
        /// </summary>
        public override bool ValidatePlayerId(int? playerId)
        {
            if (PlayerId == playerId)
            {
                return false;
            }

            Shot.ValidateAssistPlayer(playerId);

            return true;
        }

        public Assist(int id, Shot shot, int playerId) : base(id)
        {
            Guard.ArgumentNotNull(shot, nameof(shot));
            Shot = shot;
            PlayerId = playerId;
        }
    }
}
