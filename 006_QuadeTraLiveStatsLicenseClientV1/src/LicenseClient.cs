/*
 * Fetches license data by posting the license request to the "api/v1/license/data" command and
 * awaiting the typed result. The stored web API client supplies both the command builder and the
 * HTTP client, and each call builds its own headers and command.
 */
using System.Threading.Tasks;
using QuadeTra.LiveStats.License.Contracts.V1;
using QuadeTra.LiveStats.Webapi.Client;

namespace QuadeTra.LiveStats.License.Client.V1
{
    public sealed class LicenseClient : ILicenseClient
    {
        private readonly IWebapiClient _apiClient;

        public LicenseClient(IWebapiClient apiClient)
        {
            _apiClient = apiClient;
        }

        public async Task<LicenseData> GetLicenseDataAsync(LicenseRequest request, string? correlationId = null, System.Threading.CancellationToken cancellationToken = default)
        {
            var headers = new System.Collections.Generic.Dictionary<string, string>();
            // A null correlation ID adds no header, so an empty headers dictionary is sent.
            if (correlationId != null)
            {
                headers.Add("Correlation-ID", correlationId);
            }

            var builder = _apiClient.CommandBuilder.WithApiKeyRequired(true).WithAuthenticationOptional(true);
            var command = builder.Build("api/v1/license/data");
            return await _apiClient.RichHttpClient.Post<LicenseData>(command, request, headers, cancellationToken);
        }
    }
}
