/*
 * Keeps a TCP connection to a feed open on a background task, reconnects after failures, and turns
 * the CRLF-delimited UTF-8 text it receives into messages raised through MessageReceived. Start
 * and Stop share one lock and create or cancel the listening task. ListenToFeed loops until
 * cancellation, calling ConnectToFeed while there is no socket and ReceiveMessages while it is
 * connected. The socket, token and Status are shared between the caller's thread and that task.
 * Subclasses hook OnSocketConnected, which runs after each connect, and can reply through
 * SendToFeed.
 */
using System;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using QuadeTra.LiveStats.InVenueFeed.DataContracts;
using QuadeTra.LiveStats.InVenueFeed.Serialization;
using QuadeTra.LiveStats.ALTAVAN.Compatibility.Shared.Feed;
using QuadeTra.LiveStats.ALTAVAN.Compatibility.Shared.InputConnections;
using QuadeTra.Logging;

namespace QuadeTra.LiveStats.ALTAVAN.Compatibility.Services.FeedClients {
  public abstract class InVenueFeedClientBase : IFeedClient, IFeedClientMessageRetriever {
    /// <summary>
    /// This applies to both send and receive; a Receive that waits longer throws, which drops the
    /// socket and leads to a reconnect.
    /// </summary>
    private const int ConnectionTimeoutMilliseconds = 20000;
    /// <summary>
    /// Pause between connection attempts, and also how long Stop waits for the listening task to
    /// end.
    /// </summary>
    private const int ReconnectionDelayMilliseconds = 3000;

    /// <summary>
    /// Frames messages in both directions: it is appended to each sent message and used to split
    /// received text.
    /// </summary>
    private const string MessagesDelimiter = "\r\n";

    protected readonly ILogger Logger;

    private readonly IInputConnectionProvider inputConnectionProvider;

    private readonly object startLock = new object();
    private readonly IMessageSerializer messageSerializer;
    private CancellationTokenSource cancellationTokenSource;
    private CancellationToken cancellationToken;
    private Task listeningTask;
    private Socket socket;

    protected InVenueFeedClientBase(IInputConnectionProvider inputConnectionProvider, IMessageSerializer messageSerializer) {
      this.Logger = LoggerManager.GetLogger(GetType());
      this.inputConnectionProvider = inputConnectionProvider;
      this.messageSerializer = messageSerializer;
      this.Status = FeedClientStatus.Stopped;
    }

    public event EventHandler ConnectedToFeed;
    public event EventHandler<MessageBase> MessageReceived;
    public event EventHandler<FeedClientStatus> StatusChanged;

    public void Start() {
      lock (startLock) {
        if (listeningTask != null)
          // Listener is already running
          return;

        cancellationTokenSource = new CancellationTokenSource();
        cancellationToken = cancellationTokenSource.Token;
        // Passing the token only keeps the task from starting if cancellation comes before it is
        // scheduled.
        listeningTask = Task.Run(ListenToFeed, cancellationTokenSource.Token);
      }
    }

    public void Stop() {
      lock (startLock) {
        if (listeningTask == null)
          // Already stopped
          return;

        // Cancelling alone does not end a blocking Receive, so the socket is also closed to make
        // that call return.
        cancellationTokenSource.Cancel();
        this.socket?.Close();
        // If the task does not finish in time its fields are kept, so a later Start returns early
        // and a later Stop retries the wait; a cancelled or faulted task ends the wait without a throw.
        if (((IAsyncResult)listeningTask).AsyncWaitHandle.WaitOne(ReconnectionDelayMilliseconds)) {
          cancellationTokenSource.Dispose();
          cancellationTokenSource = null;
          listeningTask?.Dispose();
          listeningTask = null;
        } else {
          Logger.Warn("Listening task did not finish in time.");
        }
        DisposeSocket();
      }
      UpdateStatus(FeedClientStatus.Stopped);
    }

    public FeedClientStatus Status { get; private set; }

    private void UpdateStatus(FeedClientStatus status) {
      // Repeated states are dropped, so StatusChanged fires only when the state actually changes.
      if (Status == status)
        return;

      Status = status;
      this.StatusChanged?.Invoke(this, Status);
    }

    /// <summary>
    /// Blank text is ignored, and text the serializer turns into null raises nothing.
    /// </summary>
    protected void RaiseMessageReceived(string messageJson) {
      if (string.IsNullOrWhiteSpace(messageJson))
        return;

      if (Logger.IsDebugEnabled)
        Logger.Debug("Received message: {0}.", messageJson);

      var message = messageSerializer.Deserialize(messageJson);
      if (message != null)
        MessageReceived?.Invoke(this, message);
    }

    protected void RaiseMessageReceived(MessageBase eventMessage) {
      MessageReceived?.Invoke(this, eventMessage);
    }

    private void DisposeSocket() {
      this.socket?.Dispose();
      this.socket = null;
    }

    protected abstract void OnSocketConnected();

