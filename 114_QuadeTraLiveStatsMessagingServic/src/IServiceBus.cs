using System;

namespace QuadeTra.LiveStats.Messaging.ServiceBus
{
    /// <summary>
    /// A whole service bus: publishes and requests through <see cref="IServiceBusPublisher"/>,
    /// subscribes through <see cref="IServiceBusListener"/>, and is disposed by its owner.
    /// </summary>
    public interface IServiceBus : IServiceBusPublisher, IServiceBusListener, IDisposable
    {
    }
}
