/*
 * Declares an asynchronous call that returns license data for a license request, with optional
 * correlation ID and cancellation.
 */
using System.Threading.Tasks;
using QuadeTra.LiveStats.License.Contracts.V1;

namespace QuadeTra.LiveStats.License.Client.V1
{
    public interface ILicenseClient
    {
        Task<LicenseData> GetLicenseDataAsync(LicenseRequest request, string? correlationId = null, System.Threading.CancellationToken cancellationToken = default);
    }
}
