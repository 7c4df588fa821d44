namespace QuadeTra.LiveStats.Domain.CommandHandlers;

public abstract partial class CommandHandlerBase<TCommand>
{
    /// <summary>
    /// The repository handlers load their aggregate from and store it to; unset for handlers that
    /// bring their own.
    /// </summary>
    protected IRepository Repository { get; }

    protected CommandHandlerBase()
    {
    }

    protected CommandHandlerBase(IRepository repository)
    {
        Repository = repository;
    }
}
