/*
 * Keeps a TCP connection to a live-stream service, reconnects on a timer, sends UTF-8 text and
 * raises an event for each incoming message. Start launches an interval action that calls
 * StartAsync once the reconnection delay has passed since the last disconnect. A successful
 * connect starts a dispatch thread and then a receive loop. Received bytes pass through the
 * incoming data processor, and each message it yields is queued and raised as DataRecieved on the
 * dispatch thread. A one-slot semaphore serialises connect, stop and disconnect, and the methods
 * ending in Unlocked do no locking of their own.
 */
using System;
using System.Collections.Concurrent;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using QuadeTra.Logging;
using QuadeTra.LiveStats.Utils.Extensions;
using QuadeTra.LiveStats.Utils.Scheduling;


namespace QuadeTra.LiveStats.Basketball.Altavel.DataWareHouse.LiveStream.Client
{
	public class SocketConnection : ILiveStreamConnection
	{
		private const int ReadBufferSize = 4096;
		private const int SendPacketSize = 4096;
		private const int SendTimeoutMilliseconds = 1000;
		private const int ReceiveTimeoutMilliseconds = 1000;

		private static readonly TimeSpan ConnectTimeout = 5.Seconds();
		private static readonly TimeSpan ReconnectionDelay = 5.Seconds();

		private readonly LiveStreamIncomingDataProcessor incomingDataProcessor;
		private readonly SemaphoreSlim socketSemaphore;

		private Socket socket;
		private IntervalAction reconnectTask;
		/// <summary>
		/// UTC ticks of the last disconnect, read by the reconnect timer. It starts at zero, so the
		/// first check always passes.
		/// </summary>
		private long lastDisconnectTimestamp;

		private Task receiveTask;
		private Task dispatchTask;
		private BlockingCollection<string> dispatchQueue;
		private CancellationTokenSource dispatchTaskCancellationTokenSource;

		private bool isDisposed;
		/// <summary>
		/// Kept as a long so Interlocked can read and write it safely from the timer, receive and
		/// dispatch threads.
		/// </summary>
		private long isConnectedInterlocked;

		private static readonly ILogger Logger = LoggerManager.GetLogger<SocketConnection>();

		public event EventHandler<EventArgs> Connecting;
		public event EventHandler<EventArgs> Connected;
		public event EventHandler<DisconnectEventArgs> Disconnecting;
		public event EventHandler<DisconnectEventArgs> Disconnected;
		public event EventHandler<DataRecievedEventArgs> DataRecieved;

		public string ServiceAddress { get; }
		public int PortNumber { get; set; }
		/// <summary>
		/// Reports only whether the reconnect timer exists, not whether the socket is connected.
		/// </summary>
		public bool IsStarted => reconnectTask != null;
		public bool IsConnected { get => Interlocked.Read(ref isConnectedInterlocked) != 0; set => Interlocked.Exchange(ref isConnectedInterlocked, value ? 1 : 0); }

		public SocketConnection(string serviceAddress, int portNumber)
		{
			socketSemaphore = new SemaphoreSlim(1, 1);
			ServiceAddress = serviceAddress;
			PortNumber = portNumber;
			incomingDataProcessor = new LiveStreamIncomingDataProcessor();
		}

		public void Start()
		{
			// Repeat calls are ignored while the timer exists.
			if (reconnectTask == null)
			{
				StartReconnectTask();
			}
		}

		private async Task<bool> StartAsync()
		{
			ThrowIfDisposed();

			Logger.Debug("Enter {0}", nameof(StartAsync));
			try
			{
				await socketSemaphore.WaitAsync();

				// The check runs under the semaphore, so two overlapping attempts cannot both
				// connect.
				if (IsConnected)
				{
					Logger.Debug("Socket is already connected.");
					return true;
				}

				StopReceiveTask();

				OnConnecting();

				await ConnectSocketAsync();
				// The connect wait ends either on completion or after ConnectTimeout, and it does
				// not throw for a failed connect, so socket.Connected tells which case happened.
				if (socket.Connected)
				{
					OnConnected();
				}
				else
				{
					// Every failure path stamps a new disconnect time, so the next attempt waits
					// another full ReconnectionDelay.
					DisconnectUnlocked(true);
				}
			}
			catch (Exception e)
			{
				Logger.Error(e, "Failed to establish socket connection.");
				DisconnectUnlocked(true);
			}
			finally
			{
				socketSemaphore.Release(1);
			}

			return IsConnected;
		}

