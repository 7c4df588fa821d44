/*
 * Builds a new volleyball sending service on each Create call. Each service receives the logger,
 * repository, machine-id provider, fixture-data provider, client and event mapper this factory was
 * constructed with, so all created services share those same dependency objects.
 */
using QuadeTra.LiveStats.RemoteStorage.Services;
using QuadeTra.LiveStats.Configuration;
using QuadeTra.LiveStats.LocalStorage.LocalGames;
using QuadeTra.LiveStats.RemoteStorage.Clients;
using Microsoft.Extensions.Logging;

namespace QuadeTra.eScoresheet.Volleyball.RemoteDataStore.Services;

public class RemoteDataStoreSendingServiceFactory : IRemoteDataStoreSendingServiceFactory
{
    private readonly ILogger<RemoteDataStoreSendingService> _logger;
    private readonly ILocalGameRepository _localGameRepository;
    private readonly IMachineIdProvider _machineIdProvider;
    private readonly IFixtureDataProvider _fixtureDataProvider;
    private readonly IResilientRemoteDataStoreClient _client;
    private readonly IEventDataMapper _eventDataMapper;

    public RemoteDataStoreSendingServiceFactory(
        ILogger<RemoteDataStoreSendingService> logger,
        ILocalGameRepository localGameRepository,
        IMachineIdProvider machineIdProvider,
        IFixtureDataProvider fixtureDataProvider,
        IResilientRemoteDataStoreClient client,
        IEventDataMapper eventDataMapper
        )
    {
        _logger = logger;
        _localGameRepository = localGameRepository;
        _machineIdProvider = machineIdProvider;
        _fixtureDataProvider = fixtureDataProvider;
        _client = client;
        _eventDataMapper = eventDataMapper;
    }

    public LiveStats.RemoteStorage.Services.IRemoteDataStoreSendingService Create()
    {
        // The sending service's constructor expects fixtureDataProvider before machineIdProvider,
        // the reverse of this factory's parameter order. The arguments here follow the service's
        // order.
        return new RemoteDataStoreSendingService(_logger, _localGameRepository, _fixtureDataProvider, _machineIdProvider, _client, _eventDataMapper);
    }
}
