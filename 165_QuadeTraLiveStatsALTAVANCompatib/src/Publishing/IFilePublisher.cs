/*
 * Contract for a disposable, startable publisher of named byte content, identified by a connection
 * id and reporting its status, status changes and last error.
 */
using System;
using QuadeTra.LiveStats.ALTAVAN.Compatibility.Shared.Output;

namespace QuadeTra.LiveStats.ALTAVAN.Compatibility.Shared.Publishing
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