		private void OnConnecting()
		{
			Connecting?.Invoke(this, EventArgs.Empty);
		}

		private static Socket CreateSocket()
		{
			return new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp)
			{
				NoDelay = true,
				SendTimeout = ReceiveTimeoutMilliseconds,
				ReceiveTimeout = ReceiveTimeoutMilliseconds
			};
		}

		private Task ConnectSocketAsync()
		{
			socket = CreateSocket();
			return Task.WhenAny(socket.ConnectAsync(ServiceAddress, PortNumber), Task.Delay(ConnectTimeout));
		}

		private void OnConnected()
		{
			// IsConnected is set first because the receive loop continues only while it is true.
			// Dispatching starts before receiving so the queue exists when the first messages
			// arrive. The processor is reset before the first receive of this connection.
			IsConnected = true;

			StartDispatching();
			incomingDataProcessor.ClearLeftOver();
			StartReceiveTask();

			Connected?.Invoke(this, EventArgs.Empty);
		}

		private void StartReconnectTask()
		{
			Logger.Notice("Starting reconnection task...");

			// On each tick, a disconnect at T means a tick at T+3 s is skipped (3 < 5), while a
			// tick at T+8 s attempts a connect.
			reconnectTask = IntervalAction.StartNew(ReconnectionDelay, () =>
			{
				var lastDisconnectTime = Interlocked.Read(ref lastDisconnectTimestamp);
				if (TimeSpan.FromTicks(DateTime.UtcNow.Ticks - lastDisconnectTime) >= ReconnectionDelay)
				{
					// Blocks the timer callback until the attempt finishes.
					StartAsync()
						.Wait();
				}
			});
		}

		private void StartDispatching()
		{
			dispatchQueue = new BlockingCollection<string>();
			dispatchTaskCancellationTokenSource = new CancellationTokenSource();
			// LongRunning gives the blocking consumer loop its own thread instead of a pool
			// thread.
			dispatchTask = Task.Factory.StartNew(DispatchMessages, dispatchTaskCancellationTokenSource.Token, TaskCreationOptions.LongRunning, TaskScheduler.Default);
		}

		public async Task StopAsync(bool isError = false, string message = null)
		{
			ThrowIfDisposed();

			Logger.Debug("Enter {0}", nameof(StopAsync));

			try
			{
				await socketSemaphore.WaitAsync();

				Logger.Info("Stopping socket connection...");
				// The timer is stopped first so it cannot reopen the connection that is being
				// closed.
				StopReconnectTask();
				DisconnectUnlocked(isError, message);
			}
			finally
			{
				socketSemaphore.Release(1);
			}
		}

		/// <summary>
		/// Unlike StopAsync, this leaves the reconnect timer running, so the connection is retried
		/// after ReconnectionDelay.
		/// </summary>
		public async void Disconnect(bool isError = false, string message = null)
		{
			Logger.Info("Disconnecting...");

			try
			{
				await socketSemaphore.WaitAsync();
				DisconnectUnlocked(isError, message);
			}
			finally
			{
				socketSemaphore.Release(1);
			}
		}

		private void DisconnectUnlocked(bool isError = false, string message = null)
		{
			Logger.Debug("Enter {0}", nameof(DisconnectUnlocked));

			// Receive and dispatch are stopped before Disconnecting is raised. The disconnect time
			// is recorded before the socket is disposed.
			StopReceiveTask();
			StopDispatching();

			OnDisconnecting(isError, message);

			IsConnected = false;
			Interlocked.Exchange(ref lastDisconnectTimestamp, DateTime.UtcNow.Ticks);

			DisposeSocket();

			OnDisconnected(isError, message);
		}

