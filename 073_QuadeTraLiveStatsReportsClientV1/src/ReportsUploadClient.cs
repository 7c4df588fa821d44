/*
 * Sends each upload-session request through an injected web API client, which is the class's only
 * state. Each method builds an optional Correlation-ID header. It then asks the client's command
 * builder for a command that requires an API key and authentication, with a path under the
 * fixture's reports/uploadsession route. Creation posts and returns a ReportsUpload. Completion
 * puts to the session's own path. The URL lookup posts to that path's url subpath and returns the
 * response as a string.
 */
using QuadeTra.LiveStats.Reports.Contracts.V1;
using QuadeTra.LiveStats.Webapi.Client;

namespace QuadeTra.LiveStats.Reports.Client.V1
{
    public sealed class ReportsUploadClient : IReportsUploadClient
    {
        private readonly IWebapiClient _apiClient;

        public ReportsUploadClient(IWebapiClient apiClient)
        {
            _apiClient = apiClient;
        }

        /// <summary>
        /// Create a pre-assigned container for uploading data.
        /// </summary>
        /// <returns>
        /// Details of a container for a new upload that needs to be completed.
        /// </returns>
        public async Task<ReportsUpload> CreateUpload(int applicationId, int sportId, string league,
            string fixtureId,
            ReportsUploadCreateRequest request, string? correlationId = null,
            CancellationToken cancellationToken = default)
        {
            var headers = new Dictionary<string, string>();
            // When no correlation id is given, the header dictionary is left empty and no
            // Correlation-ID header is added.
            if (correlationId is not null)
            {
                headers.Add("Correlation-ID", correlationId);
            }

            // The route values are placed into the path as given. For example, applicationId 5,
            // sportId 2, league "nfl" and fixtureId "f1" give
            // api/v1/applications/5/sports/2/leagues/nfl/fixtures/f1/reports/uploadsession.
            var command = _apiClient.CommandBuilder
                .WithApiKeyRequired(true)
                .WithAuthenticationRequired(true)
                .Build($"api/v1/applications/{applicationId}/sports/{sportId}/leagues/{league}/fixtures/{fixtureId}/reports/uploadsession");

            return await _apiClient.RichHttpClient.Post<ReportsUpload>(command, request, headers,
                cancellationToken);
        }

        /// <summary>
        /// Mark an upload as complete and ready for processing.
        /// </summary>
        public Task CompleteUpload(int applicationId, int sportId, string league,
            string fixtureId, string uploadId,
            ReportsUploadRequest request,  string? correlationId = null,
            CancellationToken cancellationToken = default)
        {
            var headers = new Dictionary<string, string>();
            if (correlationId is not null)
            {
                headers.Add("Correlation-ID", correlationId);
            }

            // The path is the creation path with the uploadId appended as one more segment.
            var command = _apiClient.CommandBuilder
                .WithApiKeyRequired(true)
                .WithAuthenticationRequired(true)
                .Build($"api/v1/applications/{applicationId}/sports/{sportId}/leagues/{league}/fixtures/{fixtureId}/reports/uploadsession/{uploadId}");

            // The Put task is returned directly rather than awaited, so this method is not async
            // and the caller awaits the request itself.
            return _apiClient.RichHttpClient.Put(command, request, headers, cancellationToken);
        }


        /// <summary>
        /// Get an upload URL for the report PDF to upload to the repository.
        /// </summary>
        /// <returns>
        /// The URL of where to upload the file.
        /// </returns>
        public async Task<string> GetUploadUrl(int applicationId, int sportId, string league,
            string fixtureId, string  uploadId,
            ReportsUploadUrlRequest request, string? correlationId = null,
            CancellationToken cancellationToken = default)
        {
            var headers = new Dictionary<string, string>();
            if (correlationId is not null)
            {
                headers.Add("Correlation-ID", correlationId);
            }

            // The path is the session path for uploadId followed by /url.
            var command = _apiClient.CommandBuilder
                .WithApiKeyRequired(true)
                .WithAuthenticationRequired(true)
                .Build($"api/v1/applications/{applicationId}/sports/{sportId}/leagues/{league}/fixtures/{fixtureId}/reports/uploadsession/{uploadId}/url");

            // The string returned by PostWithStringResponse is handed back unchanged as the upload
            // URL, with no parsing here.
            return await _apiClient.RichHttpClient.PostWithStringResponse(command, request, headers, cancellationToken);
        }

    }
}
