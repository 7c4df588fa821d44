/*
 * Aggregate scoped to one fixture, with a deleted flag, transaction events and a way to clear
 * them.
 */
using QuadeTra.LiveStats.DataContracts.Events;

namespace QuadeTra.eScoresheet.Volleyball.Domain;

public interface IVolleyballAggregateRoot
{
    bool Deleted { get;  }

    string FixtureId { get; }

    Event[] TransactionEvents { get; }

    void ClearTransactionEvents();
}
