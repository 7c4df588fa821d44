/*
 * Keeps a TCP connection to a feed alive on a background task and turns the CRLF-delimited UTF-8
 * JSON it receives into MessageBase events. Start launches ListenToFeed, which loops through
 * connecting, receiving and reconnecting after a pause until Stop cancels the shared token and
 * closes the socket to unblock any pending call. ReceiveMessages splits each read into lines,
 * carries a cut-off tail into the next read and passes complete lines through the serializer.
 * Status changes go through UpdateStatus, so StatusChanged fires only on a real change, on
 * whichever thread caused it. Subclasses hook in through OnSocketConnected and can write with
 * SendToFeed.
 */
namespace QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Services.FeedClients
{
    using System;
    using System.Linq;
    using System.Net.Sockets;
    using System.Text;
    using System.Threading;
    using System.Threading.Tasks;
    using Domain;
    using Domain.InputConnections;
    using InVenueFeed.Serialization;
    using InVenueFeed.DataContracts;
    using Logging;

    public abstract class InVenueFeedClientBase : IFeedClient
    {
        public event EventHandler ConnectedToFeed;
        public event EventHandler<MessageBase> MessageReceived;
        public event EventHandler<FeedClientStatus> StatusChanged;
        public FeedClientStatus Status { get; private set; }

        protected readonly ILogger Logger;
        private readonly object startLock = new object();
        private readonly SportType sportType;
        private readonly InputConnectionRepository inputConnectionRepository;
        private readonly IMessageSerializer messageSerializer;
        private CancellationTokenSource cancellationTokenSource;
        /// <summary>
        /// The token is kept in its own field so the listener loop and the delay can read it
        /// without touching the source, which Stop disposes and sets to null.
        /// </summary>
        private CancellationToken cancellationToken;
        /// <summary>
        /// Non-null while a listener exists, and Start uses it to refuse a second one. It stays set
        /// if Stop's wait times out, so a later Start then does nothing.
        /// </summary>
        private Task listeningTask;
        /// <summary>
        /// Created by ConnectToFeed and set back to null whenever the connection drops or fails; a
        /// null value is what makes the listener loop connect again.
        /// </summary>
        private Socket socket;

        protected InVenueFeedClientBase(SportType sportType, InputConnectionRepository inputConnectionRepository, IMessageSerializer messageSerializer)
        {
            this.Logger = LoggerManager.GetLogger(this.GetType());
            this.sportType = sportType;
            this.inputConnectionRepository = inputConnectionRepository;
            this.messageSerializer = messageSerializer;

            this.sportType = sportType;

            this.Status = FeedClientStatus.Stopped;
        }

        public void Start()
        {
            lock (this.startLock)
            {
                if (this.listeningTask != null)
                {
                    return;
                }

                this.cancellationTokenSource = new CancellationTokenSource();
                this.cancellationToken = this.cancellationTokenSource.Token;
                // Because the token is passed here, a listener cancelled before it is scheduled
                // never runs.
                this.listeningTask = Task.Run(this.ListenToFeed, this.cancellationTokenSource.Token);
            }
        }

        public void Stop()
        {
            lock (this.startLock)
            {
                if (this.listeningTask == null)
                {
                    return;
                }

                // Cancelling alone cannot end a blocking Connect or Receive, so the socket is
                // closed as well, which makes that call throw and lets the loop see the cancelled
                // token.
                this.cancellationTokenSource.Cancel();
                this.socket?.Close();

                // The wait matches the reconnection delay so a listener sleeping before a retry
                // can still end in time; it does not throw for a cancelled or faulted task.
                if (((IAsyncResult)this.listeningTask).AsyncWaitHandle.WaitOne(ReconnectionDelayMilliseconds))
                {
                    this.cancellationTokenSource.Dispose();
                    this.cancellationTokenSource = null;
                    this.listeningTask?.Dispose();
                    this.listeningTask = null;
                }
                else
                {
                    this.Logger.Warn("Listening task did not finish in time.");
                }

                this.DisposeSocket();
            }

            // Raised outside the lock; UpdateStatus skips the event if the status is already
            // Stopped.
            this.UpdateStatus(FeedClientStatus.Stopped);
        }

