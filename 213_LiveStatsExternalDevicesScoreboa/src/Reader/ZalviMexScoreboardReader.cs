/*
 * Reads scoreboard data from a ZalviMex device over TCP and turns each framed message into a model
 * through the activator. Start first makes a blocking test connection: it resolves the host, sends
 * a fixed request, reads once and parses the reply, throwing if nothing or empty data comes back.
 * It then opens a second connection on a background task, sends the same request and reads in a
 * loop. Each read is appended to a shared buffer, which Handle splits into STX…ETX frames.
 * Connected is raised after the first successful read of a session, updates are published only
 * after that, and Disconnected is raised whenever the loop ends.
 */
using System;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using QuadeTra.Logging;
using LiveStats.ExternalDevices.ScoreboardIntegration.Controllers.Models;
using QuadeTra.LiveStats.ExternalDevices.ScoreboardIntegration.Exceptions.ZalviMex;
using QuadeTra.LiveStats.ExternalDevices.ScoreboardIntegration.ModelActivator;
using QuadeTra.LiveStats.ExternalDevices.ScoreboardIntegration.Output;

namespace LiveStats.ExternalDevices.ScoreboardIntegration.Reader
{
    public class ZalviMexScoreboardReader<TModel> : IScoreboardReader<TModel> where TModel : ScoreboardModelBase
    {
        protected static readonly ILogger Logger = LoggerManager.GetLogger<ZalviMexScoreboardReader<TModel>>();

        /// <summary>
        /// Milliseconds allowed for each stream read and write. A read that waits longer throws,
        /// and the throw ends the streaming loop through its catch.
        /// </summary>
        private const int DefaultIoOperationTimeout = 5000;
        /// <summary>
        /// Port used when the constructor is given none.
        /// </summary>
        private const int DefaultZalviMexPort = 1402;
        /// <summary>
        /// Cap on buffered unframed bytes; reaching it discards the buffer.
        /// </summary>
        private const int BufferMaxSize = 1024 * 4;
        private const byte EndOfPacketByte = 3; //Ascii for ETX char
        private const byte StartOfPacketByte = 2; //Ascii for STX char
        private readonly string networkAddress;
        private readonly int port;
        private readonly IScoreboardModelActivator<TModel> activator;
        /// <summary>
        /// Set after the first successful read of a streaming session and cleared when the session
        /// ends. It gates both the Connected event and ScoreboardUpdated.
        /// </summary>
        private bool connectedRaised;
        /// <summary>
        /// Bytes received but not yet consumed as frames. It is replaced by new arrays rather than
        /// resized, and reset when each streaming session starts.
        /// </summary>
        private byte[] buffer = new byte[0];

        public event EventHandler<EventArgs> Connected;

        public event EventHandler<EventArgs> Disconnected;

        public event EventHandler<ScoreboardUpdatedEventArgs<TModel>> ScoreboardUpdated;

        /// <summary>
        /// The address may be a host name or an IP address, since it is resolved through DNS before
        /// connecting.
        /// </summary>
        public ZalviMexScoreboardReader(IScoreboardModelActivator<TModel> activator, string networkAddress,
            int port = DefaultZalviMexPort)
        {
            this.activator = activator;
            this.networkAddress = networkAddress;
            this.port = port;
        }

        /// <summary>
        /// Used by the network and cloud readers, which read their own settings; the address is the
        /// one these settings carry.
        /// </summary>
        public ZalviMexScoreboardReader(IScoreboardModelActivator<TModel> activator, ZalviMexScoreboardReaderSettings settings)
            : this(activator, settings.IpAddress)
        {
        }

        /// <summary>
        /// Exposes the activator to derived readers.
        /// </summary>
        protected IScoreboardModelActivator<TModel> Activator => activator;

        /// <summary>
        /// Protected raisers for derived readers; this class's own streaming code invokes the
        /// events directly.
        /// </summary>
        protected void OnConnected(EventArgs eventArgs)
        {
            Connected?.Invoke(this, eventArgs);
        }

        protected void OnDisconnected(EventArgs eventArgs)
        {
            Disconnected?.Invoke(this, eventArgs);
        }

        protected void OnScoreboardUpdated(ScoreboardUpdatedEventArgs<TModel> eventArgs)
        {
            ScoreboardUpdated?.Invoke(this, eventArgs);
        }

        /// <summary>
        /// Returns a completed task once the test connection passes. The streaming work runs
        /// separately, and its outcome is reported only through Connected, Disconnected and
        /// updates.
        /// </summary>
        public virtual Task Start(CancellationToken token)
        {
            Logger.Info("Connecting to botServer: " + networkAddress);
            Socket socket;
            try
            {
                socket = ConnectSocket(networkAddress, port);
            }
            catch (Exception exception)
            {
                // Resolution and socket failures surface as CannotConnectToBotException; errors
                // from the test exchange below are rethrown unchanged.
                throw new CannotConnectToBotException("Failed to connect to bot server", exception);
            }

            try
            {
                TestConnection(socket);
                // The test socket is disposed on both paths; streaming opens its own connection.
                socket.Dispose();
            }
            catch (Exception)
            {
                socket.Dispose();
                throw;
            }

            // The token is also passed to StartNew, so if it is already cancelled the streaming
            // task never runs and no Disconnected is raised.
            Task.Factory.StartNew(() => { StartStreamingBotData(token); }, token);
            return Task.CompletedTask;

        }