		private void StopReconnectTask()
		{
			Logger.Info("Stopping reconnection task...");

			if (reconnectTask == null)
			{
				Logger.Debug("Reconnection task was already stopped.");
				return;
			}

			try
			{
				reconnectTask.Dispose();
			}
			catch (Exception e)
			{
				Logger.Error(e, "Exception caught while stopping reconnection task.");
			}
			finally
			{
				reconnectTask = null;
			}
		}

		private void OnDisconnecting(bool isError, string errorMessage)
		{
			Logger.Debug("Notify clients that connection is about to close now (due to error: {0}).", isError);
			try
			{
				Disconnecting?.Invoke(this, new DisconnectEventArgs(isError, errorMessage));
			}
			catch (Exception e)
			{
				Logger.Error(e, "Exception caught while invoking Disconnecting event.");
			}
		}

		private void DisposeSocket()
		{
			if (socket == null)
			{
				return;
			}

			try
			{
				socket.Dispose();
			}
			catch (Exception e)
			{
				Logger.Error(e, "Failed to disposre socket.");
			}
			finally
			{
				socket = null;
			}
		}

		private void OnDisconnected(bool isError, string message)
		{
			Logger.Debug("Notify clients that connection is already closed.");
			try
			{
				Logger.Debug("Socket disconnected.");
				Disconnected?.Invoke(this, new DisconnectEventArgs(isError, message));
			}
			catch (Exception e)
			{
				Logger.Error(e, "Exception caught while invoking Disconnected event.");
			}
		}

		private readonly object sendLock = new object();

		public void Send(string data)
		{
			// Null, empty or whitespace-only strings are dropped silently.
			if (string.IsNullOrWhiteSpace(data))
			{
				return;
			}

			// The lock keeps chunks from concurrent sends from interleaving on the stream.
			lock (sendLock)
			{
				try
				{
					var dataBytes = Encoding.UTF8.GetBytes(data);
					var length = dataBytes.Length;
					var sendOffset = 0;
					// For example, 10000 bytes go out as 4096 at offset 0, then 4096 at offset
					// 4096, then the loop exits and 1808 are sent at offset 8192.
					while (length > SendPacketSize)
					{
						socket.Send(dataBytes, sendOffset, SendPacketSize, SocketFlags.None);
						sendOffset += SendPacketSize;
						length -= SendPacketSize;
					}

					if (length > 0)
					{
						socket.Send(dataBytes, sendOffset, length, SocketFlags.None);
					}
				}
				catch (Exception e)
				{
					Logger.Error(e, "Error sending data to DWH. Data: {0}", data);
					// The exception is rethrown after logging so the caller sees the failure.
					throw;
				}
			}
		}

		private void StartReceiveTask()
		{
			if (socket == null)
			{
				return;
			}

			try
			{
				var buffer = new ArraySegment<byte>(new byte[ReadBufferSize]);
				// The buffer is passed as continuation state so ConsumeData can read the bytes
				// this receive filled.
				receiveTask = socket.ReceiveAsync(buffer, SocketFlags.None).ContinueWith(ConsumeData, buffer);
			}
			catch (Exception e)
			{
				Logger.Error(e, "Failed to start receive task.");
				// When the semaphore is held, as during OnConnected inside StartAsync, the
				// exception is rethrown and StartAsync's catch disconnects. Otherwise, as from the
				// receive loop, this method disconnects itself.
				if (socketSemaphore.CurrentCount == 0)
				{
					throw;
				}

				DisconnectUnlocked(true);
			}
		}

		private void ConsumeData(Task<int> task, object state)
		{
			// Only a read that ran to completion is processed, and a count of 0 carries no data.
			if (!task.IsFaulted && !task.IsCanceled && task.IsCompleted && task.Exception == null)
			{
				var count = task.Result;
				if (count > 0)
				{
					var buffer = (ArraySegment<byte>)state;
					var messages = incomingDataProcessor.Proccess(buffer.Array, count);
					foreach (var message in messages)
					{
						// A disconnect may have nulled or completed the queue meanwhile, and
						// messages arriving then are dropped.
						if (dispatchQueue != null && !dispatchQueue.IsAddingCompleted)
						{
							dispatchQueue.Add(message);
						}
					}
				}
			}

			// Each completed receive starts the next one, forming a loop that ends once
			// IsConnected turns false or the receive reports a closed or failed connection.
			if (IsConnected)
			{
				// A fault, cancellation or zero-byte read while still connected ends in an error
				// disconnect. The short-circuit keeps Result from being read on a task that did
				// not complete.
				if (task.Status != TaskStatus.RanToCompletion || task.Result == 0)
				{
					DisconnectUnlocked(true);
					return;
				}

				StartReceiveTask();
			}
		}

