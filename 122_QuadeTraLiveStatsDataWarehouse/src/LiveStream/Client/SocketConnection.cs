using System.Collections.Concurrent;
using System.Net.Sockets;
using System.Text;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Instrumentation;
using QuadeTra.LiveStats.Utils.Extensions;
using QuadeTra.LiveStats.Utils.Scheduling;
using QuadeTra.LiveStats.Utils.Throttling;

namespace QuadeTra.LiveStats.DataWarehouse.LiveStream.Client;

/// <summary>
/// Data Warehouse live stream socket connection class.
/// </summary>
public sealed class SocketConnection : ILiveStreamConnection, IDisposable
{
    #region Constants

    /// <summary>
    /// Buffer size of data array to be received at the incoming data reception.
    /// </summary>
    private const int ReadBufferSize = 4096;

    /// <summary>
    /// Packet size of data to send.
    /// </summary>
    private const int SendPacketSize = 4096;

    /// <summary>
    /// Timeout period for the send method.
    /// </summary>
    private const int SendTimeoutMilliseconds = 1000;

    /// <summary>
    /// Timeout period for the receive method.
    /// </summary>
    private const int ReceiveTimeoutMilliseconds = 1000;

    #endregion

    /// <summary>
    /// Service provider name to resolve IP address for.
    /// </summary>
    public string ServiceAddress { get; }

    /// <summary>
    /// Port number or service name. Live stream connection is established based on this property.
    /// Right now, there is only one service available - the Data Warehouse.
    /// </summary>
    public int PortNumber { get; set; }

    /// <summary>
    /// Indicates whether live stream connection is being managed by reconnection task.
    /// </summary>
    public bool IsStarted => _reconnectTask != null;

    /// <summary>
    /// Indicates whether live stream connection is currently active.
    /// </summary>
    public bool IsConnected
    {
        // Stored as a long so Interlocked gives atomic reads and writes across the receive,
        // dispatch and reconnect threads without taking the socket semaphore.
        get => Interlocked.Read(ref _isConnectedInterlocked) != 0;
        private set => Interlocked.Exchange(ref _isConnectedInterlocked, value ? 1 : 0);
    }

    /// <summary>
    /// Raised when socket connection is being established.
    /// The handlers defined must return rapidly.
    /// </summary>
    public event EventHandler<EventArgs> Connecting;

    /// <summary>
    /// Raised when socket connection gets connected.
    /// The handlers defined must return rapidly.
    /// </summary>
    public event EventHandler<EventArgs> Connected;
    
    /// <summary>
    /// Raised when socket connection is about to be closed.
    /// The handlers defined must return rapidly.
    /// </summary>
    public event EventHandler<DisconnectEventArgs> Disconnecting;

    /// <summary>
    /// Raised when socket connection gets disconnected.
    /// The handlers defined must return rapidly.
    /// </summary>
    public event EventHandler<DisconnectEventArgs> Disconnected;

    /// <summary>
    /// Raised when socket connection got data received.
    /// The event handlers must finish quickly to keep receiving subsequent data.
    /// </summary>
    public event EventHandler<DataReceivedEventArgs> DataReceived;

    #region Private fields

    /// <summary>
    /// Shared by all instances; the logger is static so it is created once per type.
    /// </summary>
    private static readonly Logging.ILogger _logger = Logging.LoggerManager.GetLogger<SocketConnection>();
    /// <summary>
    /// Upper bound on a single connect attempt; ConnectSocketAsync races the connect against this
    /// delay.
    /// </summary>
    private static readonly TimeSpan _connectTimeout = 5.Seconds();

    /// <summary>
    /// Synchronizes sending of data because two different threads can send data, and 
    /// attempt to send data at the same time would throw exceptions on .NET Core 3.1.
    /// </summary>
    private readonly object _sendLock = new();

    /// <summary>
    /// Reassembles complete messages from raw byte chunks, since one read may hold part of a
    /// message or several messages.
    /// </summary>
    private readonly LiveStreamIncomingDataProcessor _incomingDataProcessor;
    /// <summary>
    /// Single-slot async lock that serializes connect, stop and disconnect so the socket and tasks
    /// are never swapped by two callers at once.
    /// </summary>
    private readonly SemaphoreSlim _socketSemaphore = new(1, 1);

    /// <summary>
    /// The socket instance which handles the connection.
    /// </summary>
    private Socket _socket;

