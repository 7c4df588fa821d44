using System;
using System.Threading.Tasks;

namespace CalreRix.Infrastructure
{
    /// <summary>
    /// The stream of a connected client, as the library reads and writes it; NetworkStream wraps
    /// the socket stream behind it.
    /// </summary>
    public interface INetworkStream : IDisposable
    {
        bool CanWrite { get; }
        int WriteTimeout { get; set; }
        int ReadTimeout { get; set; }

        Task<int> ReadAsync(byte[] buffer, int offset, int count);
        Task WriteAsync(byte[] buffer, int offset, int count);
        void Close();
    }
}
