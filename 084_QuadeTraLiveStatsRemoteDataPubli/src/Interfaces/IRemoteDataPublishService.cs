/*
 * Contract for a per-fixture publishing service. StartPublishing takes an optional sport id and
 * the last event and message sequence numbers. The Write overloads accept each kind of data, and
 * progress queries and status-change notifications report how far publishing has got.
 */
using QuadeTra.LiveStats.DataContracts.Events;
using QuadeTra.LiveStats.RemoteData.Contracts;
using QuadeTra.LiveStats.RemoteData.Publisher.Models;
using System;
using QuadeTra.LiveStats.RemoteData.Publisher.EventArgs;

namespace QuadeTra.LiveStats.RemoteData.Publisher.Interfaces;

public interface IRemoteDataPublishService : IDisposable
{
    event EventHandler<PublishStatusChangedEventArgs> PublishStatusChanged;
    void StartPublishing(int? sportId, int? lastEventSequenceNumber, int? lastMessageSequenceNumber);
    RemoteDataPublisherProgress GetRemoteDataPublisherProgress(string fixtureId, RemoteDataType dataType);
    void Write(Event @event);
    void Write(StatusMessageDto statusMessage);
    void Write(MessageDto message);
    void Write(IMessage message);
    void Write(UnifiedEvent unifiedEvent);
}
