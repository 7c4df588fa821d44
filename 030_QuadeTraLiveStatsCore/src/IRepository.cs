/*
 * Declares loading aggregate roots by identifier, storing and removing them, with both tied to one
 * identifier type.
 */
namespace QuadeTra.LiveStats.Core
{
    public interface IRepository<in TId, TAggregate> where TAggregate : IAggregateRoot<TId>
    {
        TAggregate Load(TId id);

        void Store(TAggregate aggregate);

        void Remove(TAggregate aggregate);
    }
}