		private void StopReceiveTask()
		{
			try
			{
				if (receiveTask == null)
				{
					return;
				}

				Logger.Info("Stopping receive task...");

				// Waits at most 200 ms, and the task reference is cleared whether or not it
				// finished.
				receiveTask?.WaitIgnoreCancelled(200.Milliseconds());
			}
			catch (Exception e)
			{
				Logger.Error(e, "Exception caught while stopping receive task.");
			}
			finally
			{
				receiveTask = null;
			}
		}

		private void StopDispatching()
		{
			Logger.Info("Stopping dispatching task...");
			try
			{
				// Cancelling and completing adding both end the consumer loop. It then gets up to
				// 200 ms before the queue and token source are disposed.
				dispatchTaskCancellationTokenSource?.Cancel();
				dispatchQueue?.CompleteAdding();
				dispatchTask?.WaitIgnoreCancelled(200.Milliseconds());
				dispatchTaskCancellationTokenSource?.Dispose();
				dispatchQueue?.Dispose();
			}
			catch (Exception e)
			{
				Logger.Error(e, "Exception caught while stopping dispatching task.");
			}
			finally
			{
				dispatchTask = null;
				dispatchTaskCancellationTokenSource = null;
				dispatchQueue = null;
			}
		}

		private void DispatchMessages()
		{
			try
			{
				// Blocks until a message arrives. It ends on cancellation or when adding is
				// completed and the queue is empty.
				foreach (var message in dispatchQueue.GetConsumingEnumerable(dispatchTaskCancellationTokenSource.Token))
				{
					try
					{
						Logger.Debug("Dispatching message: {0}", message);
						OnDataReceived(message);
					}
					catch (Exception e)
					{
						// Each subscriber failure is logged per message, so one bad message does
						// not stop dispatching.
						Logger.Error(e, "Failed to dispatch the message received: {0}", message);
					}
				}
			}
			catch (OperationCanceledException e)
			{
				Logger.Debug(e, "DispatchMessages task canceled.");
			}
			catch (Exception e)
			{
				Logger.Debug(e, "DispatchMessages task terminated due to failure.");
			}
		}

		private void OnDataReceived(string data)
		{
			Logger.Debug("Data received: {0}", data);
			DataRecieved?.Invoke(this, new DataRecievedEventArgs(data));
		}

		private void ThrowIfDisposed()
		{
			if (isDisposed)
			{
				throw new ObjectDisposedException(string.Format("{0} instance is already disposed.", nameof(SocketConnection)));
			}
		}

		public void Dispose()
		{
			if (isDisposed)
			{
				return;
			}

			try
			{
				// Waits at most one second for StopAsync, and the instance is marked disposed even
				// if that times out or throws.
				StopAsync().Wait(1.Seconds());
			}
			finally
			{
				isDisposed = true;
			}
		}
	}


	public static class TaskExtensions
	{
		private static readonly ILogger Logger = LoggerManager.GetLogger(typeof(TaskExtensions));

		/// <summary>
		/// Null tasks return at once. A timeout simply returns. Every inner exception is swallowed,
		/// and only those other than cancellations are logged.
		/// </summary>
		public static void WaitIgnoreCancelled(this Task task, TimeSpan? timeout = null)
		{
			if (task == null)
			{
				return;
			}

			try
			{
				if (timeout != null)
				{
					task.Wait(timeout.Value);
				}
				else
				{
					task.Wait();
				}
			}
			catch (AggregateException ex)
			{
				ex.Handle(ce =>
				{
					if (!(ce is OperationCanceledException))
					{
						Logger.Warn(ce, "Exception caught while waiting for the task to complete.");
					}
					return true;
				});
			}
		}
	}
}
