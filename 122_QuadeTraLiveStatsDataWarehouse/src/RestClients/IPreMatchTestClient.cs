using QuadeTra.LiveStats.Configuration;
using QuadeTra.LiveStats.Configuration.System;
using QuadeTra.LiveStats.PreMatchTests;

namespace QuadeTra.LiveStats.DataWarehouse.RestClients;

/// <summary>
/// Defines service to execute pre match logic.
/// </summary>
public interface IPreMatchTestClient
{
    /// <summary>
    /// Checks Internet connection availability.
    /// </summary>
    /// <param name="cancellationToken">Cancellation token source.</param>
    /// <returns>Task calculating Internet connection availability.</returns>
    Task<bool> CheckInternetConnectionIsAvailable(CancellationToken cancellationToken);

    /// <summary>
    /// Calculates the download speed.
    /// </summary>
    /// <param name="cancellationToken">Cancellation token source.</param>
    /// <returns>Task calculating the download speed.</returns>
    /// <remarks>Download speeds are measured in bits per sec.</remarks>
    Task<double> CalculateDownloadSpeed(CancellationToken cancellationToken);

    /// <summary>
    /// Calculates the upload speed.
    /// </summary>
    /// <param name="cancellationToken">Cancellation token source.</param>
    /// <returns>Task calculating the upload speed.</returns>
    /// <remarks>Upload speeds are measured in bits per sec.</remarks>
    Task<double> CalculateUploadSpeed(CancellationToken cancellationToken);

    /// <summary>
    /// Gets the server datetime in Utc.
    /// </summary>
    /// <param name="cancellationToken">Cancellation token source.</param>
    /// <returns>Task getting server time in Utc.</returns>
    Task<DateTime> GetServerDateTimeUtc(CancellationToken cancellationToken);

    /// <summary>
    /// Sends test results to the server.
    /// </summary>
    /// <param name="matchId">Match id.</param>
    /// <param name="leagueId">League id.</param>
    /// <param name="applicationInformation">Application's test results.</param>
    /// <param name="systemInformation">System information.</param>
    /// <param name="internetType">Internet type.</param>
    /// <param name="tests">Tests.</param>
    /// <param name="statisticians">Statisticians.</param>
    /// <returns>Whether the sending was successful.</returns>
    Task<bool> SendTestResults(int matchId, int leagueId, ApplicationInformation applicationInformation, SystemInformation systemInformation, string internetType, IEnumerable<Test> tests, Statistician[] statisticians);
}