    /// <summary>
    /// Null means monitoring is stopped; IsStarted reads this field.
    /// </summary>
    private IntervalAction _reconnectTask;

    /// <summary>
    /// Timestamp (UTC ticks) of the last disconnect occurrence.
    /// </summary>
    private long _lastDisconnectTimestamp;
    /// <summary>
    /// Chain of ReceiveAsync continuations; each completed read schedules the next one while
    /// connected.
    /// </summary>
    private Task _receiveTask;
    private Task _dispatchTask;
    /// <summary>
    /// Hands messages from the receive thread to the dispatch thread so slow DataReceived handlers
    /// do not block socket reads. Recreated on every connect.
    /// </summary>
    private BlockingCollection<string> _dispatchQueue;
    private CancellationTokenSource _dispatchTaskCancellationTokenSource;
    /// <summary>
    /// Plain bool, set only at the end of Dispose; checked by ThrowIfDisposed before start and
    /// stop.
    /// </summary>
    private bool _isDisposed;

    /// <summary>
    /// Indicates whether live stream connection is currently active.
    /// </summary>
    private long _isConnectedInterlocked;

    /// <summary>
    /// Counts failed attempts to choose the next reconnect interval; reset on success and
    /// incremented on each error disconnect.
    /// </summary>
    private readonly ThrottlingDelayCalculator _throttlingDelayCalculator;
    private readonly TimeProvider _timeProvider;

    #endregion

    /// <summary>
    /// Initializes new instance of the <see cref="SocketConnection"/> class.
    /// </summary>
    /// <param name="throttlingDelayCalculator">Instance of the <see cref="ThrottlingDelayCalculator"/> class.</param>
    /// <param name="serviceAddress">Service address.</param>
    /// <param name="portNumber">The port number to connect to.</param>
    /// <param name="timeProvider">Provides access to the time abstraction.</param>
    private SocketConnection(string serviceAddress, int portNumber, ThrottlingDelayCalculator throttlingDelayCalculator, TimeProvider timeProvider)
    {
        // The address is fixed for the lifetime of the instance, while PortNumber may be changed
        // and is read on the next connect.
        ServiceAddress = serviceAddress;
        PortNumber = portNumber;
        _incomingDataProcessor = new LiveStreamIncomingDataProcessor();
        _throttlingDelayCalculator = throttlingDelayCalculator;
        _timeProvider = timeProvider;
    }

    /// <summary>
    /// Initializes new instance of the <see cref="SocketConnection"/> class.
    /// </summary>
    /// <param name="serviceAddress">Service address.</param>
    /// <param name="portNumber">The port number to connect to.</param>
    /// <param name="timeProvider">Provides access to the time abstraction.</param>
    public SocketConnection(string serviceAddress, int portNumber, TimeProvider timeProvider)
        // use 15 seconds as a maximum random jitter to keep it within the max timeout delay
        : this(serviceAddress, portNumber, GetDefaultThrottlingCalculator(), timeProvider) { }

    /// <summary>
    /// Creates default instance of the <see cref="ThrottlingDelayCalculator"/> class.
    /// </summary>
    /// <returns>Instance of the <see cref="ThrottlingDelayCalculator"/> class.</returns>
    private static ThrottlingDelayCalculator GetDefaultThrottlingCalculator()
    {
        // Delay steps by failure count: 0 failures gives 1 s, 1 to 8 gives 15 s, 9 to 12 gives 30
        // s, 13 or more gives 60 s; the 15 s default delay applies below every threshold.
        var config = new ThrottlingDelayCalculatorConfiguration(
             defaultDelay: TimeSpan.FromSeconds(15),
             delayConfigs: new[]
             {
                 new DelayConfiguration(fromCounter: 0, delay: TimeSpan.FromSeconds(1)),
                 new DelayConfiguration(fromCounter: 1, delay: TimeSpan.FromSeconds(15)),
                 new DelayConfiguration(fromCounter: 9, delay: TimeSpan.FromSeconds(30)),
                 new DelayConfiguration(fromCounter: 13, delay: TimeSpan.FromSeconds(60))
             });

        return ThrottlingDelayCalculatorFactory.Configurable(config);
    }

    /// <summary>
    /// Starts live stream connection monitoring and establishes the connection.
    /// </summary>
    public void Start()
    {
        // A repeated Start does not create a second reconnect loop.
        if (_reconnectTask == null)
        {
            StartReconnectTask();
        }
    }

