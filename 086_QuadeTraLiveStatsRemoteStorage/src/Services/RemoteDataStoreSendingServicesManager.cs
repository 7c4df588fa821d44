/*
 * Keeps one remote-store sending service per fixture id, creating and starting it when a
 * publish-start event arrives and stopping and removing it when a publish-stop event arrives. The
 * constructor subscribes to the publish state service, so those two events drive each service's
 * lifetime in the dictionary. Connection and publish-status events from each sending service are
 * re-raised from this manager with the manager as sender. Publish-status events also write the
 * last published event sequence number to the repository, and a later start reads that number back
 * so the new service resumes from it. Exceptions inside the handlers are logged and not rethrown.
 */
using System;
using System.Collections.Concurrent;
using QuadeTra.LiveStats.LocalStorage.Streaming;
using QuadeTra.LiveStats.RemoteStorage.Models.Arguments;

namespace QuadeTra.LiveStats.RemoteStorage.Services
{
    public sealed class RemoteDataStoreSendingServicesManager : IRemoteDataStoreSendingServicesManager, INotifyPublishStatusChanged
    {
        private static readonly Logging.ILogger _logger = Logging.LoggerManager.GetLogger(typeof(RemoteDataStoreSendingServicesManager));
        /// <summary>
        /// Keyed by fixture id; an entry exists only between a successful start and the matching
        /// stop for that fixture.
        /// </summary>
        private readonly ConcurrentDictionary<string, IRemoteDataStoreSendingService> _remoteDataStoreServices;
        private readonly IRemoteDataStoreSendingServiceFactory _remoteDataStoreServiceFactory;
        private readonly IRemoteStorePublishStatusRepository _remoteStorePublishStatusRepository;

        public RemoteDataStoreSendingServicesManager(IRemoteDataStoreSendingServiceFactory remoteDataStoreServiceFactory,
            IRemoteDataStorePublishStateService remoteDataStorePublishStateService,
            IRemoteStorePublishStatusRepository remoteStorePublishStatusRepository)
        {
            _remoteDataStoreServiceFactory = remoteDataStoreServiceFactory;
            _remoteStorePublishStatusRepository = remoteStorePublishStatusRepository;
            _remoteDataStoreServices = new ConcurrentDictionary<string, IRemoteDataStoreSendingService>();
            remoteDataStorePublishStateService.RemoteDataStorePublishStarted += OnRemoteDataStorePublishStarted;
            remoteDataStorePublishStateService.RemoteDataStorePublishStopped += OnRemoteDataStorePublishStopped;
        }

        public event EventHandler<PublishStatusChangedEventArgs> PublishStatusChanged;
        public event EventHandler<ConnectionStateChangedEventArgs> ConnectionStateChanged;

        public bool TryGetRemoteDataStoreSendingService(string fixtureId,
            out IRemoteDataStoreSendingService remoteDataStoreSendingService)
        {
            // Only a lookup: it returns false with a null service for a fixture that is not
            // publishing, and never creates one.
            if (_remoteDataStoreServices.TryGetValue(fixtureId, out var service))
            {
                remoteDataStoreSendingService = service;
                return true;
            }

            remoteDataStoreSendingService = null;
            return false;
        }

