/*
 * Contract for reaching per-fixture publish services by fixture id. Its Write overloads mirror
 * those of IRemoteDataPublishService with the fixture id added. TryGetRemoteDataPublishService
 * looks up a fixture's service and reports through its return value whether one was found.
 * Progress queries and status-change notifications are exposed at the manager level.
 */
using System;
using QuadeTra.LiveStats.DataContracts.Events;
using QuadeTra.LiveStats.RemoteData.Contracts;
using QuadeTra.LiveStats.RemoteData.Publisher.Models;
using QuadeTra.LiveStats.RemoteData.Publisher.EventArgs;

namespace QuadeTra.LiveStats.RemoteData.Publisher.Interfaces;

public interface IRemoteDataPublishServiceManager
{
    event EventHandler<PublishStatusChangedEventArgs> PublishStatusChanged;
    RemoteDataPublisherProgress GetRemoteDataPublisherProgress(string fixtureId, RemoteDataType remoteDataType);
    bool TryGetRemoteDataPublishService(string fixtureId, out IRemoteDataPublishService service);
    void Write(string fixtureId, MessageDto message);
    void Write(string fixtureId, IMessage message);
    void Write(string fixtureId, Event @event);
    void Write(string fixtureId, StatusMessageDto statusMessage);
    void Write(string fixtureId, UnifiedEvent unifiedEvent);
}
