/*
 * Runs submitted work items one at a time, in order of submission, on a single background task
 * that starts in the constructor. Process wraps each item and its handler as a ProcessingTask and
 * adds it to a blocking queue. The background loop consumes the queue and retries a failing item
 * after a pause, up to an optional limit, while later items wait behind it. Dispose closes the
 * queue, cancels the token and waits a bounded time for the loop, then releases the queue and
 * token source; items submitted after that are dropped without a log.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using QuadeTra.Logging;

namespace QuadeTra.LiveStats.Utils.Threading
{
    public class AsyncProcessor : IAsyncProcessor, IDisposable
    {
        #region Fields

        private readonly Func<TimeSpan> processorThreadShutdownTimeout;
        private readonly Func<TimeSpan> retryTimeout;
        /// <summary>
        /// Null means an item is retried until it succeeds or shutdown begins; it is read once per
        /// item, so a changed limit applies from the next item.
        /// </summary>
        private readonly Func<int> maximumRetryCountProvider;

        private CancellationTokenSource cancellationTokenSource;
        private Task processingTask;
        private BlockingCollection<ProcessingTask> pendingProcessingTasks = new BlockingCollection<ProcessingTask>();

        private static readonly ILogger Log = LoggerManager.GetLogger(typeof(AsyncProcessor));

        #endregion Fields

        public AsyncProcessor(Func<TimeSpan> processorThreadShutdownTimeout, Func<TimeSpan> retryTimeout, Func<int> maximumRetryCountProvider = null)
        {
            this.processorThreadShutdownTimeout = processorThreadShutdownTimeout;
            this.retryTimeout = retryTimeout;
            this.maximumRetryCountProvider = maximumRetryCountProvider;
            cancellationTokenSource = new CancellationTokenSource();
            processingTask = StartPersistAsync(cancellationTokenSource.Token);
        }

        public void Process<T>(T item, Action<T> processor)
        {
            try
            {
                // After Dispose the queue is completed or null, so the item is dropped and nothing
                // is logged.
                if (pendingProcessingTasks != null && !pendingProcessingTasks.IsAddingCompleted)
                {
                    // The closure binds the item to its typed handler so one queue can hold mixed
                    // item types; the untyped item is kept only for log messages.
                    pendingProcessingTasks.Add(new ProcessingTask(item, () => processor(item)));
                }
            }
            catch (Exception e)
            {
                Log.Error(e, "Failed to add item to process {0}.", item);
            }
        }

        private struct ProcessingTask
        {
            private readonly object item;
            private readonly Action processItem;

            public ProcessingTask(object item, Action processItem)
            {
                this.item = item;
                this.processItem = processItem;
            }

            public object Item => item;

            public void Process() => processItem();
        }

        private Task StartPersistAsync(CancellationToken cancellationToken)
        {
            return Task.Factory.StartNew(() =>
                {
                    while (!cancellationToken.IsCancellationRequested)
                    {
                        try
                        {
                            // Blocks while the queue is empty and ends only once adding is
                            // completed and the queue is drained; the token is not passed here, so
                            // cancelling alone does not wake it.
                            foreach (var processingTask in pendingProcessingTasks.GetConsumingEnumerable())
                            {
                                TryProcessUntilSucceededOrMaximumRetriesExceeded(processingTask, cancellationToken);
                            }
                        }
                        catch (OperationCanceledException)
                        {
                            Log.Info("Process task was cancelled.");
                        }
                        catch (Exception ex)
                        {
                            Log.Error(ex, "Error in process task. Catching error so it can recover and continue.");
                        }
                    }

                    // Gives each item the queue still holds one attempt with no retries, after the
                    // loop has ended.
                    ProcessAnyRemainingTasksOnShutdown();
                }
                , TaskCreationOptions.LongRunning);
        }

        private void TryProcessUntilSucceededOrMaximumRetriesExceeded(ProcessingTask task, CancellationToken cancellationToken)
        {
            var isRetryRequired = true;
            var maxRetryCount = maximumRetryCountProvider?.Invoke();
            var currentRetryCount = 0;
            do
            {
                try
                {
                    task.Process();
                    isRetryRequired = false;
                }
                catch (Exception ex)
                {
                    currentRetryCount++;

                    // With a limit of 2, the first and second failures each wait and retry, and
                    // the third exceeds the limit and skips the item: three attempts in all, and a
                    // limit of 0 allows one.
                    if (maxRetryCount.HasValue && currentRetryCount > maxRetryCount)
                    {
                        Log.Warn(ex, "Failed to process task for item {0} more than maximum retry count {1} so skipping.", task.Item, maxRetryCount);
                        break;
                    }

                    // The pause is read fresh on each failure; once cancellation is signalled the
                    // wait returns at once and the loop condition stops further attempts.
                    TimeSpan timeoutToWait = retryTimeout();
                    Log.Warn(ex, "Failed to process task for item {0}, I will try again in {1}", task.Item, timeoutToWait);
                    cancellationToken.WaitHandle.WaitOne(timeoutToWait); // Possibly stop retrying if we're trying to stop
                }
            } while (isRetryRequired && !cancellationToken.IsCancellationRequested);
        }

        private void ProcessAnyRemainingTasksOnShutdown()
        {
            try
            {
                var remainingTasks = pendingProcessingTasks.ToArray();
                if (!remainingTasks.Any())
                {
                    return;
                }

                Log.Info("Processing remaining {0} tasks.", remainingTasks.Length);
                foreach (var task in remainingTasks)
                {
                    try
                    {
                        task.Process();
                    }
                    catch (Exception ex)
                    {
                        Log.Error(ex, "Failed to process task for item {0}. Shutting down so will not retry", task.Item);
                    }
                }
            }
            catch (Exception ex)
            {
                Log.Error(ex, "Error processing remaining tasks when exiting persistence thread");
            }
        }

        #region IDisposable

        /// <summary>
        /// A second call does nothing, because the token source is set to null at the end.
        /// </summary>
        public void Dispose()
        {
            if (cancellationTokenSource != null)
            {
                // Completing the queue first lets the consuming enumeration finish once it is
                // drained. The cancel then ends the outer loop and cuts retry waits short, so each
                // remaining item gets a single attempt.
                pendingProcessingTasks.CompleteAdding();
                cancellationTokenSource.Cancel();
                var timeout = processorThreadShutdownTimeout();
                if (!processingTask.Wait(timeout))
                {
                    Log.Error(
                        "Timeout ({0} ms) waiting for processing task to cancel during Dispose . Lost up to {1} processing items.",
                        timeout.TotalMilliseconds, pendingProcessingTasks.Count);
                }

                if (pendingProcessingTasks != null)
                {
                    pendingProcessingTasks.Dispose();
                    pendingProcessingTasks = null;
                }

                cancellationTokenSource.Dispose();
                cancellationTokenSource = null;
                processingTask = null;
            }
        }
        #endregion IDisposable
    }
}
