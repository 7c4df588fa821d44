/*
 * Runs a background loop that publishes files for one output connection through a subclass's
 * PublishFile. Publish only records the newest content per file name in a concurrent dictionary. A
 * long-running task drains it every 100 ms, so intermediate versions of a file can be skipped.
 * Start and Stop switch Status under a lock, call the StartInternal and StopInternal hooks, and
 * launch or cancel the task. Status and error changes are reported through StatusChanged.
 */
using System;
using System.Collections.Concurrent;
using System.Threading;
using System.Threading.Tasks;
using QuadeTra.Logging;

namespace QuadeTra.LiveStats.ALTAVAN.Compatibility.Shared.Publishing
{
    public abstract class FilePublisherBase : IFilePublisher
    {
        protected static readonly ILogger Logger = LoggerManager.GetLogger<FilePublisherBase>();
        /// <summary>
        /// Keyed by file name; newer content for the same name replaces the pending one instead of
        /// queuing behind it.
        /// </summary>
        private readonly ConcurrentDictionary<string, byte[]> publishingQueue = new ConcurrentDictionary<string, byte[]>();
        private Task publishingTask;
        private CancellationTokenSource publishingCancellationTokenSource;
        private string lastError;

        protected FilePublisherBase(Guid connectionId, string title)
        {
            Guard.ArgumentNotDefault(connectionId, nameof(connectionId));
            Guard.ArgumentNotEmptyOrWhiteSpace(title, nameof(title));

            Status = FilePublisherStatus.Stopped;
            ConnectionId = connectionId;
            Title = title;
            LastError = string.Empty;
        }

        public event EventHandler StatusChanged;

        public Guid ConnectionId { get; }

        public void Publish(string fileName, byte[] content)
        {
            // While stopped, content is dropped before the argument checks run.
            if (Status == FilePublisherStatus.Stopped)
            {
                return;
            }

            Guard.ArgumentNotEmptyOrWhiteSpace(fileName, nameof(fileName));
            Guard.ArgumentNotEmpty(content, nameof(content));

            // Example: Publish("a.xml", v1) then Publish("a.xml", v2) before the loop reaches that
            // key leaves only v2 to upload.
            publishingQueue.AddOrUpdate(fileName, content, (a, prevContent) => content);
        }

        public FilePublisherStatus Status { get; private set; }

        protected string Title { get; }

        public string LastError
        {
            get => lastError;
            set
            {
                // Raising only on a real change keeps the loop, which clears the error after each
                // success, from firing an event per file.
                if (lastError != value)
                {
                    lastError = value;
                    RaiseStatusChanged();
                }
            }
        }
        private readonly object startupLock = new object();

        public void Start()
        {
            LastError = string.Empty;

            CancellationTokenSource cancellationTokenSource;
            lock (startupLock)
            {
                // Checking and setting Status inside the lock lets only one of two concurrent
                // Start calls go on.
                if (Status != FilePublisherStatus.Running)
                {
                    Status = FilePublisherStatus.Running;
                    cancellationTokenSource = new CancellationTokenSource();
                    publishingCancellationTokenSource = cancellationTokenSource;
                }
                else
                {
                    return;
                }
            }

            RaiseStatusChanged();

            try
            {
                // A failing hook is recorded in LastError, but Status stays Running and the loop
                // is still launched.
                StartInternal();
            }
            catch (Exception ex)
            {
                LastError = ex.Message;
                Logger.Error(ex, "Error when starting publisher [{0}].", Title);
                RaiseStatusChanged();
            }

            lock (startupLock)
            {
                // A Stop that ran since the first lock leaves nothing to launch.
                if (Status != FilePublisherStatus.Running || publishingCancellationTokenSource != cancellationTokenSource)
                {
                    return;
                }

                publishingTask = Task.Factory.StartNew(
                    ProcessQueue,
                    cancellationTokenSource.Token,
                    TaskCreationOptions.LongRunning,
                    TaskScheduler.Current);
            }
            Logger.Notice("Publisher [{0}] started.", Title);
        }

        public void Stop()
        {
            lock (startupLock)
            {
                if (Status == FilePublisherStatus.Stopped)
                {
                    return;
                }

                // Status flips first, inside the lock, so Publish starts dropping content and a
                // racing Start sees the change at its second check.
                Status = FilePublisherStatus.Stopped;
            }

            StopInternal();

            LastError = string.Empty;
            RaiseStatusChanged();

            // Pending files are discarded, not flushed.
            publishingQueue.Clear();
            publishingCancellationTokenSource?.Cancel();

            // Waits at most three seconds for the loop to finish an upload in progress; the task
            // is disposed only if it ended within that time.
            if (publishingTask?.Wait(3000) == true)
            {
                publishingTask?.Dispose();
            }

            publishingCancellationTokenSource?.Dispose();
            publishingCancellationTokenSource = null;
            publishingTask = null;
            Logger.Notice("Publisher [{0}] stopped.", Title);
        }

        private void ProcessQueue()
        {
            // The token is read once when the loop begins; Stop later clears the field but cancels
            // this same source.
            var token = publishingCancellationTokenSource.Token;

            while (!token.IsCancellationRequested)
            {
                // Keys is a snapshot, so names added during a pass wait for the next one;
                // TryRemove takes whatever content is newest at that moment.
                foreach (var publishingKey in publishingQueue.Keys)
                {
                    if (publishingQueue.TryRemove(publishingKey, out var content))
                    {
                        Logger.Debug("Publishing to '{0}'.", Title);

                        try
                        {
                            PublishFile(publishingKey, content);
                            LastError = string.Empty;
                        }
                        catch (Exception ex)
                        {
                            Logger.Error(ex, "[{0}] Error when publishing.", Title);
                            LastError = ex.Message;
                        }
                    }

                    if (token.IsCancellationRequested)
                    {
                        return;
                    }
                }

                Thread.Sleep(100);
            }
        }

        protected abstract void PublishFile(string fileName, byte[] content);

        protected virtual void StopInternal() {}

        protected virtual void StartInternal() {}

        public void Dispose()
        {
            Stop();
        }

        private void RaiseStatusChanged()
        {
            StatusChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
