/*
 * Client for a bot data service over TCP that reports results only through Rx subjects.
 * InitializeLibrary authenticates against the main server and stores the token and permissions the
 * other paths read, so it must succeed first. ReceiveData starts a background loop that asks the
 * main server which host serves the configured bot, requests a stream there and splits it into
 * STX/ETX-framed payloads for OnData. SendData instead pushes SBData frames to the main server on
 * each change or every two seconds. Both share one running flag, so only one of them runs until
 * Disconnect cancels its loop.
 */
namespace CalreRix
{
    using Configuration;
    using Extensions;
    using Infrastructure;
    using Model;
    using Util;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using System.Reactive.Subjects;
    using System.Threading;
    using System.Threading.Tasks;
    using Commands;

    public class ZalviMex : IZalviMex, IDisposable
    {
        private readonly IClientFactory _clientFactory;
        private readonly LibraryConfiguration _configuration;
        private bool _isAdmin;
        private bool _isSuperUser;
        private bool _isLocal;
        private string _token;
        /// <summary>
        /// New for each instance and used only to tag status and error messages.
        /// </summary>
        private readonly Guid _libraryId = Guid.NewGuid();

        /// <summary>
        /// Shared by ReceiveData and SendData: once it is set, both return at once until Disconnect
        /// clears it.
        /// </summary>
        private bool _isRunning;

        /// <summary>
        /// Set only by the configuration-only constructor and sent in the data-stream auth command;
        /// it stays null when a factory is injected.
        /// </summary>
        private readonly string _version;
        private CancellationTokenSource _sendCancellationTokenSource;
        private CancellationTokenSource _receiveCancellationTokenSource;

        /// <summary>
        /// These flags reflect the last successful InitializeLibrary and are false before it.
        /// </summary>
        public bool GetIsAdmin => _isAdmin;
        public bool GetIsSuperUser => _isSuperUser;
        public bool GetIsLocal => _isLocal;

        public string LibraryId => _libraryId.ToString();

        public SBData SBData { get; set; }
        public ISubject<string> OnData { get; set; } = new Subject<string>();
        public ISubject<string> OnError { get; set; } = new Subject<string>();
        public ISubject<Status> OnStatus { get; set; } = new Subject<Status>();
        public ISubject<int> OnPacketsChanged { get; set; } = new Subject<int>();
        public ISubject<double> OnHasLatency { get; set; } = new Subject<double>();
        public double LatencyThreshold { get; set; }
        /// <summary>
        /// Filled from the auth reply by InitializeLibrary and null until then.
        /// </summary>
        public IEnumerable<string> ValidBots { get; set; }
        public IEnumerable<string> ValidDeviceIds { get; set; }

        private EmulateStartStopSignal _emulateStartStopSignal;

        public ZalviMex(LibraryConfiguration configuration, IClientFactory clientFactory)
        {
            _configuration = configuration;
            _clientFactory = clientFactory;
            // An unsupported command type throws here, at construction, rather than on the first
            // frame.
            if (_configuration.ServerConfiguration.EmulateStartStopSignal)
            {
                InitEmulateStartStopSignal();
            }
        }


        public ZalviMex(LibraryConfiguration configuration)
            : this(configuration, new TCPClientFactory())
        {
            // Missing version parts print as empty through the null-conditional access.
            var ver = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version;
            _version = $@"ZalvimexAPI Ver {ver?.Major}.{ver?.Minor}.{ver?.Build}.{ver?.Revision}";
        }

        public async Task<bool> InitializeLibrary()
        {
            bool status = false;

            try
            {
                using IClient client = _clientFactory.CreateClient();
                await client.ConnectAsync(_configuration.ServerConfiguration.Server, _configuration.ServerConfiguration.Port);
                using var stream = client.GetStream(_configuration.ServerConfiguration);
                // The reply to the token command must arrive in a single read of up to 4096 bytes;
                // a read of zero bytes leaves status false.
                byte[] writeBuffer = RequestCommand.GetTokenCommand(_configuration.Authentication.User, _configuration.Authentication.UserToken);
                await stream.WriteAsync(writeBuffer, 0, writeBuffer.Length);         
                byte[] readBuffer = new byte[4096];
                int numberOfBytesRead = await stream.ReadAsync(readBuffer, 0, readBuffer.Length);

                if (numberOfBytesRead > 0)
                {
                    status = SetLibraryMemberValues(readBuffer, numberOfBytesRead);
                }

                stream.Close();  
                client.Close();
            }
            catch (Exception e)
            {
                // Any connect, write or parse error, including a reply with too few fields, is
                // reported on OnError and yields false.
                status = false;
                OnError.OnNext($@"LibraryId:{LibraryId} - InitializeLibrary - {e.Message}");
            }

            return status;
        }

