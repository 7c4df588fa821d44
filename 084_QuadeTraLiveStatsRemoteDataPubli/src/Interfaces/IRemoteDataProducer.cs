/*
 * Contract for sending one fixture's data to a remote transport. It covers events, messages in two
 * forms, status messages and unified events, and each call is asynchronous and cancellable.
 * Because the interface extends IDisposable, callers must dispose a producer when they are done
 * with it.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using QuadeTra.LiveStats.DataContracts.Events;
using QuadeTra.LiveStats.RemoteData.Contracts;

namespace QuadeTra.LiveStats.RemoteData.Publisher.Interfaces;

public interface IRemoteDataProducer : IDisposable
{
    Task ProduceEventAsync(string fixtureId, Event @event, CancellationToken cancellationToken);
    Task ProduceMessageAsync(string fixtureId, MessageDto message, CancellationToken cancellationToken);
    Task ProduceMessageAsync(string fixtureId, IMessage message, CancellationToken cancellationToken);
    Task ProduceStatusMessageAsync(string fixtureId, StatusMessageDto statusMessage, CancellationToken cancellationToken);
    Task ProduceUnifiedEventAsync(string fixtureId, UnifiedEvent unifiedEvent, CancellationToken cancellationToken);
}
