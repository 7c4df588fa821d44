/*
 * Declares the transport under the data warehouse client, where every operation is asynchronous
 * and returns a DataWarehouseResult instead of a typed value. Operations cover fetching and
 * resetting a fixture, posting pre-match system checks, and network tests for availability,
 * download and upload speed, server time and health.
 */
using System;
using System.Threading.Tasks;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.MachineSpecs;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.PreMatchTests;
using QuadeTra.LiveStats.Basketball.Altavel.DataWareHouse.RestClient.RestModels;

namespace QuadeTra.LiveStats.Basketball.Altavel.DataWareHouse.RestClient
{

    /// <summary>
    /// Extends IDisposable, so the owner of an instance is expected to dispose of it.
    /// </summary>
    public interface IDataWarehouseTransport : IDisposable
    {
        /// <summary>
        /// The fixture id is passed as a string here, while reset and the pre-match checks take an
        /// int match id.
        /// </summary>
        Task<DataWarehouseResult> GetFixture(string fixtureId);

        Task<DataWarehouseResult> ResetFixture(int matchId);

        Task<DataWarehouseResult> SendPreMatchSystemChecks(int matchId,
                                                          int leagueId,
                                                          MachineSpecs specs,
                                                          string internetType,
                                                          Test[] executedTests,
                                                          Statistician[] statisticians);
        Task<DataWarehouseResult> TestInternetAvailability();

        Task<DataWarehouseResult> TestDownloadSpeed();

        /// <summary>
        /// Unlike the parameterless download test, this one takes the payload to send as a string.
        /// </summary>
        Task<DataWarehouseResult> TestUploadSpeed(string data);

        Task<DataWarehouseResult> TestServerDateTimeUtc();

        Task<DataWarehouseResult> HealthCheck();
    }
}