        public void ReceiveData()
        {
            if (_isRunning) return;

            _isRunning = true;

            // Cancels a still-live receive source before replacing it. GetStreamFromBot captures
            // the source it started with, so only cancellation stops an old loop; replacing the
            // field does not.
            if (_receiveCancellationTokenSource != null && !_receiveCancellationTokenSource.IsCancellationRequested)
            {
                _receiveCancellationTokenSource.Cancel();
            }
            _receiveCancellationTokenSource = new CancellationTokenSource();

            // Fire-and-forget: errors inside the loop are caught on each iteration and surface on
            // OnError, not to the caller.
            _ = Task.Run(GetStreamFromBot);
        }

        /// <summary>
        /// Keeps printable ASCII only (0x20 to 0x7E), so framing bytes, CR/LF and non-ASCII
        /// characters are dropped; "host\r\n" becomes "host". A null input ends up as an empty
        /// string through the catch.
        /// </summary>
        private static string RemoveSpecialCharacters(string str)
        {
            StringBuilder sb;
            string strRet;
            try
            {
                sb = new StringBuilder();
                strRet = str;
                foreach (var c in strRet)
                {
                    if (c >= 0x20 && c <= 0x7E)
                        sb.Append(c);
                }
                strRet = sb.ToString();
            }
            catch
            {
                strRet = string.Empty;
            }
            return strRet;
        }

        private void InitEmulateStartStopSignal()
        {
            switch (_configuration.ServerConfiguration.Command)
            {
                case CommandType.Json:
                    _emulateStartStopSignal = new JSonEmulateStartStopSignal();
                    break;
                case CommandType.XML:
                    _emulateStartStopSignal = new XmlEmulateStartStopSignal();
                    break;
                case CommandType.SBData:
                    _emulateStartStopSignal = new SBDataStartStopSignal();
                    break;
                default:
                    throw new NotImplementedException("No Implementation to Emulate StartStop Signal");
            }
        }

        private async Task GetStreamFromBot()
        {
            // The packet count spans reconnects, but the frame buffer is recreated for each
            // connection, so a partial frame never carries into a new one.
            int packets = 0;
            var receiveCancellationTokenSource = _receiveCancellationTokenSource;

            while (!receiveCancellationTokenSource.IsCancellationRequested)
            {
                try
                {
                    string botServer = await FindBotServer(receiveCancellationTokenSource);
                    // An empty host means no bot server was found, so the outer loop asks again.
                    if (string.IsNullOrEmpty(botServer)) continue;
                    using IClient client = _clientFactory.CreateClient();
                    // Connects to the bot's host on the same port used for the main server.
                    await client.ConnectAsync(botServer, _configuration.ServerConfiguration.Port);
                                    using var stream = client.GetStream(_configuration.ServerConfiguration);
                    var buffer = new List<byte>();

                    // A command with no description sends no request, and the loop just reads
                    // whatever the host sends.
                    string command = _configuration.ServerConfiguration.Command.GetDescription();

                    if (!string.IsNullOrEmpty(command))
                    {                                 
                        var writeBuffer = RequestCommand.GetDataStreamRequestCommand(command, _configuration.ServerConfiguration.Bot, _configuration.ServerConfiguration.DataStreamDelay, _configuration.ServerConfiguration.Channel, _token);
                        await stream.WriteAsync(writeBuffer, 0, writeBuffer.Length);
                    }

                    // Small reads are enough because StreamProtocol accumulates bytes until an ETX
                    // completes a frame.
                    byte[] readBuffer = new byte[384];

                    while (!receiveCancellationTokenSource.IsCancellationRequested && client.Connected)
                    {
                        var readTask = stream.ReadAsync(readBuffer, 0, readBuffer.Length);
                        // Waits at most ReadTimeOut. A read still pending then, or one returning 0
                        // bytes because the peer closed, ends this connection and the outer loop
                        // reconnects.
                        await Task.WhenAny(readTask, Task.Delay(_configuration.ServerConfiguration.ReadTimeOut));

                        if (!readTask.IsCompleted || await readTask <= 0)
                        {
                            OnStatus.OnNext(new Status(StatusType.BotNotSendingData, $@"ProcessId:{LibraryId} - Unable to connect to stream for BOT {_configuration.ServerConfiguration.Bot}"));
                            break;
                        }

                        // Copies only the bytes actually read, since readBuffer is reused between
                        // reads.
                        var rBuf = readBuffer.ToList();
                        var rBufLength = await readTask;
                        var rBufRead = rBuf.GetRange(0, rBufLength);

                        // StreamProtocol returns the number of frames it published, and that
                        // number is added to the running total it was given.
                        packets += StreamProtocol(rBufRead, packets, buffer);
                    }

                    stream.Close();
                    client.Close();
                }
                catch (Exception e)
                {
                    OnError.OnNext($"LibraryId:{LibraryId} - GetStreamFromBot - {e.Message}");
                }
            }

            // Reached only after cancellation, because errors inside the loop are caught and the
            // loop retries.
            OnStatus.OnNext(new Status(StatusType.Disconnected, $@"LibraryId:{LibraryId} - Library Disconnected"));
        }