        private void UpdateStatus(FeedClientStatus status)
        {
            if (this.Status == status)
            {
                return;
            }
                
            this.Status = status;
            this.StatusChanged?.Invoke(this, this.Status);
        }

        protected void RaiseMessageReceived(string messageJson)
        {
            // Whitespace-only pieces left after splitting are dropped before deserializing.
            if (string.IsNullOrWhiteSpace(messageJson))
            {
                return;
            }

            if (this.Logger.IsDebugEnabled)
            {
                this.Logger.Debug("Received message: {0}.", messageJson);
            }


            var message = this.messageSerializer.Deserialize(messageJson);
            // A null result from the serializer is ignored, so a message it cannot read raises no
            // event.
            if (message != null)
            {
                this.MessageReceived?.Invoke(this, message);
            }
        }

        protected abstract void OnSocketConnected();

        protected void RaiseMessageReceived(MessageBase eventMessage)
        {
            this.MessageReceived?.Invoke(this, eventMessage);
        }

        private void DisposeSocket()
        {
            this.socket?.Dispose();
            this.socket = null;
        }

        private void ListenToFeed()
        {
            this.Logger.Notice("Feed client starting.");
            // The connection settings are read once per listener, so a changed address or port
            // takes effect only after Stop and Start.
            var feedConnection = this.inputConnectionRepository.GetConnection(this.sportType);

            while (!this.cancellationToken.IsCancellationRequested)
            {
                try
                {
                    // A socket that the peer has dropped is cleared here so that the next step
                    // reconnects.
                    if (this.socket != null && !this.socket.Connected)
                    {
                        this.DisposeSocket();
                        this.UpdateStatus(FeedClientStatus.Failed);
                    }

                    // After a failed connect the loop pauses for the reconnection delay, so an
                    // unreachable feed is retried about every three seconds plus the time the
                    // connect attempt takes.
                    if (this.socket == null && !this.ConnectToFeed(feedConnection))
                    {
                        this.UpdateStatus(FeedClientStatus.Failed);
                        this.DelayReconnection();
                    }

                    if (this.socket?.Connected ?? false)
                    {
                        this.ReceiveMessages();
                    }
                }
                catch (Exception ex)
                {
                    this.Logger.Error(ex, "Unexpected feed listener error.");
                    // Any other error gets the same pause, except while stopping.
                    if (!this.cancellationToken.IsCancellationRequested)
                    {
                        this.DelayReconnection();
                    }
                }
            }

            this.DisposeSocket();
            this.Logger.Notice("Feed client finished.");
        }

        /// <summary>
        /// Used as both the receive and the send timeout, so a feed that sends nothing for 20
        /// seconds makes Receive throw and the client reconnects.
        /// </summary>
        private const int ConnectionTimeoutMilliseconds = 20000;
        /// <summary>
        /// Both the pause between retries and the longest time Stop waits for the listener to end.
        /// </summary>
        private const int ReconnectionDelayMilliseconds = 3000;
        private const string MessagesDelimiter = "\r\n";

        private void DelayReconnection()
        {
            // Cancelling the token ends the pause early. Wait then throws, and inside the listener
            // loop's try that is caught and the loop ends on the cancelled token.
            Task.Delay(ReconnectionDelayMilliseconds, this.cancellationToken).Wait();
        }

        private bool ConnectToFeed(InputConnection feedConnection)
        {
            this.UpdateStatus(FeedClientStatus.Connecting);
            this.Logger.Notice("Connecting to feed.");
            // The field is set before Connect so that Stop can close the socket and abort a
            // pending connect.
            this.socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp)
            {
                ReceiveTimeout = ConnectionTimeoutMilliseconds,
                SendTimeout = ConnectionTimeoutMilliseconds
            };
            try
            {
                this.socket.Connect(feedConnection.IpAddress, feedConnection.Port);
                // Runs before ConnectedToFeed and the Running status. If it throws, the socket is
                // dropped and reported as failed, just like a connect error.
                this.OnSocketConnected();

                this.ConnectedToFeed?.Invoke(this, EventArgs.Empty);
                this.UpdateStatus(FeedClientStatus.Running);
                return true;
            }
            catch (Exception ex)
            {
                this.Logger.Error(ex, "Error when connecting to feed.");
            }

