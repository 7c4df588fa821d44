/*
 * Wraps System.Net.Sockets.NetworkStream behind INetworkStream. Every member forwards directly to
 * the wrapped stream, so reads, writes, timeouts, closing and disposal behave exactly as the
 * framework stream does.
 */
using System;
using System.Threading.Tasks;

namespace CalreRix.Infrastructure
{
    public class NetworkStream : INetworkStream, IDisposable
    {
        /// <summary>
        /// This is the single stream that every member acts on; Close and Dispose release it
        /// directly.
        /// </summary>
        private readonly System.Net.Sockets.NetworkStream _networkStream;

        public bool CanWrite
        {
            get
            {
                return _networkStream.CanWrite;
            }
        }

        public int WriteTimeout
        {
            get
            {
                return _networkStream.WriteTimeout;
            }
            set
            {
                _networkStream.WriteTimeout = value;
            }
        }

        /// <summary>
        /// Framework timeouts are in milliseconds, and -1 means infinite. They govern only
        /// synchronous Read and Write, not the ReadAsync and WriteAsync exposed here.
        /// </summary>
        public int ReadTimeout
        {
            get
            {
                return _networkStream.ReadTimeout;
            }
            set
            {
                _networkStream.ReadTimeout = value;
            }
        }

        public NetworkStream(System.Net.Sockets.NetworkStream networkStream)
        {
            _networkStream = networkStream;
        }

        /// <summary>
        /// This may return fewer bytes than count. A result of 0 means the remote side closed the
        /// connection.
        /// </summary>
        public Task<int> ReadAsync(byte[] buffer, int offset, int count)
        {
            return _networkStream.ReadAsync(buffer,offset, count);
        }

        public Task WriteAsync(byte[] buffer, int offset, int count)
        {
            return _networkStream.WriteAsync(buffer, offset, count);
        }

        /// <summary>
        /// Stream.Close disposes the framework stream, so after Close further reads and writes
        /// throw ObjectDisposedException.
        /// </summary>
        public void Close()
        {
            _networkStream.Close();
        }

        public void Dispose()
        {
            _networkStream.Dispose();
        }
    }
}
