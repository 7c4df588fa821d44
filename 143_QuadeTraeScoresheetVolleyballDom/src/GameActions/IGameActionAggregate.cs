/*
 * Game action aggregate with an id, an action type and a delete operation.
 */
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameActions;

namespace QuadeTra.eScoresheet.Volleyball.Domain.GameActions;

public interface IGameActionAggregate : IVolleyballAggregateRoot
{
    Guid Id { get; }

    ActionType ActionType { get; }

    void Delete();
}
