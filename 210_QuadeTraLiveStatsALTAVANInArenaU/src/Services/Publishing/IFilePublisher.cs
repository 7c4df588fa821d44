/*
 * Publishes named byte content for one output connection, identified by ConnectionId. Start and
 * Stop drive its Status, StatusChanged signals changes, and LastError holds error text. It is
 * disposable, so its owner must dispose it.
 */
using System;
using QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Domain.OutputConnections;

namespace QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Services.Publishing
{
    public interface IFilePublisher : IDisposable
    {
        Guid ConnectionId { get; }
        FilePublisherStatus Status { get; }
        string LastError { get; set; }

        event EventHandler StatusChanged; 

        void Publish(string fileName, byte[] content);
        void Start();
        void Stop();
    }
}