    /// <summary>
    /// Start connection monitoring and establish the connection to the live stream.
    /// </summary>
    /// <returns>Task establishing the connection.</returns>
    private async Task<bool> StartAsync()
    {
        ThrowIfDisposed();

        _logger.Debug("Enter {0}", nameof(StartAsync));

        try
        {
            // Waited inside the try, so the finally always releases even when the wait has not yet
            // completed; Release then runs once per entry.
            await _socketSemaphore.WaitAsync();

            // The reconnect loop calls this on every tick, so an already connected socket makes it
            // a no-op.
            if (IsConnected)
            {
                _logger.Debug("Socket is already connected.");
                return true;
            }

            // A receive chain left over from a previous socket has to finish before new tasks are
            // started.
            StopReceiveTask();
            OnConnecting();

            await ConnectSocketAsync();

            // WhenAny also completes on the timeout, so the socket state decides whether the
            // connect actually succeeded.
            if (_socket.Connected)
            {
                OnConnected();
            }
            else
            {
                // A timed-out or refused connect counts as an error, which raises the next
                // reconnect delay.
                DisconnectUnlocked(isError: true);
            }
        }
        catch (Exception ex)
        {
            _logger.Error(ex, "Failed to establish socket connection.");
            DisconnectUnlocked(isError: true);
        }
        finally
        {
            _socketSemaphore.Release();
        }

        // Read after the lock is released, so the result reflects the state at that moment.
        return IsConnected;
    }

    /// <summary>
    /// Raises Connecting event.
    /// </summary>
    private void OnConnecting()
    {
        Connecting?.Invoke(this, EventArgs.Empty);
    }

    /// <summary>
    /// Creates new instance of the socket and configures the socket options appropriately.
    /// </summary>
    private static Socket CreateSocket()
    {
        return new(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp)
        {
            NoDelay = true,
            SendTimeout = SendTimeoutMilliseconds,
            ReceiveTimeout = ReceiveTimeoutMilliseconds
        };
    }

    /// <summary>
    /// Asynchronously connects socket to specified address and port.
    /// 
    /// The implementation is based on the known workaround for a known issue with socket timeout on Linux.
    /// See the link below for more information:
    /// https://stackoverflow.com/questions/65408726/socket-connectasync-not-raising-error-exception-after-port-is-closed
    /// </summary>
    /// <returns>Task connecting socket to the specified address and port.</returns>
    private Task ConnectSocketAsync()
    {
        _socket = CreateSocket();
        // The connect task is not cancelled on timeout; the losing socket is disposed later by
        // DisconnectUnlocked.
        return Task.WhenAny(_socket.ConnectAsync(ServiceAddress, PortNumber), Task.Delay(_connectTimeout));
    }

    /// <summary>
    /// Handles Socked connected event.
    /// </summary>
    private void OnConnected()
    {
        IsConnected = true;
        // A successful connect restarts backoff at the shortest delay.
        _throttlingDelayCalculator.Reset();
        // The queue must exist before receiving starts, or messages read first would be dropped by
        // the null check in ConsumeData.
        StartDispatching();
        _incomingDataProcessor.ClearLeftOver();
        StartReceiveTask();
        Connected?.Invoke(this, EventArgs.Empty);
    }

    /// <summary>
    /// Creates reconnection task based on the interval.
    /// </summary>
    private void StartReconnectTask()
    {
        _logger.Info("Starting reconnection task...");

        // The interval is queried each cycle, so a change in the failure count changes the next
        // wait.
        _reconnectTask = IntervalAction.StartNew(_throttlingDelayCalculator.GetDelay, () =>
        {
            var lastDisconnectTimestamp = Interlocked.Read(ref _lastDisconnectTimestamp);
            // Reconnect is attempted only when at least 15 s have passed since the last
            // disconnect; for example a drop at 10:00:00 blocks attempts until 10:00:15.
            if (TimeSpan.FromTicks(_timeProvider.UtcNow().Ticks - lastDisconnectTimestamp) >= TimeSpan.FromSeconds(15))
            {
                // Blocks the interval thread until the attempt finishes, so attempts never
                // overlap.
                StartAsync().Wait();
            }
        });
    }