        /// <summary>
        /// Appends the chunk, then repeatedly takes the first ETX (0x03) and the first STX (0x02)
        /// before it; the bytes between them form one payload. Everything up to and including that
        /// ETX is then dropped, so bytes before a stray ETX are discarded and an unfinished frame
        /// waits for later reads. Example: buffer 02 41 42 03 02 43 yields "AB" and keeps 02 43.
        /// </summary>
        private int StreamProtocol(List<byte> rBuf, int globalPackets, List<byte> buffer)
        {
            int packets = 0;
            buffer.AddRange(rBuf);
            int endIndex = buffer.IndexOf(0x03);

            while (endIndex >= 0)
            {
                int beginIndex = buffer.IndexOf(0x02);

                if (beginIndex >= 0 && endIndex > beginIndex)
                {
                    var dataArray = buffer.GetRange(beginIndex + 1, endIndex - beginIndex - 1);

                    string data = new string(Encoding.UTF8.GetChars(dataArray.ToArray(), 0, dataArray.Count));

                    // A threshold of 0 turns the latency check off. When it is on, the check runs
                    // on every frame, server notices included.
                    if (LatencyThreshold != 0)
                    {
                        HasLatencySendNotification(data);
                    }

                    if (data.Contains("BOT NOT FOUND"))
                    {
                        OnStatus.OnNext(new Status(StatusType.BotNotFound, $@"LibraryId:{LibraryId} - Bot {_configuration.ServerConfiguration.Bot} not found"));
                        // These notices keep the connection open. Thread.Sleep blocks the receive
                        // loop for RetryConnectionDelay before the next frame is handled.
                        Thread.Sleep(_configuration.ServerConfiguration.RetryConnectionDelay);
                    }
                    else if (data.Contains("MAX STREAMS REACHED"))
                    {
                        OnStatus.OnNext(new Status(StatusType.MaxStreamsReached, $"LibraryId:{LibraryId} - The MAX number of connection to the BOT {_configuration.ServerConfiguration.Bot} from the same IP has been reached."));
                        Thread.Sleep(_configuration.ServerConfiguration.RetryConnectionDelay);
                    }
                    else if (data.Contains("Wait 5 Seconds"))
                    {
                        OnStatus.OnNext(new Status(StatusType.MaxCommandsReached, $@"LibraryId:{LibraryId} - {data}"));
                        Thread.Sleep(_configuration.ServerConfiguration.RetryConnectionDelay);
                    }
                    else
                    {
                        // A blank payload is dropped together with its ETX and the loop stops, so
                        // complete frames already buffered wait until the next read adds bytes.
                        if (string.IsNullOrEmpty(data.Trim()))
                        {
                            OnStatus.OnNext(new Status(StatusType.BotNotSendingData, $@"ProcessId:{LibraryId} - empty stream for BOT {_configuration.ServerConfiguration.Bot}"));
                            buffer.RemoveRange(0, endIndex + 1);
                            break;
                        }

                        if (_configuration.ServerConfiguration.EmulateStartStopSignal)
                        {
                            // Emulation rewrites the payload before publishing, so subscribers see
                            // the status fields the emulator filled in.
                            data = _emulateStartStopSignal.EmulateSignal(data);
                        }

                        OnData.OnNext(data);
                        OnStatus.OnNext(new Status(StatusType.Connected));
                        // Publishes the running count before incrementing it, so the very first
                        // frame reports 0.
                        OnPacketsChanged.OnNext(globalPackets + packets++);
                    }
                }

                buffer.RemoveRange(0, endIndex + 1);
                endIndex = buffer.IndexOf(0x03);
            }

            return packets;
        }

