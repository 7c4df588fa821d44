using System;
using System.Threading.Tasks;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.MachineSpecs;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.PreMatchTests;
using QuadeTra.LiveStats.Basketball.Altavel.DataWarehouse.RestClients.DataContracts;

namespace QuadeTra.LiveStats.Basketball.Altavel.DataWareHouse
{
    /// <summary>
    /// High-level client for the warehouse: fixture loading, match reset and pre-match system
    /// checks.
    /// </summary>
    public interface IDataWareHouseClient
    {
        /// <summary>
        /// For ordinary leagues callisto fixtureId is a matchId (competitionId is 0)
        /// For continental competition callisto fixtureId is a matchId in scope of this competition (competitionId must be specified as well)
        /// </summary>
        Task<Fixture> GetFixture(string fixtureId);

        /// <summary>
        /// Returns true or false for success; the caller gets no error detail.
        /// </summary>
        Task<bool> ResetMatch(int matchId);

        /// <summary>
        /// Sends the pre-match check report for one match, including machine specs, connection
        /// type, tests run and statisticians.
        /// </summary>
        Task<bool> SendPreMatchSystemChecks(int matchId,
                                            int leagueId,
                                            MachineSpecs specs,
                                            string internetType,
                                            Test[] executedTests,
                                            Statistician[] statisticians);
        Task<bool> CheckInternetConnectionIsAvailable();
        /// <summary>
        /// Speed results are doubles; units are set by the implementation.
        /// </summary>
        Task<double> CalculateDownloadSpeed();
        Task<double> CalculateUploadSpeed();
        /// <summary>
        /// Server clock in UTC, so it can be compared with the local clock.
        /// </summary>
        Task<DateTime> GetServerDateTimeUtc();
        Task<bool> CheckConnectionToLivestream();
    }
}
