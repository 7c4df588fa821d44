/*
 * Wraps three HTTP endpoints for a fixture's error-report upload sessions, each addressed by sport
 * id, league and fixture id. Every method follows the same steps: it builds a header dictionary,
 * adds Correlation-ID when one is given, concatenates a URL path, and sends the request through
 * the injected IWebapiClient's RichHttpClient. Each request is built by the client's
 * CommandBuilder with both an API key and authentication required. CreateUpload targets the
 * session path itself, while CompleteUpload and GetUploadUrl append an uploadId to it.
 */
using System.Threading;
using System.Threading.Tasks;
using QuadeTra.LiveStats.ErrorReports.Contracts.V1;
using QuadeTra.LiveStats.Webapi.Client;

namespace QuadeTra.LiveStats.ErrorReports.Client.V1
{
    public sealed class ErrorReportsClient : IErrorReportsClient
    {
        /// <summary>
        /// Supplies both the HTTP sender and the command builder used by every call; it is set once
        /// in the constructor.
        /// </summary>
        private readonly IWebapiClient _apiClient;

        public ErrorReportsClient(IWebapiClient apiClient)
        {
            _apiClient = apiClient;
        }

        public async Task<ErrorReportsUpload> CreateUpload(int sportId, string league, string fixtureId, string correlationId = null, CancellationToken cancellationToken = default)
        {
            var headers = new System.Collections.Generic.Dictionary<string, string>();
            // The header is skipped only for null, so an empty string is still sent as an empty
            // Correlation-ID.
            if (correlationId != null)
            {
                headers.Add("Correlation-ID", correlationId);
            }

            // Segments are inserted as given; sportId 5, league "x", fixtureId "9" gives
            // "api/v1/sports/5/leagues/x/fixtures/9/errorreports/uploadsession".
            var url = "api/v1/sports/" + sportId + "/leagues/" + league + "/fixtures/" + fixtureId + "/errorreports/uploadsession";

            // No request object is passed, and the response is deserialized into
            // ErrorReportsUpload.
            var resp = await _apiClient.RichHttpClient.Post<ErrorReportsUpload>(
                _apiClient.CommandBuilder.WithApiKeyRequired(true)
                    .WithAuthenticationRequired(true)
                    .Build(url),
                headers,
                cancellationToken);

            return resp;
        }

        /// <summary>
        /// Not async: the Put task is returned directly, so an exception thrown while building the
        /// URL or command reaches the caller at call time rather than through the task.
        /// </summary>
        public Task CompleteUpload(int sportId, string league, string fixtureId, string uploadId, ErrorReportsUploadRequest request, string correlationId = null, CancellationToken cancellationToken = default)
        {
            var headers = new System.Collections.Generic.Dictionary<string, string>();
            if (correlationId != null)
            {
                headers.Add("Correlation-ID", correlationId);
            }

            var url = "api/v1/sports/" + sportId + "/leagues/" + league + "/fixtures/" + fixtureId + "/errorreports/uploadsession/" + uploadId;

            return _apiClient.RichHttpClient.Put(
                _apiClient.CommandBuilder.WithApiKeyRequired(true)
                    .WithAuthenticationRequired(true)
                    .Build(url),
                request,
                headers,
                cancellationToken);
        }

        /// <summary>
        /// Unlike CreateUpload, the result is the raw response string rather than a deserialized
        /// contract.
        /// </summary>
        public async Task<string> GetUploadUrl(int sportId, string league, string fixtureId, string uploadId, ErrorReportsUploadUrlRequest request, string correlationId = null, CancellationToken cancellationToken = default)
        {
            var headers = new System.Collections.Generic.Dictionary<string, string>();
            if (correlationId != null)
            {
                headers.Add("Correlation-ID", correlationId);
            }

            var url = "api/v1/sports/" + sportId + "/leagues/" + league + "/fixtures/" + fixtureId + "/errorreports/uploadsession/" + uploadId + "/url";

            var resp = await _apiClient.RichHttpClient.PostWithStringResponse(
                _apiClient.CommandBuilder.WithApiKeyRequired(true)
                    .WithAuthenticationRequired(true)
                    .Build(url),
                request,
                headers,
                cancellationToken);

            return resp;
        }
    }
}
