using QuadeTra.LiveStats.DataContracts.Commands;

namespace QuadeTra.LiveStats.Domain.CommandHandlers;

public abstract partial class CommandHandlerBase<TCommand> : ICommandHandler where TCommand : Command
{
    /// <summary>
    /// Typed entry point each handler implements for its own command type.
    /// </summary>
    protected abstract void Execute(TCommand command);
}
