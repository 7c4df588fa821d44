/*
 * Rejects any football command when the fixture's current period is not the penalty shootout,
 * throwing the game error without a message. Whether the period is in progress is not checked
 * here.
 */
namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.PenaltyShootouts
{
    using Commands;
    using QuadeTra.LiveStats.Football.Domain.Extensions;
    using Domain.State;

    internal class CurrentPhaseIsPenaltyShootoutValidation : ICommandValidation<FootballCommandBase>
    {
        public void Validate(FootballCommandBase command, Fixture fixture)
        {
            if (fixture.CurrentPeriod.Id != Phase.PenaltyShootout)
            {
                throw ErrorCodes.Game.CurrentPhaseIsNotPenaltyShootout.Exception();
            }
        }
    }
}