    private void StartDispatching()
    {
        _dispatchQueue = new();
        _dispatchTaskCancellationTokenSource = new();
        // LongRunning gives the blocking consumer loop its own thread instead of holding a pool
        // thread.
        _dispatchTask = Task.Factory.StartNew(DispatchMessages, _dispatchTaskCancellationTokenSource.Token, TaskCreationOptions.LongRunning, TaskScheduler.Default);
    }

    /// <summary>
    /// Stops live stream connection monitoring and closes the connection.
    /// </summary>
    public async Task StopAsync(bool isError = false, string message = null)
    {
        ThrowIfDisposed();

        _logger.Debug("Enter {0}", nameof(StopAsync));

        try
        {
            await _socketSemaphore.WaitAsync();

            _logger.Info("Stopping socket connection...");

            // The loop is stopped before disconnecting so it cannot reconnect in between.
            StopReconnectTask();
            DisconnectUnlocked(isError, message);
        }
        finally
        {
            _socketSemaphore.Release();
        }
    }

    /// <summary>
    /// Disconnects from live stream. Waits until lock is released.
    /// It does NOT turn off reconnection task.
    /// </summary>
    /// <param name="isError">Indicates whether disconnect is caused by error or user requested disconnect.</param>
    /// <param name="message">Related message (if any).</param>
    public async void Disconnect(bool isError = false, string message = null)
    {
        _logger.Info("Disconnecting...");

        try
        {
            await _socketSemaphore.WaitAsync();
            DisconnectUnlocked(isError, message);
        }
        finally
        {
            _socketSemaphore.Release();
        }
    }

    /// <summary>
    /// Disconnects from live stream. It does not acquire lock.
    /// It should be only called after lock is acquired. Use Disconnect() instead most of the time.
    /// It does NOT turn off reconnection task.
    /// </summary>
    /// <param name="isError">Indicates whether disconnect is caused by error or user requested disconnect.</param>
    /// <param name="message">Related message (if any).</param>
    private void DisconnectUnlocked(bool isError = false, string message = null)
    {
        _logger.Debug("Enter {0}", nameof(DisconnectUnlocked));

        if (isError)
        {
            // Only error disconnects lengthen backoff; a requested disconnect keeps the current
            // delay.
            _throttlingDelayCalculator.Increment();
        }

        // The order matters: receiving and dispatching stop first, so no DataReceived fires after
        // Disconnecting.
        StopReceiveTask();
        StopDispatching();
        OnDisconnecting(isError, message);
        IsConnected = false;
        // Read by the reconnect loop to enforce the 15 s quiet period.
        Interlocked.Exchange(ref _lastDisconnectTimestamp, _timeProvider.UtcNow().Ticks);

        // Disposing the socket also ends a pending ReceiveAsync, which breaks the receive chain.
        DisposeSocket();
        OnDisconnected(isError, message);
    }

    /// <summary>
    /// Stops reconnection task and releases all its resources.
    /// </summary>
    private void StopReconnectTask()
    {
        _logger.Info("Stopping reconnection task...");

        if (_reconnectTask == null)
        {
            _logger.Debug("Reconnection task was already stopped.");
            return;
        }

        try
        {
            _reconnectTask.Dispose();
        }
        catch (Exception ex)
        {
            _logger.Error(ex, "Exception caught while stopping reconnection task.");
        }
        finally
        {
            // Cleared even if Dispose throws, so Start can create a new loop later.
            _reconnectTask = null;
        }
    }

    /// <summary>
    /// Raises Disconnecting event.
    /// </summary>
    /// <param name="isError">Indicates whether the connection is about to close due to some error.</param>
    private void OnDisconnecting(bool isError, string errorMessage)
    {
        _logger.Debug("Notify clients that connection is about to close now (due to error: {0}).", isError);

        try
        {
            Disconnecting?.Invoke(this, new(isError, errorMessage));
        }
        catch (Exception ex)
        {
            _logger.Error(ex, "Exception caught while invoking Disconnecting event.");
        }
    }

    /// <summary>
    /// Releases socket resources.
    /// </summary>
    private void DisposeSocket()
    {
        if (_socket == null)
        {
            return;
        }

        try
        {
            _socket.Dispose();
        }
        catch (Exception ex)
        {
            _logger.Error(ex, "Failed to disposre socket.");
        }
        finally
        {
            // Set to null so Send and StartReceiveTask see that no socket exists.
            _socket = null;
        }
    }

