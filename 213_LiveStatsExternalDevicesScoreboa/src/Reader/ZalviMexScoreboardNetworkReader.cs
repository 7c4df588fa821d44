/*
 * Reads scoreboard data directly from the device over TCP. Start resolves the host, opens a probe
 * connection, sends the start-stream command and parses one reply. A failed connect raises
 * Disconnected and throws CannotConnectToBotException; an empty reply or one starting with "00"
 * throws ScoreboardNotConnectedException. Start then opens a second connection on a background
 * task and reads in a loop. The loop appends bytes to a shared buffer and cuts out packets framed
 * by start byte 0x02 and end byte 0x03. Each complete packet is parsed by the activator and raised
 * as ScoreboardUpdated; Connected follows the first successful read, and Disconnected is raised
 * whenever the loop ends.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using QuadeTra.LiveStats.ExternalDevices.ScoreboardIntegration.Reader.Events;
using LiveStats.ExternalDevices.ScoreboardIntegration.Controllers.Models;
using QuadeTra.LiveStats.ExternalDevices.ScoreboardIntegration.Controllers.Models;
using QuadeTra.LiveStats.ExternalDevices.ScoreboardIntegration.Exceptions.ZalviMex;
using QuadeTra.LiveStats.ExternalDevices.ScoreboardIntegration.ModelActivator;
using QuadeTra.LiveStats.ExternalDevices.ScoreboardIntegration.Output;

namespace LiveStats.ExternalDevices.ScoreboardIntegration.Reader
{
    public class ZalviMexScoreboardNetworkReader<TModel> : ZalviMexScoreboardReader<TModel>
        where TModel : ScoreboardModelBase
    {
        #region Variables

        /// <summary>
        /// Milliseconds allowed for each NetworkStream read and write. A read that waits longer
        /// throws IOException, which ends the streaming loop.
        /// </summary>
        private const int DefaultIoOperationTimeout = 5000;

        /// <summary>
        /// Used when the configured port is zero or negative.
        /// </summary>
        private const int DefaultZalviMexPort = 1402;
        /// <summary>
        /// Upper bound on unconsumed bytes. Reaching it discards the whole buffer; see
        /// AddBufferData.
        /// </summary>
        private const int BufferMaxSize = 4096;
        private const byte EndOfPacketByte = 0x03;
        private const byte StartOfPacketByte = 0x02;
        /// <summary>
        /// Sent as UTF-8 on both the probe connection and the streaming connection to request data.
        /// </summary>
        private const string StarStreamCommand = "ST00000000000";

        /// <summary>
        /// Set after the first successful read in the streaming loop and reset in its finally
        /// block. It also decides whether parsed packets are raised as updates.
        /// </summary>
        private bool connectedRaised;
        private readonly ZalviMexNetworkScoreboardReaderSettings networkSettings;
        /// <summary>
        /// Bytes received but not yet consumed as complete packets. Each append and trim replaces
        /// the array, and it is cleared at the start of each streaming session.
        /// </summary>
        private byte[] buffer = Array.Empty<byte>();

        #endregion

        #region Constructor

        public ZalviMexScoreboardNetworkReader(
            IScoreboardModelActivator<TModel> activator,
            ZalviMexScoreboardReaderSettings settings)
            : base(activator, settings)
        {
            // Only the network subtype is kept. Any other settings object leaves networkSettings
            // null.
            if (settings is ZalviMexNetworkScoreboardReaderSettings networkReaderSettings)
            {
                networkSettings = networkReaderSettings;
            }
        }

        #endregion

        public override async Task Start(CancellationToken token)
        {
            await StartNetworkConnection(token);
        }

        #region Private Methods

        private async Task StartNetworkConnection(CancellationToken token)
        {
            Logger.Info("Connecting to botServer: {networkSettings.IpAddress}", networkSettings.IpAddress);

            Socket botSocket;
            try
            {
                // A non-positive configured port falls back to the default, so a port of 0
                // connects to 1402.
                var port = networkSettings.PortNumber > 0 ? networkSettings.PortNumber : DefaultZalviMexPort;
                botSocket = ConnectSocket(networkSettings.IpAddress, port);
            }
            catch (Exception ex)
            {
                // Listeners get Disconnected with reason CloudBotNotFound before the exception
                // reaches the caller of Start.
                OnDisconnected(new DisconnectingEventArgs(
                    DisconnectingReason.CloudBotNotFound,
                    $"Connecting to botServer: {networkSettings.IpAddress} failed."));
                throw new CannotConnectToBotException("Failed to connect to bot server", ex);
            }

            try
            {
                // The probe socket is disposed whether the handshake succeeds or throws. The
                // streaming task opens its own connection.
                InitializeConnection(botSocket);
                botSocket.Dispose();
            }
            catch (Exception)
            {
                botSocket.Dispose();
                throw;
            }

            // Streaming runs on a separate task, but awaiting it means Start completes only when
            // streaming ends. An exception from streaming surfaces here as ReaderException.
            await Task.Factory.StartNew(() => { StartStreamingBotData(token); }, token);
        }

        private void InitializeConnection(Socket botSocket)
        {
            using (var networkStream = new NetworkStream(botSocket))
            {
                networkStream.ReadTimeout = DefaultIoOperationTimeout;
                networkStream.WriteTimeout = DefaultIoOperationTimeout;

                var writeBuffer = CreateWriteBufferForReceivingStream();
                networkStream.Write(writeBuffer, 0, writeBuffer.Length);

                // A single read of up to 256 bytes is taken as the whole reply. Zero bytes means
                // the remote side closed the connection.
                var readResultBuffer = new byte[256];
                var numberOfBytesRead = networkStream.Read(readResultBuffer, 0, readResultBuffer.Length);

                if (numberOfBytesRead > 0)
                {
                    // The returned model is discarded. This call only checks that the device sends
                    // usable data, throwing from the activator or on a "00" prefix otherwise.
                    ParseScoreboardData(readResultBuffer, 0, numberOfBytesRead);
                }
                else
                {
                    throw new ScoreboardNotConnectedException(
                        "Connected to zalvimex device but network stream read 0 bytes");
                }
            }
        }

        private static byte[] CreateWriteBufferForReceivingStream()
        {
            return Encoding.UTF8.GetBytes(StarStreamCommand);
        }

        private void StartStreamingBotData(CancellationToken cancellationToken)
        {
            try
            {
                var port = networkSettings.PortNumber > 0 ? networkSettings.PortNumber : DefaultZalviMexPort;
                using (var botServer = ConnectSocket(networkSettings.IpAddress, port))
                using (var networkStream = new NetworkStream(botServer))
                {
                    // Cleared so that bytes left over from an earlier session are not joined to
                    // new data.
                    buffer = Array.Empty<byte>();
                    networkStream.ReadTimeout = DefaultIoOperationTimeout;
                    networkStream.WriteTimeout = DefaultIoOperationTimeout;

                    var writeBuffer = CreateWriteBufferForReceivingStream();
                    networkStream.Write(writeBuffer, 0, writeBuffer.Length);

                    var readResultBuffer = new byte[256];
                    // Cancellation is checked only between reads. A blocked read ends by timeout
                    // or when data arrives, not when the token is cancelled.
                    while (!cancellationToken.IsCancellationRequested)
                    {
                        var numberOfBytesRead = networkStream.Read(readResultBuffer, 0, readResultBuffer.Length);
                        if (numberOfBytesRead > 0)
                        {
                            // Order matters here: append, extract every complete packet, then
                            // raise Connected. Packets in the very first read are therefore parsed
                            // but not raised as updates, because connectedRaised is still false.
                            AddBufferData(readResultBuffer, numberOfBytesRead);

                            ProcessBufferArray();

                            if (!connectedRaised)
                            {
                                OnConnected(EventArgs.Empty);
                                connectedRaised = true;
                            }
                        }
                        else
                        {
                            // A zero-byte read means the device closed the stream. The loop exits
                            // and the finally block raises Disconnected.
                            Logger.Warn("Failed to read message from bot");
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex, "An error occurred while streaming bot data");
                // Any failure ends the session, including a parse error from a single packet. It
                // is rethrown wrapped in ReaderException, and the finally block raises
                // Disconnected before the exception leaves.
                throw new ReaderException(ex.Message, ex);
            }
            finally
            {
                try
                {
                    // Reset so a later session raises Connected again. Handler exceptions are
                    // caught and logged so they do not replace an exception already leaving the
                    // method.
                    connectedRaised = false;
                    OnDisconnected(EventArgs.Empty);
                }
                catch (Exception ex)
                {
                    Logger.Error(ex, "Error when invoking Disconnected");
                }
            }
        }

        private TModel ParseScoreboardData(byte[] readBuffer, int index, int numberOfBytesRead)
        {
            // Bytes are decoded as UTF-8 and every character outside printable ASCII 32–126 is
            // removed. This strips the 0x02/0x03 framing and any control characters before the
            // activator reads fixed positions.
            var communicatedString =
                RemoveSpecialCharacters(new string(Encoding.UTF8.GetChars(readBuffer, index, numberOfBytesRead)));

            // A reply that begins with "00" after stripping is treated as a device that has no
            // data.
            if (communicatedString.StartsWith("00"))
            {
                throw new ScoreboardNotConnectedException(
                    "Connection to Zalvimex device is available but it returns empty data.");
            }

            return Activator.CreateInstance(communicatedString);
        }

        private void AddBufferData(byte[] newData, int length)
        {
            try
            {
                lock (buffer)
                {
                    var newLength = buffer.Length + length;
                    // The limit is strict. For example, 4000 buffered bytes plus 100 new ones
                    // gives 4100, so the buffer is emptied and the new bytes are dropped as well.
                    if (newLength < BufferMaxSize)
                    {
                        var cache = new byte[newLength];
                        Array.Copy(buffer, 0, cache, 0, buffer.Length);
                        Array.Copy(newData, 0, cache, buffer.Length, length);
                        buffer = new byte[newLength];
                        Array.Copy(cache, buffer, newLength);
                    }
                    else
                    {
                        buffer = Array.Empty<byte>();
                        // This throw is caught by the catch below and goes no further, so the
                        // caller sees only an emptied buffer.
                        throw new ScoreboardNotConnectedException("Bot returned 0 data");
                    }
                }
            }
            catch
            {
                // ignore
            }
        }

        /// <summary>
        /// Linear scan that returns the first index of byteToFind, or -1 when it is absent or the
        /// array is empty.
        /// </summary>
        private static int GetByteIndex(byte[] buffer, byte byteToFind)
        {
            try
            {
                var index = -1;
                for (var i = 0; i < buffer.Length; i++)
                {
                    if (buffer[i] == byteToFind)
                    {
                        index = i;
                        break;
                    }
                }

                return index;
            }
            catch
            {
                return -1;
            }
        }

        private void ProcessBufferArray()
        {
            // Loops while an end byte remains. Each pass consumes everything up to and including
            // the first 0x03, whether or not a valid packet came before it.
            var indexEndOfPacket = GetByteIndex(buffer, 0x03);
            while (indexEndOfPacket >= 0)
            {
                var indexStartOfPacket = GetByteIndex(buffer, 0x2);
                // A start byte must come before the end byte. For example, [0x03, 0x02, 'A', 0x03]
                // drops the leading 0x03 on the first pass and yields packet [0x02, 'A', 0x03] on
                // the second.
                if (indexStartOfPacket >= 0 && indexStartOfPacket < indexEndOfPacket)
                {
                    var packet = new byte[indexEndOfPacket - indexStartOfPacket + 1];
                    Array.Copy(buffer, indexStartOfPacket, packet, 0, packet.Length);

                    if (packet[0] == 0x02 && packet[packet.Length - 1] == 0x3)
                    {
                        // The payload passed to parsing excludes both framing bytes: offset 1,
                        // length packet.Length − 2.
                        var scoreboardModel = ParseScoreboardData(packet, 1, packet.Length - 2);
                        // Packets are parsed even before Connected is raised, so a bad packet
                        // still throws. They are raised as updates only once connectedRaised is
                        // set.
                        if (connectedRaised)
                        {
                            OnScoreboardUpdated(
                                new ScoreboardUpdatedEventArgs<TModel>
                                {
                                    Scoreboard = scoreboardModel
                                });
                        }
                    }
                }

                // Bytes after the end marker are kept for the next pass. For example, 10 bytes
                // with the end at index 6 leaves 3 bytes.
                var newLength = buffer.Length - indexEndOfPacket - 1;
                var arry1 = new byte[newLength];
                Array.Copy(buffer, indexEndOfPacket + 1, arry1, 0, newLength);
                buffer = new byte[newLength];
                Array.Copy(arry1, 0, buffer, 0, newLength);

                indexEndOfPacket = GetByteIndex(buffer, 0x03);
            }
        }

        private static string RemoveSpecialCharacters(string str)
        {
            var sb = new StringBuilder();
            foreach (var c in str.Where(c => c >= 32 && c <= 126))
            {
                sb.Append(c);
            }

            return sb.ToString();
        }

        private static Socket ConnectSocket(string server, int port)
        {
            // The DNS lookup also accepts a literal IP address. Only the first IPv4 address is
            // used, and First throws InvalidOperationException when the host has none.
            var hostEntry = Dns.GetHostEntry(server);

            Socket socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            socket.SetSocketOption(SocketOptionLevel.Tcp, SocketOptionName.Debug, true);
            socket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.DontLinger, false);

            socket.Connect(
                new IPEndPoint(hostEntry.AddressList.First(a => a.AddressFamily == AddressFamily.InterNetwork), port));

            return socket;
        }

        #endregion
    }
}
