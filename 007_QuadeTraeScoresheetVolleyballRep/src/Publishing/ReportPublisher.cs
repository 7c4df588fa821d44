/*
 * Uploads a match report as a PDF to a storage service with an HTTP PUT, using a client built from
 * the environment configuration with its base URL and API key header. A non-success response
 * surfaces as an exception.
 */
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using QuadeTra.eScoresheet.Volleyball.Configuration;
using QuadeTra.Logging;

namespace QuadeTra.eScoresheet.Volleyball.Reporting.Publishing
{
    public class ReportPublisher : IReportPublisher
    {
        private const string ApiKeyHeaderName = "x-api-key";

        private static readonly ILogger Logger = LoggerManager.GetLogger<ReportPublisher>();
        private readonly EnvironmentConfiguration _configuration;

        public ReportPublisher(EnvironmentConfiguration configuration)
        {
            _configuration = configuration;
        }

        public async Task PublishReport(int matchId, ReportBytes reportBytes)
        {
            using HttpClient httpClient = CreateHttpClient();
            Logger.Info($"Publishing report for matchId {matchId}...");

            // Lowercasing and escaping keep the name inside one path segment, so "Full Report" for
            // match 42 becomes "42-full%20report.pdf".
            string reportConfigSetupName = Uri.EscapeDataString(reportBytes.Name.ToLowerInvariant());
            var requestPath = $"{matchId}-{reportConfigSetupName}.pdf";
            var content = new ByteArrayContent(reportBytes.Bytes);
            content.Headers.ContentType = new MediaTypeHeaderValue("application/pdf");

            // The relative path is resolved against the client's BaseAddress.
            HttpResponseMessage response = await httpClient.PutAsync(requestPath, content);
            // This throws on a non-2xx status, so the success message below is logged only after
            // the upload is accepted.
            response.EnsureSuccessStatusCode();

            Logger.Info($"Report {requestPath} published successfully...");
        }

        /// <summary>
        /// Returns a new client on every call, and the caller disposes it.
        /// </summary>
        public HttpClient CreateHttpClient()
        {
            return new HttpClient
            {
                BaseAddress = new Uri(_configuration.ReportStorageServiceUrl),
                DefaultRequestHeaders = {{ApiKeyHeaderName, _configuration.ReportStorageServiceApiKey}}
            };
        }
    }
}
