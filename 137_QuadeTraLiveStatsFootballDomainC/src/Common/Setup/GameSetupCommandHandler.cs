/*
 * Base for game-setup command handlers, limited to commands derived from GameSetupCommandBase. It
 * routes the base handler's Execute into ExecuteGameSetupCommand, so subclasses implement only
 * that step.
 */
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation;
using QuadeTra.LiveStats.Football.Domain.Commands.Setup;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Common.Setup;

internal abstract class GameSetupCommandHandler<TCommand> : FootballCommandHandlerBase<TCommand>
    where TCommand : GameSetupCommandBase
{
    /// <summary>
    /// Execute only forwards, so any step common to all setup commands would go here, before or
    /// after the call.
    /// </summary>
    protected override void Execute(TCommand command, Fixture fixture)
    {
        ExecuteGameSetupCommand(command, fixture);
    }

    /// <summary>
    /// Each setup handler puts its fixture changes here. The repository and validation are passed
    /// on to the football base unchanged.
    /// </summary>
    protected abstract void ExecuteGameSetupCommand(TCommand command, Fixture fixture);

    protected GameSetupCommandHandler(IAggregateRepository<Fixture, string> repository,
        ICommandValidation<TCommand> validation)
        : base(repository, validation)
    {
    }
}
