using System.Net.Sockets;
using System.Threading.Tasks;
using CalreRix.Configuration;

namespace CalreRix.Infrastructure
{
    /// <summary>
    /// The TCP client the factory hands out: a System.Net.Sockets.TcpClient whose stream carries the
    /// configured read and write timeouts.
    /// </summary>
    public class TCPClient : IClient
    {
        private readonly TcpClient _tcpClient = new TcpClient();

        public bool Connected => _tcpClient.Connected;

        public Task ConnectAsync(string host, int port)
        {
            return _tcpClient.ConnectAsync(host, port);
        }

        public INetworkStream GetStream(IServerConfiguration serverConfiguration)
        {
            return new NetworkStream(_tcpClient.GetStream())
            {
                ReadTimeout = serverConfiguration.ReadTimeOut,
                WriteTimeout = serverConfiguration.WriteTimeOut
            };
        }

        public void Close()
        {
            _tcpClient.Close();
        }

        public void Dispose()
        {
            _tcpClient.Dispose();
        }
    }
}
