using System;

namespace QuadeTra.LiveStats.Messaging.ServiceBus.InMemory
{
    /// <summary>
    /// Implements a service bus factory that creates interconnected instances of <see cref="IServiceBus"/> that
    /// exist within the same application domain (in-memory). In-memory service buses can exchange messages but
    /// cannot communicate with a service bus using a different configuration. In other words, two or more
    /// in memory service buses only communicate with each other if two or more in-memory service bus instances
    /// are created from the same factory.
    /// </summary>
    public interface IInMemoryServiceBusFactory
    {
        /// <summary>
        /// Produces a new in-memory service bus, if automatic processing was enabled for one of the factory methods then it
        /// must be <see cref="IDisposable"/> so that exhisting queues can be shutdown. If automatic processing was disabled,
        /// then disposing the service bus may not be a bad idea if, for example, <see cref="IServiceBusManager.ShutdownAllQueues"/>
        /// or <see cref="IServiceBusManager.ShutdownQueue"/> methods are used to shutdown queues.
        /// </summary>
        IServiceBus CreateServiceBus();
    }
}
