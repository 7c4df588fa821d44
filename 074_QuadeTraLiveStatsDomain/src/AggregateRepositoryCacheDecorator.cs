/*
 * Wraps another aggregate repository with an in-memory cache keyed by fixture id and aggregate id,
 * so repeated Get calls return the same instance without replaying events again. Every cache read
 * and write happens under one lock. Get loads through the inner repository on a miss. Store writes
 * through to the inner repository first and then caches the stored instance. The Reset and
 * InvalidateCache methods only drop cache entries and never call the inner repository.
 */
using QuadeTra.LiveStats.Core;

namespace QuadeTra.LiveStats.Domain;

public class AggregateRepositoryCacheDecorator<TAggregate, TAggregateId> : IAggregateRepository<TAggregate, TAggregateId>
    where TAggregate : AggregateRoot<TAggregateId>
{
    private readonly IAggregateRepository<TAggregate, TAggregateId> _repository;
    private readonly Dictionary<string, TAggregate> _cache;
    private readonly object _lockObject = new();

    public AggregateRepositoryCacheDecorator(IAggregateRepository<TAggregate, TAggregateId> repository)
    {
        Guard.ArgumentNotNull(repository, nameof(repository));
        _cache = [];
        _repository = repository;
    }

    public TAggregate Get(string fixtureId, TAggregateId aggregateId)
    {
        string key = GetKey(fixtureId, aggregateId);
        lock (_lockObject)
        {
            if (!_cache.TryGetValue(key, out TAggregate? value))
            {
                value = _repository.Get(fixtureId, aggregateId);
                // A null result is not cached, so a later Get for the same key asks the inner
                // repository again.
                if (value != null)
                {
                    _cache[key] = value;
                }
            }

            return value;
        }
    }

    public void Store(AggregateRoot<TAggregateId> aggregate)
    {
        lock (_lockObject)
        {
            _repository.Store(aggregate);
            string key = GetKey(aggregate.FixtureId, aggregate.Id);
            // The entry is written only after the inner store returns, so a failed store leaves
            // the cache as it was.
            _cache[key] = (TAggregate)aggregate;
        }
    }

    public void Reset(string fixtureId, TAggregateId aggregateId)
    {
        InvalidateCache(GetKey(fixtureId, aggregateId));
    }

    public void Reset()
    {
        InvalidateCache();
    }

    public void InvalidateCache()
    {
        lock (_lockObject)
        {
            _cache.Clear();
        }
    }

    public void InvalidateCache(string key)
    {
        lock (_lockObject)
        {
            _cache.Remove(key);
        }
    }

    protected virtual string GetKey(string fixtureId, TAggregateId aggregateId)
    {
        // For example, fixture "F1" with aggregate id 7 gives "F1/7", and a null id gives
        // "F1/null".
        return $"{fixtureId}/{aggregateId?.ToString() ?? "null"}";
    }
}
