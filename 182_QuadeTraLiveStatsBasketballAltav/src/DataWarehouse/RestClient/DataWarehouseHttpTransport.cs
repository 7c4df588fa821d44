/*
 * Sends the HTTP requests behind the data warehouse client and returns each response's success
 * flag and body text. Fixture and reset calls go to the data warehouse base URL, under a versioned
 * basketball path with the API key as a query parameter. Pre-match checks and the livestream
 * health check use separate absolute base URLs and send no key. Every request passes through
 * SendRequest, which applies a cancellation timeout and JSON-encodes any body. One HttpClient is
 * shared by all calls and released by Dispose.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.MachineSpecs;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.PreMatchTests;
using QuadeTra.LiveStats.Basketball.Altavel.DataWareHouse.RestClient.DataContracts.PreMatchTests;
using QuadeTra.LiveStats.Basketball.Altavel.DataWareHouse.RestClient.RestModels;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Utils.Extensions;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Statistician = QuadeTra.LiveStats.Basketball.Altavel.DataContracts.PreMatchTests.Statistician;
using Test = QuadeTra.LiveStats.Basketball.Altavel.DataContracts.PreMatchTests.Test;

namespace QuadeTra.LiveStats.Basketball.Altavel.DataWareHouse.RestClient
{
    public class DataWarehouseHttpTransport : IDataWarehouseTransport, IDisposable
    {
        // Prematch checks service
        private readonly string preMatchChecksServiceBaseUrl;

        // Livestream health check
        private readonly string liveStreamHealthCheckBaseUrl;

        private readonly Uri serviceBaseUrl;
        private readonly HttpClient client;
        private readonly string serviceApiKey;
        /// <summary>
        /// Becomes the "v1" segment of every data warehouse path.
        /// </summary>
        private readonly int apiVersion = 1;
        /// <summary>
        /// Check endpoints get 30 seconds; requests that pass no timeout fall back to SendRequest's
        /// 100-second default.
        /// </summary>
        private readonly int prematchChecksTimeoutInSeconds = 30;

        public DataWarehouseHttpTransport(string dataWarehouseBaseUrl, string serviceApiKey, string preMatchChecksServiceBaseUrl, string liveStreamHealthCheckBaseUrl)
        {
            // Only the data warehouse URL and the key are checked here; the other two base URLs
            // are stored as given.
            Guard.ArgumentNotEmpty(dataWarehouseBaseUrl, nameof(dataWarehouseBaseUrl));
            Guard.ArgumentNotEmpty(serviceApiKey, nameof(serviceApiKey));
            this.preMatchChecksServiceBaseUrl = preMatchChecksServiceBaseUrl;
            this.liveStreamHealthCheckBaseUrl = liveStreamHealthCheckBaseUrl;
            this.serviceApiKey = serviceApiKey;
            this.serviceBaseUrl = new Uri(dataWarehouseBaseUrl);
            // The client is created once and reused for every request until Dispose.
            client = new HttpClient();
        }

        public Task<DataWarehouseResult> GetFixture(string fixtureId)
        {
            // The fixture id is inserted into the path as is, without escaping.
            var requestDetails = $"stream/prematch/{fixtureId}";
            var uri = this.ConstructRequestUrl(requestDetails);
            return this.SendRequest(uri, HttpMethod.Get);
        }

        public Task<DataWarehouseResult> ResetFixture(int matchId)
        {
            var requestDetails = $"matches/{matchId}/reset";
            var uri = this.ConstructRequestUrl(requestDetails);
            return this.SendRequest(uri, HttpMethod.Post);
        }

        public async Task<DataWarehouseResult> SendPreMatchSystemChecks(
            int matchId, int leagueId, MachineSpecs specs, string internetType, Test[] tests, Statistician[] statisticians)
        {
            // Only executed tests that are not local go into the suite, so InternetConnectivity
            // results are never uploaded.
            var requiredTests = tests.Where(t => t.State == TestState.Executed && !t.IsLocalTest());
            var testSuite = ModelTranslator.CreateTestSuite(matchId, leagueId, specs, internetType, requiredTests, statisticians);

            // The suite is posted to an absolute URL built from the pre-match base, without the
            // API key.
            var requestDetails = $"{preMatchChecksServiceBaseUrl}/basketball/results";
            var uri = new Uri(requestDetails);
            return await this.SendRequest(uri, HttpMethod.Post, testSuite);
        }

        public async Task<DataWarehouseResult> TestInternetAvailability()
        {
            var requestDetails = $"{preMatchChecksServiceBaseUrl}/test/internet";
            var uri = new Uri(requestDetails);
            return await this.SendRequest(uri, HttpMethod.Get, timeoutInSeconds: prematchChecksTimeoutInSeconds);
        }

        public async Task<DataWarehouseResult> TestDownloadSpeed()
        {
            var requestDetails = $"{preMatchChecksServiceBaseUrl}/test/downloadspeed";
            var uri = new Uri(requestDetails);
            return await this.SendRequest(uri, HttpMethod.Get, timeoutInSeconds: prematchChecksTimeoutInSeconds);
        }

        public async Task<DataWarehouseResult> TestUploadSpeed(string data)
        {
            var requestDetails = $"{preMatchChecksServiceBaseUrl}/test/uploadspeed";
            var uri = new Uri(requestDetails);
            return await this.SendRequest(uri, HttpMethod.Post, data, prematchChecksTimeoutInSeconds);
        }

        public async Task<DataWarehouseResult> TestServerDateTimeUtc()
        {
            var requestDetails = $"{preMatchChecksServiceBaseUrl}/test/time";
            var uri = new Uri(requestDetails);
            return await this.SendRequest(uri, HttpMethod.Get, timeoutInSeconds: prematchChecksTimeoutInSeconds);
        }

        public async Task<DataWarehouseResult> HealthCheck()
        {
            var requestDetails = $"{liveStreamHealthCheckBaseUrl}/check";
            var uri = new Uri(requestDetails);
            return await this.SendRequest(uri, HttpMethod.Get, timeoutInSeconds: prematchChecksTimeoutInSeconds);
        }

        private async Task<DataWarehouseResult> SendRequest(Uri requestUri, HttpMethod method, object bodyContent = null, int timeoutInSeconds = 100)
        {
            // Limit max allowed response time
            var cancellationTokenSource = new CancellationTokenSource();
            // The token cancels the send once the time limit passes; SendAsync then throws, and
            // the exception reaches the caller.
            cancellationTokenSource.CancelAfter(timeoutInSeconds.Seconds());
            var httpRequestMessage = new HttpRequestMessage(method, requestUri);
            if (bodyContent != null)
            {
                // Enums are serialized as names. An upload payload string becomes a quoted JSON
                // string. StringContent sends it as application/json in UTF-8.
                var json = JsonConvert.SerializeObject(bodyContent, new StringEnumConverter());
                httpRequestMessage.Content = new StringContent(json, System.Text.Encoding.UTF8, "application/json");
            }
            var response = await client.SendAsync(httpRequestMessage, cancellationTokenSource.Token);
            // A non-success status does not throw. The body is still read, so callers can parse
            // the server's error details.
            return new DataWarehouseResult
            {
                IsSuccessful = response.IsSuccessStatusCode,
                Data = await response.Content.ReadAsStringAsync()
            };
        }

        private Uri ConstructRequestUrl(string requestDetails, bool applyApiKey = true)
        {
            if (applyApiKey)
            {
                // The key always comes before the path is resolved, so it ends up in the final
                // query string.
                requestDetails += "?ak=" + serviceApiKey;
            }

            // The path is resolved against the base URI, for example
            // "v1/basketball/matches/42/reset?ak=…". Under the usual URI rules, a base without a
            // trailing slash has its last segment replaced.
            return new Uri(serviceBaseUrl, $"v{this.apiVersion}/basketball/{requestDetails}");
        }

        /// <summary>
        /// The null-conditional call makes Dispose safe to call more than once.
        /// </summary>
        public void Dispose() => client?.Dispose();
    }
}
