/*
 * Names the player fouled in a foul. It shares the foul's time, belongs to the fouling team's
 * opponent, and may carry no player id.
 */
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Basketball.DataContracts;

namespace QuadeTra.LiveStats.Basketball.Domain.GameActions
{
    internal sealed class FoulOn : PlayerGameAction
    {
        public FoulOn(int id, Foul foul, long? playerId)
            : base(id)
        {
            Guard.ArgumentNotNull(foul, "foul");
            Foul = foul;
            PlayerId = playerId;
        }

        public override ActionType Type
        {
            get { return ActionType.FoulOn; }
        }

        public override GameTime GameTime
        {
            get { return Foul.GameTime; }
        }

        public override Team Team
        {
            // The fouled player is on the side that did not commit the foul.
            get { return Foul.Team.Opponent; }
        }

        public Foul Foul { get; }

        public override GameAction GetParent()
        {
            return Foul;
        }

        public override bool ValidatePlayerId(long? playerId)
        {
            // The activity check runs before the comparison, even for an unchanged id; true means
            // the id differs.
            CheckPlayerIsActive(playerId);
            return PlayerId != playerId;
        }
    }
}
