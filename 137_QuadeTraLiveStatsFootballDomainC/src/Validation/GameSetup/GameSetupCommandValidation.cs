using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.GameSetup.Confirmation;
using QuadeTra.LiveStats.Football.Domain.Commands.Setup;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.GameSetup
{
    /// <summary>
    /// Common set of game setup validations
    /// </summary>
    /// <typeparam name="TCommand">Specific game setup command</typeparam>
    public class GameSetupCommandValidation<TCommand> : FootballCommandValidation<TCommand>
        where TCommand : GameSetupCommandBase
    {
        /// <summary>
        /// Every setup command gets this rule, which stricter checks follow once setup is
        /// confirmed.
        /// </summary>
        public GameSetupCommandValidation()
        {
            AddValidation(new EnforceValidatedGameSetupAfterSetupConfirmedValidation());
        }
    }
}