            this.DisposeSocket();
            this.UpdateStatus(FeedClientStatus.Failed);
            return false;
        }

        /// <summary>
        /// Sends one message as a UTF-8 line ending in CRLF. Callers must send only while
        /// connected, since the socket field is null otherwise.
        /// </summary>
        protected void SendToFeed(MessageBase message)
        {
            var messageAsJson = this.messageSerializer.Serialize(message);

            if (this.Logger.IsDebugEnabled)
            {
                this.Logger.Debug("Sending message: {0}",messageAsJson);
            }

            messageAsJson += MessagesDelimiter;
            var byteDateLine = Encoding.UTF8.GetBytes(messageAsJson);
            this.socket.Send(byteDateLine);
        }

        private void ReceiveMessages()
        {
            const int bufferSize = 1024 * 4; // 4KB
            var buffer = new byte[bufferSize];
            // Holds the unfinished tail of the last read, which is prepended to the next read.
            var messageOverhead = string.Empty;
            // Keeps the bytes of a character cut off at the end of one read for the next one.
            var decoder = Encoding.UTF8.GetDecoder();

            while (!this.cancellationToken.IsCancellationRequested && (this.socket != null && this.socket.Connected))
            {
                try
                {
                    var size = this.socket.Receive(buffer);
                    // A zero-byte read means the peer closed; the socket is dropped so the outer
                    // loop reconnects.
                    if (size == 0)
                    {
                        this.DisposeSocket();
                        this.UpdateStatus(FeedClientStatus.Failed);
                        break;
                    }

                    var chars = new char[decoder.GetCharCount(buffer, 0, size)];
                    // Example: a read of "A\r\nB" followed by a read of "C\r\n" gives line A and
                    // then line BC; B waits as the overhead in between.
                    var data = messageOverhead + new string(chars, 0, decoder.GetChars(buffer, 0, size, chars, 0));

                    messageOverhead = string.Empty;

                    var messages = data.Split(new[] { MessagesDelimiter }, StringSplitOptions.RemoveEmptyEntries);
                    // Data can be empty only when a read held nothing but part of a multi-byte
                    // character. That counts as complete, so nothing is carried over and the loop
                    // sleeps for 100 ms.
                    bool messageIsComplete = data == string.Empty || data.EndsWith(MessagesDelimiter);
                    if (!messageIsComplete)
                    {
                        // When the text does not end with the delimiter, the last piece is kept as
                        // overhead rather than raised.
                        messageOverhead = messages.Last();
                    }

                    if (messages.Length != 0)
                    {
                        this.ProcessReceivedMessages(messages, !messageIsComplete);
                    }
                    else
                    {
                        Thread.Sleep(100);
                    }

                    // Reasserts Running after every read; UpdateStatus makes this a no-op while
                    // the status already is Running.
                    this.UpdateStatus(FeedClientStatus.Running);
                }
                catch (Exception ex)
                {
                    if (!this.cancellationToken.IsCancellationRequested)
                    {
                        this.Logger.Error(ex, "Error when receiving feed messages. Will reconnect.");
                    }
                    // Any receive error, including the timeout and the close done by Stop, drops
                    // the socket, and that ends this loop because the loop needs a connected
                    // socket.
                    this.DisposeSocket();
                    this.UpdateStatus(FeedClientStatus.Failed);
                }
            }
        }

        private void ProcessReceivedMessages(string[] messages, bool ignoreLast)
        {
            for (var idx = 0; idx < messages.Length; idx++)
            {
                // When ignoreLast is set, the final piece is the carried-over tail and is skipped
                // here.
                if (idx == messages.Length - 1 & ignoreLast)
                {
                    break;
                }

                this.RaiseMessageReceived(messages[idx]);
            }
        }
    }
}
