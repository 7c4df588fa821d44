using System;
using System.Linq;
using QuadeTra.LiveStats.Domain;
using Event = QuadeTra.LiveStats.Domain.Events.Event;

namespace QuadeTra.LiveStats.GameServer.ProcessManagers
{
    /// <summary>
    /// While a command runs inside a <see cref="UnitOfWork"/>, the events of the aggregates it stores
    /// are queued on that unit of work, so the process managers see them and the unit stores them
    /// all at once on commit. Outside a unit of work, and for the unit's own commit, storing goes to
    /// the decorated repository.
    /// </summary>
    public class ProcessManagersRepositoryDecorator : IRepository
    {
        private readonly IRepository repository;

        public ProcessManagersRepositoryDecorator(IRepository repository)
        {
            this.repository = repository;
        }

        public TAggregate Get<TAggregate>(string id) where TAggregate : AggregateRoot, new()
        {
            return repository.Get<TAggregate>(id);
        }

        public void Store(AggregateRoot aggregate)
        {
            var unitOfWork = UnitOfWork.Current;
            if (unitOfWork == null || unitOfWork.IsCommitting)
            {
                repository.Store(aggregate);
                return;
            }

            unitOfWork.QueueEvents(aggregate.TransactionEvents.Cast<Event>().ToArray());
            aggregate.ClearTransactionEvents();
        }

        public void Store(AggregateRoot[] aggregates)
        {
            var unitOfWork = UnitOfWork.Current;
            if (unitOfWork == null || unitOfWork.IsCommitting)
            {
                repository.Store(aggregates);
                return;
            }

            Array.ForEach(aggregates, Store);
        }

        public void Reset()
        {
            repository.Reset();
        }
    }
}
