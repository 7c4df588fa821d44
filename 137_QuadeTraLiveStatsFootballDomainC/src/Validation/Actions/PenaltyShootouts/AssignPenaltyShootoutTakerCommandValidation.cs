/*
 * Adds one player rule to the shootout registration checks, that the taker id names an active
 * player.
 */
namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.PenaltyShootouts
{
    using Commands.Actions.PenaltyShootouts;
    using Players;

    internal class AssignPenaltyShootoutTakerCommandValidation : PenaltyShootoutRegistrationValidation<AssignPenaltyShootoutTakerCommand>
    {
        public AssignPenaltyShootoutTakerCommandValidation()
        {
            // With one selector, the team comes from the game action the command updates, read
            // from the fixture's action log by its id.
            AddValidation(PlayerValidation
                .ForSinglePlayer<AssignPenaltyShootoutTakerCommand>(c => c.PlayerId)
                .WithPlayerIsActive());
        }
    }
}
