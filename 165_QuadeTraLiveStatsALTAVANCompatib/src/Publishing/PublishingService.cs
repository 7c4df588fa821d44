/*
 * Keeps one running file publisher for each enabled output connection of the configured sport and
 * fans each Publish call out to them. SetSportType or a repository event loads the connection
 * list, which Start reads to create publishers, so the list must be loaded first. Any Stored or
 * Removed event from the repository reloads the list on a worker task and, while the service is
 * running, stops every publisher and creates fresh ones. Publisher status changes are summed into
 * running and failed counts and passed on with the disabled count through StatusChanged.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using QuadeTra.LiveStats.ALTAVAN.Compatibility.Shared.Output;
using QuadeTra.Logging;

namespace QuadeTra.LiveStats.ALTAVAN.Compatibility.Shared.Publishing
{
    public class PublishingService : IPublishingService
    {
        private static readonly ILogger Logger = LoggerManager.GetLogger<PublishingService>();
        /// <summary>
        /// Keyed by connection id, so there is at most one publisher per output connection; TryAdd
        /// turns away a second one with the same id.
        /// </summary>
        private readonly ConcurrentDictionary<Guid, IFilePublisher> allPublishers = new ConcurrentDictionary<Guid, IFilePublisher>();
        private readonly object syncRoot = new object();
        private readonly IFilePublisherFactory filePublisherFactory;
        private readonly OutputConnectionRepository outputConnectionRepository;
        private OutputConnection[] outputConnections;
        private SportType sportType;

        public PublishingService(IFilePublisherFactory filePublisherFactory, OutputConnectionRepository outputConnectionRepository)
        {
            Guard.ArgumentNotNull(outputConnectionRepository, nameof(outputConnectionRepository));

            this.filePublisherFactory = filePublisherFactory;
            this.outputConnectionRepository = outputConnectionRepository;
            this.outputConnectionRepository.OutputConnectionsStored += HandleOutputConnectionsStored;
            // Both events take the same path: any change, including a removal, reloads the list
            // and rebuilds all publishers.
            this.outputConnectionRepository.OutputConnectionsRemoved += HandleOutputConnectionsStored;
        }

        public event EventHandler<PublishingServiceStatusChangedArgs> StatusChanged;

        public void SetSportType(SportType configuredSportType)
        {
            this.sportType = configuredSportType;
            outputConnections = outputConnectionRepository.GetConnections(this.sportType);
            UpdateDisabledConnectionCount();
        }

        private void HandleOutputConnectionsStored(object o, Guid[] args)
        {
            // Handled on a worker task, so the repository's Store or Remove returns before
            // publishers are stopped and restarted; syncRoot orders this work against Start and
            // Stop.
            Task.Run(() =>
            {
                lock (syncRoot)
                {
                    outputConnections = outputConnectionRepository.GetConnections(sportType);
                    UpdateDisabledConnectionCount();
                    UpdatePublishers();
                }
            });
        }

        public void Publish(IFileNameDecorator fileNameDecorator, IReadOnlyDictionary<OutputFormat, byte[]> contents)
        {
            // Values is a snapshot, so a rebuild running on another task does not disturb this
            // loop.
            foreach (var publisher in allPublishers.Values)
            {
                // A publisher whose id is not in the current connection list is skipped. That
                // list is replaced on every change.
                var connection = GetConnection(publisher.ConnectionId);
                if (connection == null)
                {
                    continue;
                }
                // A format with no entry in contents leaves content null, and the publisher is
                // skipped with a warning.
                contents.TryGetValue(connection.Format, out var content);

                if (content == null)
                {
                    Logger.Warn("No content is available fo the format: {0}", connection.Format);
                    continue;
                }

                try
                {
                    // Custom mode uses the stored name as is; any other mode asks the decorator
                    // for a name built from the mode and the format.
                    var fileName = connection.FileNameMode == FileNameMode.Custom ?
                        connection.CustomFileName :
                        fileNameDecorator.GetFileName(connection.FileNameMode, connection.Format);

                    publisher.Publish(fileName, content);
                }
                catch (Exception ex)
                {
                    Logger.Error(ex, "Failed to publish.");
                    // Errors from naming or queuing go to the publisher's LastError; for a
                    // FilePublisherBase this raises StatusChanged and so updates the failed count.
                    publisher.LastError = ex.Message;
                }
            }
        }

        private OutputConnection GetConnection(Guid id)
        {
            return outputConnections.FirstOrDefault(c => c.Id == id);
        }

        public bool IsRunning { get; private set; }

        public int RunningCount { get; private set; }

        public int FailedCount { get; private set; }

        public int DisabledCount { get; private set; }

        public void Start(SportType configuredSportType)
        {
            lock (syncRoot)
            {
                if (IsRunning == true)
                {
                    return;
                }

                IsRunning = true;

                this.sportType = configuredSportType;
                // The connection list is not reloaded here; publishers come from whatever list
                // SetSportType or the last repository event left.
                UpdatePublishers();
            }
        }

        public string GetLastErrorForConnection(Guid connectionId)
        {
            var errorMessage = string.Empty;

            if (allPublishers.TryGetValue(connectionId, out var publisher))
            {
                errorMessage = publisher.LastError;
            }

            // Empty when no publisher exists for the id, as for a disabled connection or a stopped
            // service.
            return errorMessage;
        }

        private void UpdatePublishers()
        {
            if (!IsRunning)
            {
                return;
            }

            // Stopping everything and recreating it from the list means even an unchanged
            // connection restarts after any repository change.
            foreach (var publisher in allPublishers.Values)
            {
                RemoveFilePublisher(publisher);
            }

            var connections = outputConnections.Where(c => c.IsEnabled == true);
            foreach (var connection in connections)
            {
                AddFilePublisher(filePublisherFactory.CreateFilePublisher(connection));
            }
        }

        private void AddFilePublisher(IFilePublisher filePublisher)
        {
            if (allPublishers.TryAdd(filePublisher.ConnectionId, filePublisher))
            {
                filePublisher.StatusChanged += HandlePublisherStatusChanged;
                filePublisher.Start();
            }
        }

        private void RemoveFilePublisher(IFilePublisher filePublisher)
        {
            // Stopped first; once removed it is unsubscribed and disposed, and the Stop inside
            // that Dispose returns at once because the publisher is already stopped.
            filePublisher.Stop();

            if (!allPublishers.TryRemove(filePublisher.ConnectionId, out var value))
            {
                return;
            }

            value.StatusChanged -= HandlePublisherStatusChanged;
            value.Dispose();
        }

        private void HandlePublisherStatusChanged(object sender, EventArgs e)
        {
            var running = 0;
            var failed = 0;

            foreach (var publisher in allPublishers.Values)
            {
                // An error outweighs status, so a running publisher with a LastError counts as
                // failed only. Example: three running publishers, one with an error, give running
                // 2 and failed 1.
                if (publisher.LastError != string.Empty)
                {
                    failed++;
                    continue;
                }

                if (publisher.Status == FilePublisherStatus.Running)
                {
                    running++;
                }
            }

            RunningCount = running;
            FailedCount = failed;
            StatusChanged?.Invoke(this, new PublishingServiceStatusChangedArgs(IsRunning, running, failed, DisabledCount));
        }

        private void UpdateDisabledConnectionCount()
        {
            // Counts the disabled connections in the list and reports them with the last known
            // running and failed counts.
            DisabledCount = outputConnections.Count(x => x.IsEnabled == false);
            StatusChanged?.Invoke(this,
                new PublishingServiceStatusChangedArgs(IsRunning, RunningCount, FailedCount, DisabledCount));
        }

        public void Stop()
        {
            lock (syncRoot)
            {
                if (!IsRunning)
                {
                    return;
                }

                IsRunning = false;

                // Publishers are stopped under syncRoot, so a pending rebuild waits and then finds
                // IsRunning false and does nothing.
                foreach (var publisher in allPublishers.Values)
                {
                    RemoveFilePublisher(publisher);
                }
            }
        }

        public void Dispose()
        {
            Stop();
        }

        public IEnumerable<OutputFormat> GetUsedFormats()
        {
            // Uses the list current at call time; the query runs lazily when enumerated, still
            // against that array.
            return outputConnections
                .Where(c => c.IsEnabled == true)
                .Select(c => c.Format)
                .Distinct();
        }
    }

    /// <summary>
    /// Immutable snapshot of the service's counts at the moment an event is raised.
    /// </summary>
    public class PublishingServiceStatusChangedArgs : EventArgs
    {
        public bool IsRunning { get; } 

        public int Running { get; }

        public int Failing { get; }

        public int Disabled { get; }

        public PublishingServiceStatusChangedArgs(bool isRunning, int running, int failing, int disabled)
        {
            IsRunning = isRunning;
            Running = running;
            Failing = failing;
            Disabled = disabled;
        }
    }
}
