/*
 * Holds the dependencies a sending service needs and builds a new service from them on each
 * request. Every service created shares the same logger, repository, machine id provider, client,
 * mapper, printer settings and names format provider. Each new service adds its own event
 * subscriptions to those shared providers.
 */
using QuadeTra.LiveStats.Configuration;
using QuadeTra.LiveStats.LocalStorage.LocalGames;
using QuadeTra.LiveStats.RemoteStorage.Clients;
using QuadeTra.LiveStats.RemoteStorage.Services;
using Microsoft.Extensions.Logging;

namespace QuadeTra.LiveStats.Basketball.DataTransfer.RemoteDataStoreCommunication
{
    public class RemoteDataStoreSendingServiceFactory : IRemoteDataStoreSendingServiceFactory
    {
        private readonly ILogger<RemoteDataStoreSendingService> _logger;
        private readonly ILocalGameRepository _localGameRepository;
        private readonly IMachineIdProvider _machineIdProvider;
        private readonly IFixtureDataProvider _fixtureDataProvider;
        private readonly IResilientRemoteDataStoreClient _client;
        private readonly IEventDataMapper _eventDataMapper;
        private readonly IPrinterSettings _printerSettings;
        private readonly INameFormatProvider _nameFormatProvider;

        /// <summary>
        /// Only stores the references, with no checks; a null printer settings or names format
        /// provider shows up later, when Create builds a service whose constructor subscribes to
        /// their events.
        /// </summary>
        public RemoteDataStoreSendingServiceFactory(ILogger<RemoteDataStoreSendingService> logger,
            ILocalGameRepository localGameRepository,
            IMachineIdProvider machineIdProvider,
            IFixtureDataProvider fixtureDataProvider,
            IResilientRemoteDataStoreClient client,
            IEventDataMapper eventDataMapper,
            IPrinterSettings printerSettings,
            INameFormatProvider nameFormatProvider)
        {
            _logger = logger;
            _localGameRepository = localGameRepository;
            _machineIdProvider = machineIdProvider;
            _fixtureDataProvider = fixtureDataProvider;
            _client = client;
            _eventDataMapper = eventDataMapper;
            _printerSettings = printerSettings;
            _nameFormatProvider = nameFormatProvider;
        }

        /// <summary>
        /// Each call returns a distinct instance subscribed to the shared events, so a service no
        /// longer used should be disposed or its handlers keep running alongside newer ones.
        /// </summary>
        public IRemoteDataStoreSendingService Create()
        {
            return new RemoteDataStoreSendingService(_logger, _localGameRepository, _machineIdProvider, _fixtureDataProvider, _client, _eventDataMapper, _printerSettings, _nameFormatProvider);
        }
    }
}