        /// <summary>
        /// Reads the sender's timestamp by format: iframe.timestamp for JSON, the first root child
        /// named timestamp for XML, or, for SBData, 12 hex digits at a fixed offset decoded by
        /// HexDateTime12. An unhandled command leaves the stamp at now, so no latency is reported.
        /// Example: with a threshold of 500, a stamp 800 ms old raises OnHasLatency(800).
        /// </summary>
        private void HasLatencySendNotification(string data)
        {
            try
            {
                DateTime dataTimeStamp = DateTime.UtcNow;
                const string iframePropertyName = "iframe";
                string timeStampPropertyName = "timestamp";

                switch (_configuration.ServerConfiguration.Command)
                {
                    case CommandType.Json:
                        var jsonObject = System.Text.Json.JsonDocument.Parse(data).RootElement;
                        jsonObject = jsonObject.GetProperty(iframePropertyName);
                        jsonObject = jsonObject.GetProperty(timeStampPropertyName);
                        dataTimeStamp = Convert.ToDateTime(jsonObject.GetString());
                        break;
                    case CommandType.SBData:
                        int frameTimeStampFieldPos = 138;
                        int frameTimeStampFieldSize = 12;
                        dataTimeStamp = HexDateTime12.HexToDateTime(data.Substring(frameTimeStampFieldPos, frameTimeStampFieldSize));
                        break;
                    case CommandType.XML:
                        var xmlObject = System.Xml.Linq.XDocument.Parse(data).Root?.Elements().FirstOrDefault(x => x.Name.LocalName == timeStampPropertyName)?.Value;
                        dataTimeStamp = Convert.ToDateTime(xmlObject);
                        break;
                }

                double diff = (DateTime.UtcNow - dataTimeStamp).TotalMilliseconds;

                if (diff > LatencyThreshold)
                {
                    OnHasLatency.OnNext(diff);
                }
            }
            catch (Exception e)
            {
                OnError.OnNext($@"LibraryId:{LibraryId} - LatencyProcess - {e.Message}");
            }
        }

