/*
 * Represents the player fouled in a foul, as a child action of that foul. Its time comes from the
 * foul, and its team is the fouling team's opponent. The player id may be null.
 */
using QuadeTra.LiveStats.Core;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.GameActions
{
    internal sealed class FoulOn : PlayerGameAction
    {
        public override ActionType Type => ActionType.FoulOn;

        public override GameTime GameTime => Foul.GameTime;

        public override Team Team => Foul.Team.Opponent;

        public Foul Foul { get; }

        public FoulOn(int id, Foul foul, int? playerId) : base(id)
        {
            Guard.ArgumentNotNull(foul, nameof(foul));
            Foul = foul;
            PlayerId = playerId;
        }

        public override GameAction GetParent()
        {
            return Foul;
        }

        /// <summary>
        /// Active status is checked before the unchanged-id test, so even an unchanged id must
        /// belong to an active player.
        /// </summary>
        public override bool ValidatePlayerId(int? playerId)
        {
            CheckPlayerIsActive(playerId);
            return PlayerId != playerId;
        }
    }
}
