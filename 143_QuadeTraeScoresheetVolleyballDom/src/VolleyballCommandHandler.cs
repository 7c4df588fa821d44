/*
 * Generic base for volleyball command handlers, accepting only VolleyballCommand types, that keeps
 * an injected repository for subclasses to use.
 */
using QuadeTra.eScoresheet.Volleyball.Domain.Commands;
using QuadeTra.LiveStats.Domain.CommandHandlers;

namespace QuadeTra.eScoresheet.Volleyball.Domain
{
    public abstract class VolleyballCommandHandler<TCommand> : CommandHandlerBase<TCommand> where TCommand : VolleyballCommand
    {
        protected readonly IVolleyballRepository Repository;

        protected VolleyballCommandHandler(IVolleyballRepository repository)
        {
            Repository = repository;
        }
    }
}