        /// <summary>
        /// Asks the main server which host serves the configured bot and returns the host text from
        /// the reply. Unauthorized and failed attempts return an empty string.
        /// </summary>
        private async Task<string> FindBotServer(CancellationTokenSource cancellationToken)
        {
            bool isServerConnected = true, isBotOnline = false;
            string botServer = string.Empty;
            int bot = _configuration.ServerConfiguration.Bot;

            try
            {
                // Admins may use any bot; other users need a non-negative bot number listed in
                // ValidBots. A refusal waits RetryConnectionDelay so the caller's loop does not
                // spin.
                if (!(_isAdmin || (bot >= 0 && ValidBots != null && ValidBots.Any(x => x.Equals(bot.ToString())))))
                {
                    OnStatus.OnNext(new Status(StatusType.NotAuthorized, $"LibraryId:{LibraryId} - Not Authorized to access bot {bot}"));
                    await Task.Delay(_configuration.ServerConfiguration.RetryConnectionDelay);
                    botServer = string.Empty;
                    return botServer;
                }

                while (!cancellationToken.IsCancellationRequested && isServerConnected && !isBotOnline)
                {
                    using IClient client = _clientFactory.CreateClient();
                    await client.ConnectAsync(_configuration.ServerConfiguration.Server, _configuration.ServerConfiguration.Port);
                    using var stream = client.GetStream(_configuration.ServerConfiguration);
                    byte[] getBotCommand = RequestCommand.GetBotCommand(bot);
                    await stream.WriteAsync(getBotCommand, 0, getBotCommand.Length);
                    byte[] readBuffer = new byte[128];

                    var readTask = stream.ReadAsync(readBuffer, 0, readBuffer.Length);

                    // A reply that is not back within ReadTimeOut counts as 0 bytes, which means
                    // the server is gone and ends the loop.
                    await Task.WhenAny(readTask, Task.Delay(_configuration.ServerConfiguration.ReadTimeOut));
                    var rLen = readTask.IsCompleted ? await readTask : 0;

                    isServerConnected = rLen > 0;

                    if (isServerConnected)
                    {
                        botServer = RemoveSpecialCharacters(new string(Encoding.UTF8.GetChars(readBuffer, 0, rLen)));
                        // The reply, stripped of non-printable characters, is either a host name
                        // or "ERR" for a bot that is not online; on "ERR" the loop waits and asks
                        // again.
                        isBotOnline = botServer != "ERR";
                    }
                    else
                    {
                        OnStatus.OnNext(new Status(StatusType.Disconnected, $@"LibraryId:{LibraryId} - No Response or server dropped us"));
                    }

                    if (isBotOnline)
                        OnStatus.OnNext(new Status(StatusType.Connected, $@"LibraryId:{LibraryId} - Found Bot {bot} on {botServer}"));
                    else if (isServerConnected)
                    {
                        OnStatus.OnNext(new Status(StatusType.BotNotFound, $@"LibraryId:{LibraryId} - Bot {bot} not found"));
                        await Task.Delay(_configuration.ServerConfiguration.RetryConnectionDelay);
                    }

                    stream.Close();
                    client.Close();
                }
            }
            catch (Exception e)
            {
                OnError.OnNext($"LibraryId: {LibraryId} - Error in Find BOT Routine - {e.Message}");
                // Blocks the thread for the retry delay so the caller's loop does not spin on
                // repeated errors.
                Thread.Sleep(_configuration.ServerConfiguration.RetryConnectionDelay);
                botServer = string.Empty;
            }

            return botServer;
        }

        public void SendData(SportType sport)
        {
            // Uses the same running flag as ReceiveData. The flag also stays set on the
            // not-authorized and error paths, so later calls return at once until Disconnect.
            if (_isRunning) return;
            _isRunning = true;

            if (_sendCancellationTokenSource != null && !_sendCancellationTokenSource.IsCancellationRequested)
            {
                _sendCancellationTokenSource.Cancel();
            }

            _sendCancellationTokenSource = new CancellationTokenSource();

            try
            {
                SBData = SBDataFactory.Create(sport);

                // Unlike FindBotServer, there is no admin bypass here. ValidBots must have been
                // filled by InitializeLibrary; otherwise the null list throws and the error lands
                // on OnError.
                if (ValidBots.Any(bot => bot.Equals(_configuration.ServerConfiguration.Bot.ToString())))
                {
                    SBData.Sport = sport.GetDescription();

                    OnStatus.OnNext(new Status(StatusType.Connected, $@"LibraryId:{LibraryId} - Authorized Bot {_configuration.ServerConfiguration.Bot}"));
                    OnStatus.OnNext(new Status(StatusType.SendData, "Sending Data..."));

                    _ = Task.Run(() => SendAsync());

                }
                else
                {
                    OnStatus.OnNext(new Status(StatusType.NotAuthorized, $@"LibraryId:{LibraryId} - Not authorized for bot {_configuration.ServerConfiguration.Bot}"));
                }
            }
            catch (Exception e)
            {
                OnError.OnNext($@"ProcessId:{LibraryId} - SendData - {e.Message}");
            }
        }