        /// <summary>
        /// Proves the device answers with real data. It makes one read of up to 256 bytes and
        /// parses it as a whole, since STX and ETX are stripped as non-printable. Zero bytes, or
        /// text beginning with "00", throw ScoreboardNotConnectedException. The parsed model is not
        /// kept.
        /// </summary>
        private void TestConnection(Socket botSocket)
        {
            // Create the network stream.
            using (var stream = new NetworkStream(botSocket))
            {
                // Set the network options.
                stream.ReadTimeout = DefaultIoOperationTimeout;
                stream.WriteTimeout = DefaultIoOperationTimeout;
                var writeBuffer = CreateWriteBufferForReceivingStream();
                // Write the data to the bot.
                stream.Write(writeBuffer, 0, writeBuffer.Length);


                var readBuffer = new byte[256];

                var count = stream.Read(readBuffer, 0, readBuffer.Length);

                if (count > 0)
                {
                    ParseScoreboardData(readBuffer, 0, count);
                }
                else
                {
                    throw new ScoreboardNotConnectedException(
                        "Connected to zalvimex device but network stream read 0 bytes");
                }
            }
        }

        /// <summary>
        /// Fixed request bytes sent at the start of both the test connection and the streaming
        /// connection.
        /// </summary>
        private static byte[] CreateWriteBufferForReceivingStream()
        {
            return Encoding.UTF8.GetBytes("ST00000000000");
        }

