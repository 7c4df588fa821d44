/*
 * Wraps another repository with an in-memory cache of aggregates keyed by id and type name. Get
 * returns the cached instance when one is present. Otherwise it loads through the inner repository
 * and caches any non-null result, so later callers share that same object. Store delegates first
 * and caches only after the inner call returns, so a failed store leaves the cache untouched.
 * Reset empties the cache.
 */
using System;
using System.Collections.Generic;

namespace QuadeTra.LiveStats.Domain
{
    public class GenericRepositoryCacheDecorator : IRepository
    {
        private readonly object lockObject = new object();
        private readonly IRepository repository;

        private readonly Dictionary<string, AggregateRoot> cache;

        public GenericRepositoryCacheDecorator(IRepository repo)
        {
            cache = new Dictionary<string, AggregateRoot>();
            repository = repo;
        }

        public TAggregate Get<TAggregate>(string id) where TAggregate : AggregateRoot, new()
        {
            var key = FormatKey(typeof (TAggregate), id);
            AggregateRoot aggregate;
            lock (lockObject)
            {
                if (!cache.TryGetValue(key, out aggregate))
                {
                    aggregate = (AggregateRoot) repository.Get<TAggregate>(id);
                    if (aggregate != null)
                    {
                        cache[key] = aggregate;
                    }
                }
            }
            return aggregate as TAggregate;
        }

        public void Reset()
        {
            lock (lockObject)
            {
                cache.Clear();
            }
        }

        public void Store(AggregateRoot aggregate)
        {
            repository.Store(aggregate);
            lock (lockObject)
            {
                CacheAggregate(aggregate);
            }
        }

        public void Store(AggregateRoot[] aggregates)
        {
            // The inner store runs outside the lock, and only the cache update is locked.
            repository.Store(aggregates);
            lock (lockObject)
            {
                foreach (var aggregarte in aggregates)
                {
                    CacheAggregate(aggregarte);
                }
            }
        }

        private static string FormatKey(Type aggregarteType, string id)
        {
            // For example, id "42" and type A.B.Match give the key "42_A.B.Match".
            return string.Format("{0}_{1}", id, aggregarteType.FullName);
        }

        private void CacheAggregate(AggregateRoot aggregate)
        {
            // The key uses the runtime type, so Get finds this entry only when it is called with
            // that exact concrete type.
            var key = FormatKey(aggregate.GetType(), aggregate.Id);
            cache[key] = aggregate;
        }
    }
}
