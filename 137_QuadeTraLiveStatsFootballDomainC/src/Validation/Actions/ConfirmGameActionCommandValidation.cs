/*
 * Registers GameIsNotOverValidation as the only check for ConfirmGameActionCommand, added in the
 * constructor so every instance carries it.
 */
namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions
{
    using QuadeTra.LiveStats.Football.Domain.Commands.Actions;
    using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.State;

    internal class ConfirmGameActionCommandValidation : FootballCommandValidation<ConfirmGameActionCommand>
    {
        public ConfirmGameActionCommandValidation()
        {
            AddValidation(new GameIsNotOverValidation());
        }
    }
}
