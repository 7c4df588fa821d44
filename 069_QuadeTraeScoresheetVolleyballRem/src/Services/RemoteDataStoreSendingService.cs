/*
 * Volleyball sending service that plugs into the shared sending base by supplying the fixture-data
 * payload. GetFixtureData looks up the local game for the base class's current FixtureId and
 * serializes that game's application version into a FixtureData model.
 */
using System.Diagnostics.CodeAnalysis;
using QuadeTra.eScoresheet.Volleyball.RemoteDataStore.Models;
using QuadeTra.LiveStats.Configuration;
using QuadeTra.LiveStats.LocalStorage.LocalGames;
using QuadeTra.LiveStats.RemoteStorage.Clients;
using QuadeTra.LiveStats.RemoteStorage.Contracts;
using QuadeTra.LiveStats.RemoteStorage.Services;
using QuadeTra.LiveStats.RemoteStorage.Utils;
using Microsoft.Extensions.Logging;

namespace QuadeTra.eScoresheet.Volleyball.RemoteDataStore.Services
{
    [ExcludeFromCodeCoverage]
    public class RemoteDataStoreSendingService : RemoteDataStoreSendingServiceBase
        {
            public RemoteDataStoreSendingService(
                ILogger<RemoteDataStoreSendingService> logger,
                ILocalGameRepository localGameRepository,
                IFixtureDataProvider fixtureDataProvider,
                IMachineIdProvider machineIdProvider,
                IResilientRemoteDataStoreClient client,
                IEventDataMapper eventDataMapper)
                : base(logger, machineIdProvider, fixtureDataProvider, client, eventDataMapper, localGameRepository)
            {
            }

            protected override string GetFixtureData()
            {
                // A missing local game gives a payload whose application version is null; no error
                // is raised.
                var localGame = LocalGameRepository.Get(FixtureId);
                var fixtureData = new FixtureData
                {
                    ApplicationVersion = localGame?.ApplicationVersion,

                };
                return RemoteDataStoreSerializer.Serialize(fixtureData);
            }
        }
}