        /// <summary>
        /// Runs on the background task until cancellation, a zero-byte read or an exception.
        /// Cancellation is checked only between reads, so a stop can wait up to one read timeout.
        /// </summary>
        private void StartStreamingBotData(CancellationToken cancellationToken)
        {
            try
            {
                using (var socket = ConnectSocket(networkAddress, port))
                {
                    // Create the network stream.
                    using (var stream = new NetworkStream(socket))
                    {
                        // Drops leftovers from an earlier session so that no partial frame carries
                        // over.
                        buffer = new byte[]{};
                        // Set the network options.
                        stream.ReadTimeout = DefaultIoOperationTimeout;
                        stream.WriteTimeout = DefaultIoOperationTimeout;
                        var writeBuffer = CreateWriteBufferForReceivingStream();

                        // Write the data to the bot.
                        stream.Write(writeBuffer, 0, writeBuffer.Length);


                        var readBuffer = new byte[256];

                        while (!cancellationToken.IsCancellationRequested)
                        {
                            // Reads at most 256 bytes; a frame can span several reads, which the
                            // buffer joins together.
                            var count = stream.Read(readBuffer, 0, readBuffer.Length);
                            if (count > 0)
                            {
                                AddBufferData(readBuffer, count);
                                // On the first read of a session Handle runs before
                                // connectedRaised is set, so frames completed in that read are
                                // parsed but not published.
                                Handle();
                                if (!connectedRaised)
                                {
                                    Connected?.Invoke(this, new EventArgs());
                                    connectedRaised = true;
                                }

                            }
                            else
                            {
                                // A zero-byte read means the peer closed the connection; leaving
                                // the loop still raises Disconnected in finally.
                                Logger.Warn("Failed to read message from bot");
                                break;
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Logger.Error(e, "An error occurred while streaming bot data");
                // Errors, including parse failures thrown from Handle, are logged and rethrown as
                // ReaderException into the background task; Disconnected is still raised below.
                throw new ReaderException(e.Message, e);
            }
            finally
            {
                try
                {
                    // Cleared before the event so that a following session starts by raising
                    // Connected again. An exception from a handler is logged instead of escaping.
                    connectedRaised = false;
                    Disconnected?.Invoke(this, new EventArgs());
                }
                catch (Exception ex)
                {
                    Logger.Error(ex, "Error when invoking Disconnected");
                }
            }
        }

        /// <summary>
        /// Decodes the byte range as UTF-8, keeps printable ASCII only and hands the text to the
        /// activator. Example: the frame STX 'A' 'B' ETX is passed with index 1 and length 2, which
        /// gives "AB".
        /// </summary>
        private TModel ParseScoreboardData(byte[] readBuffer, int index, int numberOfBytesRead)
        {
            var currentString = new string(Encoding.UTF8.GetChars(readBuffer, index, numberOfBytesRead));

            currentString = RemoveSpecialCharacters(currentString);
            // Text that starts with "00" after cleaning is treated as a device with no data, and
            // this throws.
            if (currentString.StartsWith("00"))
            {
                throw new ScoreboardNotConnectedException(
                    "Connection to Zalvimex device is available but it returns empty data.");
            }

            var botInformation = activator.CreateInstance(currentString);
            return botInformation;
        }

        /// <summary>
        /// Appends len bytes of newData to the buffer by building a new array. The exception thrown
        /// on overflow is caught here, so the read loop carries on.
        /// </summary>
        private void AddBufferData(byte[] newData, int len)
        {
            try
            {
                lock (buffer)
                {
                    var totalLen = buffer.Length + len;
                    if (totalLen < BufferMaxSize)
                    {
                        var buff = new byte[totalLen];
                        Array.Copy(buffer, 0, buff, 0, buffer.Length);
                        Array.Copy(newData, 0, buff, buffer.Length, len);

                        buffer = new byte[totalLen];
                        Array.Copy(buff, buffer, totalLen);
                    }
                    else
                    {
                        // Example: 4000 buffered bytes plus a 96-byte read total 4096, which is
                        // not under BufferMaxSize, so both the buffer and the new bytes are
                        // discarded.
                        buffer = new byte[0];
                        throw new ScoreboardNotConnectedException("Bot returned 0 data");
                    }
                }
            }
            catch
            {
                // Ignore
            }
        }

        /// <summary>
        /// Linear scan that returns the index of the first byte equal to b, or -1 when there is
        /// none or the array is empty.
        /// </summary>
        private static int Find(byte[] buff, byte b)
        {
            try
            {
                var found = -1;
                for (var i = 0; i < buff.Length; ++i)
                {
                    if (buff[i] == b)
                    {
                        found = i;
                        break;
                    }
                }

                return found;
            }
            catch
            {
                return -1;
            }
        }

        /// <summary>
        /// Consumes every complete ETX-terminated segment in the buffer. In each segment, the first
        /// STX before the ETX marks a frame, which is parsed and, once connected, published; a
        /// segment with no earlier STX is dropped. Example: x STX A B ETX STX C has ETX at 4 and
        /// STX at 1, so the four-byte frame yields "AB", and STX C stays for the next read.
        /// </summary>
        private void Handle()
        {
            var idx = Find(buffer, EndOfPacketByte); //Find index of ETX char
            while (idx >= 0) //ETX exists
            {
                var start = Find(buffer, StartOfPacketByte); //Find index of STX char
                if ((start >= 0) && (start < idx)) //STX exists and its index is less than ETX
                {
                    var len = idx - start + 1;
                    var buff = new byte[len];
                    Array.Copy(buffer, start, buff, 0, len);

                    //Special case: if STX is found at start of block and ETX at the end of block
                    //assume its on block format: STX TEXABC... AEKIXY ETX
                    //if other data is found in middle of block we ignore it as we dont know how to deal with it
                    if ((buff[0] == StartOfPacketByte) && (buff[len - 1] == EndOfPacketByte))
                    {
                        // Skips the STX and ETX bytes by taking len - 2 bytes from index 1. A
                        // parse error propagates out of Handle and ends the streaming loop.
                        var data = ParseScoreboardData(buff, 1, len - 2);
                        if (connectedRaised)
                        {
                            ScoreboardUpdated?.Invoke(this, new ScoreboardUpdatedEventArgs<TModel>() { Scoreboard = data });
                        }
                    }
                }

                //Remove ignored data up to and including ETX char
                var newSize = buffer.Length - idx - 1;
                // Keeps only the bytes after the ETX, so a partial frame following it waits for
                // later reads.
                var newBuff = new byte[newSize];
                Array.Copy(buffer, idx + 1, newBuff, 0, newSize);
                buffer = new byte[newSize];
                Array.Copy(newBuff, 0, buffer, 0, newSize);
                //If more data is in buffer then loop again
                idx = Find(buffer, EndOfPacketByte); //Find index of ETX char
            }
        }

        /// <summary>
        /// Keeps characters 32 to 126 inclusive, so STX, ETX, line breaks and any non-ASCII
        /// characters are removed.
        /// </summary>
        private static string RemoveSpecialCharacters(string str)
        {
            var sb = new StringBuilder();
            foreach (var c in str.Where(c => (c >= 32) && (c <= 126)))
            {
                sb.Append(c);
            }

            return sb.ToString();
        }

        /// <summary>
        /// Resolves the server through DNS and connects a blocking TCP socket to the first IPv4
        /// address found; First throws when the lookup returns no IPv4 address. The caller owns the
        /// socket and disposes it.
        /// </summary>
        private static Socket ConnectSocket(string server, int port)
        {
            Socket sck = null;

            // Get host related information.
            var hostEntry = System.Net.Dns.GetHostEntry(server);

            // Instantiate the client socket.
            sck = new Socket(System.Net.Sockets.AddressFamily.InterNetwork, System.Net.Sockets.SocketType.Stream,
                System.Net.Sockets.ProtocolType.Tcp);
            sck.SetSocketOption(SocketOptionLevel.Tcp, SocketOptionName.Debug, true);
            sck.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.DontLinger, false);

            var ipEndPoint = new System.Net.IPEndPoint(
                hostEntry.AddressList.First(a => a.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork),
                port);
            sck.Connect(ipEndPoint);

            return sck;
        }
    }
}
