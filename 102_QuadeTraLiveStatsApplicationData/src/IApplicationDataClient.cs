/*
 * Declares the asynchronous configuration lookup that callers depend on, so the web API client can
 * be swapped out.
 */
using System.Threading;
using System.Threading.Tasks;
using QuadeTra.LiveStats.ApplicationData.Contracts.V1;

namespace QuadeTra.LiveStats.ApplicationData.Client.V1
{
    public interface IApplicationDataClient
    {
        /// <summary>
        /// A null correlationId sends no correlation header in the shown implementation.
        /// </summary>
        Task<ConfigurationResult> GetConfigurationAsync(
            int applicationId,
            int sportId,
            string league,
            string version,
            string? correlationId = null,
            CancellationToken cancellationToken = default);
    }
}