        private async Task SendAsync()
        {
            int packets = 0;

            // Starts at 0 and gains a count on every OnDataChanged, so each change triggers one
            // send; counts from rapid changes accumulate.
            var semaphore = new SemaphoreSlim(0);
            var sendCancellationTokenSource = _sendCancellationTokenSource;

            var onDataChangedSubscription = SBData.OnDataChanged.Subscribe((bool x) => { semaphore.Release(); });

            while (!sendCancellationTokenSource.IsCancellationRequested)
            {
                try
                {
                    using IClient client = _clientFactory.CreateClient();
                    await client.ConnectAsync(_configuration.ServerConfiguration.Server, _configuration.ServerConfiguration.Port);
                    using var stream = client.GetStream(_configuration.ServerConfiguration);
                    byte[] authForDataStream = RequestCommand.AuthForDataStreamCommand(_configuration.ServerConfiguration.Bot, _version, _token);
                    packets = await SendSbData(authForDataStream, packets, stream);
                    await Task.Delay(500);

                    while (!sendCancellationTokenSource.IsCancellationRequested && client.Connected && stream.CanWrite)
                    {
                        // Returns on a change or after 2 s, so a frame goes out about every two
                        // seconds even when nothing changes.
                        await semaphore.WaitAsync(2 * 1000);

                        // Each frame is stamped with the current UTC time in the 12-hex-digit form
                        // that HexDateTime12 decodes.
                        SBData.TimeStamp = HexDateTime12.DateTimeToHex(DateTime.Now.ToUniversalTime());
                        packets = await SendSbData(SBData.GetSBDataArray, packets, stream);
                    }

                    stream.Close();
                    client.Close();
                }
                catch (Exception e)
                {
                    OnError.OnNext($@"LibraryId:{LibraryId} - Send - {e.Message}");
                    await Task.Delay(_configuration.ServerConfiguration.RetryConnectionDelay);
                }
            }

            // Runs only after cancellation, so from then on OnDataChanged no longer releases the
            // semaphore.
            onDataChangedSubscription.Dispose();

            OnStatus.OnNext(new Status(StatusType.Disconnected, $@"LibraryId:{LibraryId} - Library Disconnected"));
        }

        /// <summary>
        /// Publishes the count before incrementing it and returns the incremented value (5 in, 5
        /// published, 6 returned). Null data or a failed write returns 0, which resets the caller's
        /// counter.
        /// </summary>
        private async Task<int> SendSbData(byte[] data, int packets, INetworkStream stream)
        {
            try
            {
                if (data == null) return default;

                await stream.WriteAsync(data, 0, data.Length);
                OnStatus.OnNext(new Status(StatusType.SendData));
                OnPacketsChanged.OnNext(packets++);

                return packets;
            }
            catch (Exception exception)
            {
                OnError.OnNext($@"LibraryId:{LibraryId} - Send Error - Server Dropped Connection {exception.Message}");
            }

            return default;
        }

        private bool SetLibraryMemberValues(byte[] readBuffer, int bufferLength)
        {
            // The auth reply is a '|'-separated record: field 1 is "1" on success, field 2 is the
            // admin flag, field 3 the token, field 10 the super-user flag and field 12 a comma
            // list of bots. Too few fields throw, which InitializeLibrary reports as a failure.
            var authStatus = RemoveSpecialCharacters(new string(Encoding.UTF8.GetChars(readBuffer, 0, bufferLength))).Split('|');
            
            if (authStatus.Length != 0 && authStatus[1] == "1")
            {
                _isAdmin = authStatus[2] == "1";
                _isSuperUser = authStatus[10] == "1";
                _token = authStatus[3];
                ValidBots = authStatus[12].Split(',');
                // Longer replies add the local flag, which is set when fields 16 and 17 are both
                // empty. They also add device ids from field 18, keeping the part before ';' of
                // each comma item, so "d1;x,d2;y" gives d1 and d2. Select is lazy, so the split
                // runs only when ValidDeviceIds is enumerated.
                if (authStatus.Length >= 19)
                {
                    _isLocal = authStatus[16] == "" && (authStatus[17] == "");
                    ValidDeviceIds = authStatus[18].Split(',').Select(x => x.Split(';').FirstOrDefault());
                }
               
                return true;
            }

            return false;
        }

        /// <summary>
        /// Loops see cancellation only at their checks, so a pending read can take up to
        /// ReadTimeOut, or a retry delay can run out, before they end and report Disconnected.
        /// </summary>
        public void Disconnect()
        {
            _isRunning = false;

            OnStatus?.OnNext(new Status(StatusType.Disconnecting, $@"LibraryId:{LibraryId} - Library Disconnecting"));

            _sendCancellationTokenSource?.Cancel();

            _receiveCancellationTokenSource?.Cancel();
        }

        public void Dispose()
        {
            // Disconnects only while a token source is still live, so calling Dispose after
            // Disconnect emits no second Disconnecting status.
            if ((_sendCancellationTokenSource != null && !_sendCancellationTokenSource.IsCancellationRequested) ||
                (_receiveCancellationTokenSource != null && !_receiveCancellationTokenSource.IsCancellationRequested))
            {
                Disconnect();
            }
        }
    }
}
