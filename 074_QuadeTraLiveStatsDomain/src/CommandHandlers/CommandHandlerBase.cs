using QuadeTra.LiveStats.DataContracts.Commands;

namespace QuadeTra.LiveStats.Domain.CommandHandlers;

public abstract partial class CommandHandlerBase<TCommand> : ICommandHandler where TCommand : Command
{
    /// <summary>
    /// Typed entry point each handler implements for its own command type.
    /// </summary>
    protected abstract void Execute(TCommand command);

    /// <summary>
    /// Runs the typed handler inside a CommandExecutionContext of the command, so the events and
    /// DomainExceptions it raises carry the command's fixture, ids and user.
    /// </summary>
    void ICommandHandler.Execute(Command command)
    {
        using (CommandExecutionContext.Initialize(command.FixtureId, command.CorrelationId, command.Id, command.UserId, command.Source))
        {
            Execute((TCommand)command);
        }
    }
}