    private void ListenToFeed() {
      Logger.Notice("Feed client starting.");
      // The connection is read once per run, so a new address or port takes effect only after Stop
      // and Start.
      var connection = this.inputConnectionProvider.GetConnection();

      while (!this.cancellationToken.IsCancellationRequested) {
        try {
          // A socket that lost its link is discarded and reported as Failed, so the next check
          // opens a new one.
          if (socket != null && !this.socket.Connected) {
            DisposeSocket();
            UpdateStatus(FeedClientStatus.Failed);
          }

          if (socket == null) {
            if (!ConnectToFeed(connection)) {
              UpdateStatus(FeedClientStatus.Failed);
              DelayReconnection();
            }
          }
          if (socket?.Connected ?? false)
            ReceiveMessages();
        } catch (Exception exception) {
          Logger.Error(exception, "Unexpected feed listener error.");
          // During shutdown the delay is skipped, because it would throw at once on the cancelled
          // token.
          if (!cancellationToken.IsCancellationRequested)
            DelayReconnection();
        }
      }

      DisposeSocket();
      Logger.Notice("Feed client finished.");
    }

    private void DelayReconnection() {
      Task.Delay(ReconnectionDelayMilliseconds, cancellationToken).Wait();
    }

    private bool ConnectToFeed(InputConnection feedConnection) {
      UpdateStatus(FeedClientStatus.Connecting);

      Logger.Notice("Connecting to feed.");
      // A new IPv4 TCP socket is made for each attempt and stored in the shared field before
      // connecting, so Stop can close it.
      this.socket = new Socket(System.Net.Sockets.AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp) {
        ReceiveTimeout = ConnectionTimeoutMilliseconds,
        SendTimeout = ConnectionTimeoutMilliseconds
      };
      try {
        this.socket.Connect(feedConnection.IpAddress, feedConnection.Port);

        // The subclass hook runs before ConnectedToFeed and before the status turns Running; if it
        // throws, the connect counts as failed.
        OnSocketConnected();
        ConnectedToFeed?.Invoke(this, EventArgs.Empty);

        UpdateStatus(FeedClientStatus.Running);
        return true;
      } catch (Exception ex) {
        Logger.Error(ex, "Error when connecting to feed.");
      }
      DisposeSocket();
      UpdateStatus(FeedClientStatus.Failed);

      return false;
    }

    protected void SendToFeed(MessageBase message) {
      var json = messageSerializer.Serialize(message);
      if (Logger.IsDebugEnabled)
        Logger.Debug("Sending message: {0}", json);
      json += MessagesDelimiter;
      var data = Encoding.UTF8.GetBytes(json);
      this.socket.Send(data);
    }

    private void ReceiveMessages() {
      var byteBuffer = new byte[4096];
      // Keeps the bytes of a character cut off at the end of one read for the next one.
      var decoder = Encoding.UTF8.GetDecoder();
      var left = string.Empty;

      while (!this.cancellationToken.IsCancellationRequested && (socket != null && socket.Connected)) {
        try {
          var count = this.socket.Receive(byteBuffer);
          // Zero means the peer closed the link; the socket is dropped so the outer loop reconnects.
          if (count == 0) {
            DisposeSocket();
            UpdateStatus(FeedClientStatus.Failed);
            break;
          }
          var chars = new char[decoder.GetCharCount(byteBuffer, 0, count)];
          var message = left + new string(chars, 0, decoder.GetChars(byteBuffer, 0, count, chars, 0));
          left = string.Empty;

          var messages = message.Split(new[] {MessagesDelimiter}, StringSplitOptions.RemoveEmptyEntries);

          // Example: reading "A\r\nB" raises A and keeps B in left; a following "C\r\n" then
          // builds "BC\r\n" and raises BC.
          var ignoreLast = message != string.Empty && !message.EndsWith(MessagesDelimiter);
          if (ignoreLast)
            left = messages.Last();

          // If a read yields only delimiters, or only part of a character, nothing is processed
          // and the loop pauses for 100 ms.
          if (messages.Length > 0)
            ProcessReceivedMessages(messages, ignoreLast);
          else
            Thread.Sleep(100);

          UpdateStatus(FeedClientStatus.Running);
        } catch (Exception ex) {
          // Errors after cancellation are expected, since Stop closes the socket under a blocking
          // Receive, so they are not logged.
          if (!this.cancellationToken.IsCancellationRequested)
            Logger.Error(ex, "Error when receiving feed messages. Will reconnect.");
          DisposeSocket();
          UpdateStatus(FeedClientStatus.Failed);
        }
      }
    }

    private void ProcessReceivedMessages(string[] messages, bool ignoreLast) {
      for (int i = 0; i < messages.Length; i++) {
        // The incomplete last part is skipped here; it is already held in left for the next read.
        if (i == messages.Length - 1 & ignoreLast)
          return;

        RaiseMessageReceived(messages[i]);
      }
    }
  }
}
