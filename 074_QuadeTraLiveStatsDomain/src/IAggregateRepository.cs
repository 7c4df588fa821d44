/*
 * Repository contracts in two layers: the base covers storing and resetting by id type alone, and
 * the derived one adds a typed Get.
 */
namespace QuadeTra.LiveStats.Domain;

public interface IAggregateRepository<TAggregateId>
{
    void Store(AggregateRoot<TAggregateId> aggregate);
    void Reset(string fixtureId, TAggregateId aggregateId);
    void Reset();
}

/// <summary>
/// The out modifier lets a repository of a derived aggregate be used where one of its base
/// aggregate is expected.
/// </summary>
public interface IAggregateRepository<out TAggregate, TAggregateId> : IAggregateRepository<TAggregateId>
    where TAggregate : AggregateRoot<TAggregateId>
{
    TAggregate Get(string fixtureId, TAggregateId aggregateId);
}