        private void OnRemoteDataStorePublishStarted(object sender, RemoteDataStorePublishStateEventArgs args)
        {
            IRemoteDataStoreSendingService remoteDataStoreService = null;
            try
            {
                // A second start for a fixture already in the dictionary is logged and ignored, so
                // one service per fixture is kept until a stop removes it.
                if (_remoteDataStoreServices.TryGetValue(args.FixtureId, out _))
                {
                    _logger.Info("RDS publishing already started for fixture {0}", args.FixtureId);
                    return; //Should stop processing first
                }

                // Null for a fixture with no stored status, in which case StartProcessing receives
                // a null sequence number.
                var status = _remoteStorePublishStatusRepository.Get(args.FixtureId);

                // The Create argument is evaluated before GetOrAdd runs, so a new instance is
                // built on every start that reaches here; the returned instance is whichever one
                // is stored under the key.
                remoteDataStoreService = _remoteDataStoreServices.GetOrAdd(args.FixtureId,
                    _remoteDataStoreServiceFactory.Create());
                // Handlers are attached before StartProcessing so events raised while starting
                // already reach the manager and the repository.
                remoteDataStoreService.ConnectionStateChanged += RemoteDataStoreServiceOnConnectionStateChanged;
                remoteDataStoreService.PublishStatusChanged += RemoteDataStoreServiceOnPublishStatusChanged;
                remoteDataStoreService.PublishStatusChanged += UpdateLastPublishedEventSequenceNumberOnPublishStatusChanged;
                remoteDataStoreService.StartProcessing(args.FixtureId, status?.LastPublishedEventSequenceNo);
            }
            catch (Exception e)
            {
                _logger.Error(e, "Could not start RDS publishing for fixture {0}", args.FixtureId);
                // Undoes the dictionary entry and the subscriptions so a later start for the same
                // fixture is not ignored as a duplicate; a failure before the service is obtained,
                // such as in the repository read, leaves nothing to undo.
                if (remoteDataStoreService != null)
                {
                    _remoteDataStoreServices.TryRemove(args.FixtureId, out _);
                    remoteDataStoreService.ConnectionStateChanged -= RemoteDataStoreServiceOnConnectionStateChanged;
                    remoteDataStoreService.PublishStatusChanged -= RemoteDataStoreServiceOnPublishStatusChanged;
                    remoteDataStoreService.PublishStatusChanged -= UpdateLastPublishedEventSequenceNumberOnPublishStatusChanged;
                }
            }
        }

        private void RemoteDataStoreServiceOnConnectionStateChanged(object sender, ConnectionStateChangedEventArgs args)
        {
            try
            {
                // Any exception from a subscriber is caught here, so it is logged and does not
                // propagate back into the sending service that raised the event.
                ConnectionStateChanged?.Invoke(this, args);
            }
            catch (Exception e)
            {
                _logger.Error(e, "Error when handling {0}", nameof(ConnectionStateChanged));
            }
        }

        private void UpdateLastPublishedEventSequenceNumberOnPublishStatusChanged(object sender,
            PublishStatusChangedEventArgs args)
        {
            try
            {
                // Read-modify-write: for fixture "F1" with no stored record and an event carrying
                // sequence 42, a new status with FixtureId "F1" and LastPublishedEventSequenceNo
                // 42 is stored.
                var status = _remoteStorePublishStatusRepository.Get(args.FixtureId);
                if (status == null)
                {
                    status = new RemoteStorePublishStatus
                    {
                        FixtureId = args.FixtureId
                    };
                }

                status.LastPublishedEventSequenceNo = args.LastPublishedEventSequenceNo;

                _remoteStorePublishStatusRepository.Store(status);
            }
            catch (Exception e)
            {
                _logger.Error(e, "Error when updating last published event sequence number.");
            }
        }

        private void RemoteDataStoreServiceOnPublishStatusChanged(object sender, PublishStatusChangedEventArgs args)
        {
            try
            {
                // Same forwarding as for connection state: this manager is the sender and
                // subscriber exceptions are logged.
                PublishStatusChanged?.Invoke(this, args);
            }
            catch (Exception e)
            {
                _logger.Error(e, "Error when handling {0}", nameof(PublishStatusChanged));
            }
        }

        private void OnRemoteDataStorePublishStopped(object sender, RemoteDataStorePublishStateEventArgs args)
        {
            try
            {
                // Stopping an unknown fixture is a no-op; StopProcessing runs before the handlers
                // are detached, so status changes raised while stopping still reach them.
                if (_remoteDataStoreServices.TryRemove(args.FixtureId, out var sendingService))
                {
                    sendingService.StopProcessing(args.FixtureId);
                    sendingService.PublishStatusChanged -= RemoteDataStoreServiceOnPublishStatusChanged;
                    sendingService.PublishStatusChanged -= UpdateLastPublishedEventSequenceNumberOnPublishStatusChanged;
                }
            }
            catch (Exception e)
            {
                _logger.Error(e, "Could not stop RDS publishing for fixture {0}", args.FixtureId);
            }
        }
    }
}