    /// <summary>
    /// Raises Disconnected event if valid delegate is attached to it.
    /// </summary>
    private void OnDisconnected(bool isError, string message)
    {
        _logger.Debug("Notify clients that connection is already closed.");

        try
        {
            _logger.Debug("Socket disconnected.");
            Disconnected?.Invoke(this, new(isError, message));
        }
        catch (Exception ex)
        {
            _logger.Error(ex, "Exception caught while invoking Disconnected event.");
        }
    }

    #region Data sending

    /// <summary>
    /// Sends data to the data warehouse.
    /// </summary>
    public void Send(string data)
    {
        if (string.IsNullOrWhiteSpace(data))
        {
            return;
        }

        // Concurrent sends would interleave the chunks of two messages on the stream.
        lock (_sendLock)
        {
            try
            {
                var messageBytes = Encoding.UTF8.GetBytes(data);
                var messageBytesLength = messageBytes.Length;
                var bytesSent = 0;
                // Sends in chunks of 4096 bytes; for example 10000 bytes go out as 4096, 4096 and
                // then 1808.
                while (messageBytesLength > SendPacketSize)
                {
                    // The byte count that Send returns is not checked, so each chunk is assumed to
                    // be sent whole.
                    _socket.Send(messageBytes, bytesSent, SendPacketSize, SocketFlags.None);
                    messageBytesLength -= SendPacketSize;
                    bytesSent += SendPacketSize;
                }

                if (messageBytesLength > 0)
                {
                    _socket.Send(messageBytes, bytesSent, messageBytesLength, SocketFlags.None);
                }
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "Error sending data to DWH. Data: {0}", data);
                // Rethrown so the caller decides whether to drop the connection.
                throw;
            }
        }
    }

    #endregion

    #region Data receiving

    /// <summary>
    /// Starts socket data receiving task.
    /// </summary>
    private void StartReceiveTask()
    {
        // Null after a disconnect; the receive chain stops here.
        if (_socket == null)
        {
            return;
        }

        try
        {
            var receivedDataSegment = new ArraySegment<byte>(new byte[ReadBufferSize]);

            // Each read uses a new buffer that is passed as state to the continuation.
            _receiveTask = _socket.ReceiveAsync(receivedDataSegment, SocketFlags.None)
                                  .ContinueWith(ConsumeData, receivedDataSegment);
        }
        catch (Exception ex)
        {
            _logger.Error(ex, "Failed to start receive task.");

            // Only disconnect if it is in a connected state, otherwise we have a dead lock
            if (_socketSemaphore.CurrentCount == 0)
            {
                throw;
            }

            DisconnectUnlocked(isError: true);
        }
    }

    /// <summary>
    /// Consumes received data and processes it.
    /// </summary>
    /// <param name="task">ReceiveAsync task.</param>
    /// <param name="state">Data buffer.</param>
    private void ConsumeData(Task task, object state)
    {
        var readTask = (Task<int>)task;

        // Faulted or cancelled reads end the connection, and the chain continues only while connected.
        var connectionLost = true;
        if (!readTask.IsFaulted && !readTask.IsCanceled && readTask.IsCompleted && readTask.Exception == null)
        {
            var numberOfBytesReceived = readTask.Result;

            // Zero bytes means the peer closed the stream, and nothing is processed.
            if (numberOfBytesReceived > 0)
            {
                connectionLost = false;
                var receivedDataSegment = (ArraySegment<byte>)state;
                foreach (var message in _incomingDataProcessor.Process(receivedDataSegment.Array, numberOfBytesReceived))
                {
                    // The queue may be completed or cleared by a concurrent disconnect; this check
                    // narrows but does not close that window.
                    if (_dispatchQueue != null && !_dispatchQueue.IsAddingCompleted)
                    {
                        _dispatchQueue.Add(message);
                    }
                }
            }
        }

        // A closed or failed socket is disconnected so the reconnect loop can establish a new one.
        if (connectionLost)
        {
            if (IsConnected)
            {
                Task.Run(() => Disconnect(isError: true));
            }
            return;
        }

        if (IsConnected)
        {
            StartReceiveTask();
        }
    }

    /// <summary>
    /// Stops receive task and releases all its resources.
    /// </summary>
    private void StopReceiveTask()
    {
        try
        {
            if (_receiveTask == null)
            {
                return;
            }

            _logger.Info("Stopping receive task...");
            // The wait is capped at 200 ms so a stalled read cannot hold up a disconnect under the
            // lock.
            _receiveTask?.WaitIgnoreCancelled(200.Milliseconds());
        }
        catch (Exception ex)
        {
            _logger.Error(ex, "Exception caught while stopping receive task.");
        }
        finally
        {
            _receiveTask = null;
        }
    }

    private void StopDispatching()
    {
        _logger.Info("Stopping dispatching task...");

        try
        {
            // Cancelling unblocks GetConsumingEnumerable even when the queue is empty.
            _dispatchTaskCancellationTokenSource?.Cancel();
            _dispatchQueue?.CompleteAdding();
            // The dispatch task is waited for before the queue and token are disposed.
            _dispatchTask?.WaitIgnoreCancelled(200.Milliseconds());

            _dispatchTaskCancellationTokenSource?.Dispose();
            _dispatchQueue?.Dispose();
        }
        catch (Exception ex)
        {
            _logger.Error(ex, "Exception caught while stopping dispatching task.");
        }
        finally
        {
            _dispatchTask = null;
            _dispatchTaskCancellationTokenSource = null;
            _dispatchQueue = null;
        }
    }

    private void DispatchMessages()
    {
        try
        {
            // Ends on cancellation or when adding is completed, whichever comes first.
            foreach (var data in _dispatchQueue.GetConsumingEnumerable(_dispatchTaskCancellationTokenSource.Token))
            {
                try
                {
                    _logger.Debug("Dispatching message: {0}", data);
                    OnDataReceived(data);
                }
                catch (Exception ex)
                {
                    // One failing handler does not stop dispatching of later messages.
                    _logger.Error(ex, "Failed to dispatch the message received: {0}", data);
                }
            }
        }
        catch (OperationCanceledException oce)
        {
            _logger.Debug(oce, "DispatchMessages task canceled.");
        }
        catch (Exception ex)
        {
            _logger.Debug(ex, "DispatchMessages task terminated due to failure.");
        }
    }

    /// <summary>
    /// Dispatches the message received. 
    /// The handler for DataReceived event must return quickly (i.e. return SynchronizationContext).
    /// It must not process the message synchronously.
    /// </summary>
    /// <param name="data">The message received.</param>
    private void OnDataReceived(string data)
    {
        _logger.Debug("Data received: {0}", data);
        DataReceived?.Invoke(this, new(data));
    }

    #endregion

    /// <summary>
    /// Throws ObjectDisposedException if there is already disposed.
    /// </summary>
    /// <exception cref="ObjectDisposedException">If the object is already disposed.</exception>
    private void ThrowIfDisposed()
    {
        if (_isDisposed)
        {
            throw new ObjectDisposedException("SocketConnection instance is already disposed.");
        }
    }

    #region IDisposable Support

    /// <summary>
    /// Disposes the object and releases all associated resources.
    /// </summary>
    public void Dispose()
    {
        // no point in disposing it twice
        if (_isDisposed)
        {
            return;
        }

        try
        {
            // disconnect immediately and wait at maximum for 1 second
            StopAsync().Wait(1.Seconds());
        }
        finally
        {
            _isDisposed = true;
        }
    }

    #endregion
}

/// <summary>
/// Provides extension methods for <see cref="Task"/> and <see cref="Task{TResult}"/> types.
/// </summary>
public static class TaskExtensions
{
    private static readonly Logging.ILogger _logger = Logging.LoggerManager.GetLogger(typeof(TaskExtensions));

    /// <summary>
    /// Waits for the task to complete execution ignoring any related cancellation exceptions.
    /// </summary>
    /// <param name="task">The task to wait for. Null task is also accepted. In this case, no waiting is applied.</param>
    /// <param name="timeout">Number of milliseconds within which the task must complete.</param>
    public static void WaitIgnoreCancelled(this Task task, TimeSpan? timeout = default)
    {
        if(task == null)
        {
            return;
        }

        try
        {
            if(timeout.HasValue)
            {
                task.Wait(timeout.Value);
            }
            else
            {
                task.Wait();
            }
        }
        catch (AggregateException ae)
        {
            // Every inner exception is treated as handled, so this method never rethrows;
            // cancellations are not logged.
            ae.Handle(ex =>
            {
                if(ex is not OperationCanceledException)
                {
                    _logger.Warn(ex, "Exception caught while waiting for the task to complete.");
                }
                return true;
            });
        }
    }
}
