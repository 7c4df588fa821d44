/*
 * Fetches aggregates by id, persists one or several of them, and resets any state an
 * implementation keeps.
 */
namespace QuadeTra.LiveStats.Domain
{
    public interface IRepository
    {
        TAggregate Get<TAggregate>(string id) where TAggregate : AggregateRoot, new();
        void Store(AggregateRoot aggregate);
        void Store(AggregateRoot[] aggregates);
        void Reset();
    }
}
