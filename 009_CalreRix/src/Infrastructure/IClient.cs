/*
 * Disposable connectable client abstraction. GetStream receives the server settings when it
 * produces the INetworkStream.
 */
using System;
using System.Threading.Tasks;
using CalreRix.Configuration;

namespace CalreRix.Infrastructure
{
    public interface IClient : IDisposable
    {
        bool Connected { get; }

        Task ConnectAsync(string host, int port);
        INetworkStream GetStream(IServerConfiguration serverConfiguration);
        void Close();
    }
}
