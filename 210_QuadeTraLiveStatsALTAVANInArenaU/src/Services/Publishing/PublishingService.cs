/*
 * Keeps one file publisher for each enabled output connection of the configured sport type and
 * sends rendered content to each of them. SetSportType loads the connection list, and Start then
 * builds publishers from it. Repository change events reload the list and, while the service is
 * running, rebuild every publisher on a background task under the same lock as Start and Stop.
 * Publish looks up each publisher's connection to choose the content by format and the file name
 * by mode. Publisher status events and connection reloads feed the running, failed and disabled
 * counts raised through StatusChanged.
 */
namespace QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Services.Publishing
{
    using System;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using Core;
    using Domain;
    using Domain.OutputConnections;
    using Logging;

    public class PublishingService : IPublishingService
    {
        public event EventHandler<PublishingServiceStatusChangedArgs> StatusChanged;
        public bool IsRunning { get; private set; }
        public int RunningCount { get; private set; }
        public int FailedCount { get; private set; }
        public int DisabledCount { get; private set; }

        /// <summary>
        /// Keyed by connection Id; a second publisher for an Id that is already present is neither
        /// added nor started.
        /// </summary>
        private readonly ConcurrentDictionary<Guid, IFilePublisher> allPublishers = new ConcurrentDictionary<Guid, IFilePublisher>();
        private readonly object syncRoot = new object();
        private readonly IFilePublisherFactory filePublisherFactory;
        private readonly OutputConnectionRepository outputConnectionRepository;
        /// <summary>
        /// Null until SetSportType or a repository event loads it. SetSportType must run before
        /// Start, Publish or GetUsedFormats, since they read this array.
        /// </summary>
        private OutputConnection[] outputConnections;
        private SportType sportType;

        public PublishingService(IFilePublisherFactory filePublisherFactory, OutputConnectionRepository outputConnectionRepository)
        {
            Guard.ArgumentNotNull(outputConnectionRepository, nameof(outputConnectionRepository));

            this.filePublisherFactory = filePublisherFactory;
            this.outputConnectionRepository = outputConnectionRepository;
            this.outputConnectionRepository.OutputConnectionsStored += this.HandleOutputConnectionsStored;
            // Removal is handled the same way as storing: a full reload of the list.
            this.outputConnectionRepository.OutputConnectionsRemoved += this.HandleOutputConnectionsStored;
        }

        public void SetSportType(SportType configuredSportType)
        {
            this.sportType = configuredSportType;
            this.outputConnections = this.outputConnectionRepository.GetConnections(this.sportType);
            this.UpdateDisabledConnectionCount();
        }

        private void HandleOutputConnectionsStored(object o, Guid[] args)
        {
            // Runs off the repository caller's thread. Every reload stops and recreates all
            // publishers, including those whose connection did not change.
            Task.Run(() =>
            {
                lock (this.syncRoot)
                {
                    this.outputConnections = this.outputConnectionRepository.GetConnections(this.sportType);
                    this.UpdateDisabledConnectionCount();
                    this.UpdatePublishers();
                }
            });
        }

        public void Publish(IFileNameDecorator fileNameDecorator, IReadOnlyDictionary<OutputFormat, byte[]> contents)
        {
            foreach (var publisher in this.allPublishers.Values)
            {
                // A publisher whose connection has vanished from the reloaded list is skipped.
                var connection = this.GetConnection(publisher.ConnectionId);
                if (connection == null)
                {
                    continue;
                }
                // Content is chosen by each connection's own format, and a format with no content
                // is logged and skipped.
                contents.TryGetValue(connection.Format, out var content);
                if (content == null)
                {
                    Logger.Warn("No content is available fo the format: {0}", connection.Format);
                    continue;
                }

                try
                {
                    // Errors from building the name, such as a missing game number, are caught
                    // below like upload errors.
                    var fileName = connection.FileNameMode == FileNameMode.Custom ? connection.CustomFileName : fileNameDecorator.GetFileName(connection.FileNameMode, connection.Format);
                    publisher.Publish(fileName, content);
                }
                catch (Exception ex)
                {
                    Logger.Error(ex, "Failed to publish.");
                    // A stored error makes this publisher count as failed in the next status
                    // recount.
                    publisher.LastError = ex.Message;
                }
            }
        }

        private OutputConnection GetConnection(Guid id)
        {
            return this.outputConnections.FirstOrDefault(c => c.Id == id);
        }

        public void Start(SportType configuredSportType)
        {
            lock (this.syncRoot)
            {
                if (this.IsRunning)
                {
                    return;
                }

                this.IsRunning = true;
                // The connection list used comes from the last SetSportType or reload, not from
                // this argument.
                this.sportType = configuredSportType;
                this.UpdatePublishers();
            }
        }

        public string GetLastErrorForConnection(Guid connectionId)
        {
            var error = string.Empty;
            
            // An unknown Id gives an empty string.
            if (this.allPublishers.TryGetValue(connectionId, out var publisher))
            {
                error = publisher.LastError;
            }

            return error;
        }

        private void UpdatePublishers()
        {
            if (!this.IsRunning)
            {
                return;
            }

            // A ConcurrentDictionary can be enumerated while entries are removed, so every
            // publisher can be cleared in one pass.
            foreach (var publisher in this.allPublishers.Values)
            {
                this.RemoveFilePublisher(publisher);
            }

            // Disabled connections get no publisher and are counted only in DisabledCount.
            foreach (var connection in this.outputConnections.Where(c => c.IsEnabled))
            {
                this.AddFilePublisher(this.filePublisherFactory.CreateFilePublisher(connection));
            }
        }

        private void AddFilePublisher(IFilePublisher filePublisher)
        {
            if (this.allPublishers.TryAdd(filePublisher.ConnectionId, filePublisher))
            {
                filePublisher.StatusChanged += this.HandlePublisherStatusChanged;
                filePublisher.Start();
            }
        }

        private void RemoveFilePublisher(IFilePublisher filePublisher)
        {
            // The publisher is stopped before it is looked up, whether or not the removal
            // succeeds.
            filePublisher.Stop();

            if (!this.allPublishers.TryRemove(filePublisher.ConnectionId, out var removedPublisher))
            {
                return;
            }
                
            removedPublisher.StatusChanged -= this.HandlePublisherStatusChanged;
            removedPublisher.Dispose();
        }

        /// <summary>
        /// Any error text counts as failed even if the publisher is running. Example: three
        /// publishers, one with an error, one running and one stopped, give Running 1 and Failed 1.
        /// </summary>
        private void HandlePublisherStatusChanged(object sender, EventArgs e)
        {
            var running = 0;
            var failed = 0;
            foreach (var publisher in this.allPublishers.Values)
            {
                if (publisher.LastError != string.Empty)
                {
                    failed++;
                }
                else if (publisher.Status == FilePublisherStatus.Running)
                {
                    running++;
                }
            }

            this.RunningCount = running;
            this.FailedCount = failed;
            this.StatusChanged?.Invoke(this, new PublishingServiceStatusChangedArgs(this.IsRunning, running, failed, this.DisabledCount));
        }

        private void UpdateDisabledConnectionCount()
        {
            // The disabled count comes from the connection list itself, and the event repeats the
            // last running and failed counts.
            this.DisabledCount = this.outputConnections.Count(x => !x.IsEnabled);
            this.StatusChanged?.Invoke(this, new PublishingServiceStatusChangedArgs(this.IsRunning, this.RunningCount, this.FailedCount, this.DisabledCount));
        }

        private static readonly ILogger Logger = LoggerManager.GetLogger<PublishingService>();

        public void Stop()
        {
            lock (this.syncRoot)
            {
                if (!this.IsRunning)
                {
                    return;
                }

                // Cleared first, so later reloads still refresh the list and counts while
                // UpdatePublishers returns early and creates no publishers.
                this.IsRunning = false;

                foreach (var publisher in this.allPublishers.Values)
                {
                    this.RemoveFilePublisher(publisher);
                }
            }
        }

        public void Dispose()
        {
            this.Stop();
        }

        public IEnumerable<OutputFormat> GetUsedFormats()
        {
            // Example: two enabled Xml connections and one enabled Serial connection give Xml and
            // Serial once each.
            return this.outputConnections.Where(c => c.IsEnabled).Select(c => c.Format).Distinct();
        }
    }
}
