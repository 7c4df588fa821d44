/*
 * Runs pre-match network and clock checks against a data-warehouse test endpoint and uploads the
 * resulting test suite. Each public method first checks that the client is not disposed, times
 * itself through Instrument, then sends through SendTestRequest or the base class's SendRequest.
 * Exceptions are logged and turned into a fallback value (false, 0 or DateTime.MinValue). A
 * non-success HTTP status yields the same fallback without logging. The sport identifier given at
 * construction only shapes the path used to upload results.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using QuadeTra.Logging;
using QuadeTra.LiveStats.Configuration;
using QuadeTra.LiveStats.Configuration.System;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Instrumentation;
using QuadeTra.LiveStats.PreMatchTests;
using Newtonsoft.Json;
using CheckCallResult = QuadeTra.LiveStats.DataWarehouse.RestClients.DataContracts.PreMatchTests.CheckCallResult;
using CheckTimeCallResult = QuadeTra.LiveStats.DataWarehouse.RestClients.DataContracts.PreMatchTests.CheckTimeCallResult;

namespace QuadeTra.LiveStats.DataWarehouse.RestClients
{
    public abstract class PreMatchTestClientBase : RestClientBase, IPreMatchTestClient
    {
        private static readonly ILogger _logger = LoggerManager.GetLogger<PreMatchTestClientBase>();
        private static readonly MetricNameGenerator _metricNameGenerator = MetricNameGenerator.Create<PreMatchTestClientBase>("-");

        private readonly string _sportIdentifier;

        protected PreMatchTestClientBase(Uri baseUri, string sportIdentifier, TimeSpan timeout)
            : base(baseUri, timeout)
        {
            Guard.ArgumentNotEmpty(sportIdentifier, nameof(sportIdentifier));

            _sportIdentifier = sportIdentifier;
        }

        public async Task<bool> CheckInternetConnectionIsAvailable(CancellationToken cancellationToken)
        {
            EnsureNotDisposed();
            using (Instrument.BeginTiming(_metricNameGenerator.ReflectedName(), null, false))
            {
                try
                {
                    // Only the endpoint's "success" field decides the answer, so a reachable
                    // endpoint that reports false still gives false.
                    var result = await SendTestRequest("internet", cancellationToken).ConfigureAwait(false);

                    if (result.IsSuccessful)
                    {
                        var checkResult = JsonConvert.DeserializeObject<CheckCallResult>(result.Data);
                        return checkResult.Success;
                    }
                }
                catch (Exception ex)
                {
                    // Timeouts and caller cancellation also land here, so cancelling returns false
                    // rather than throwing.
                    _logger.Error(ex, "Error checking internet connection.");
                }
            }

            return false;
        }

        public async Task<double> CalculateDownloadSpeed(CancellationToken cancellationToken)
        {
            EnsureNotDisposed();
            using (Instrument.BeginTiming(_metricNameGenerator.ReflectedName(), null, false))
            {
                try
                {
                    // The stopwatch wraps the whole request, including reading the body, because
                    // SendRequest returns only after the content is read. It therefore measures
                    // the round trip, not the pure transfer.
                    var stopwatch = Stopwatch.StartNew();
                    var result = await SendTestRequest("downloadspeed", cancellationToken).ConfigureAwait(false);
                    stopwatch.Stop();

                    if (result.IsSuccessful)
                    {
                        const double bitsInByte = 8d;
                        const double bitsInMegaBit = 1000000d;

                        // Computes megabits from the response's character count: characters times
                        // 8, divided by one million. Example: 1,000,000 characters in 2 seconds
                        // gives 8 megabits, so the result is 4 per second.
                        var numberOfMegabytesUploaded = result.Data.Length * bitsInByte / bitsInMegaBit;
                        var downloadTimeInSeconds = stopwatch.Elapsed.TotalSeconds;
                        var totalMegabytesPerSecond = numberOfMegabytesUploaded / downloadTimeInSeconds;

                        return totalMegabytesPerSecond;
                    }
                }
                catch (Exception ex)
                {
                    _logger.Error(ex, "Error checking download speed.");
                }
            }

            return 0d;
        }

        public async Task<double> CalculateUploadSpeed(CancellationToken cancellationToken)
        {
            EnsureNotDisposed();

            using (Instrument.BeginTiming(_metricNameGenerator.ReflectedName(), null, false))
            {
                try
                {
                    // 2 MB of data, about 16 megabits
                    const int dataLength = 1024 * 1024 * 2;

                    // A string of 'a' characters. SendRequest JSON-serializes it, so the posted
                    // body is this text in quotes.
                    var uploadContent = new string('a', dataLength);

                    var stopwatch = Stopwatch.StartNew();
                    var result = await SendTestRequest("uploadspeed", cancellationToken, uploadContent, HttpMethod.Post).ConfigureAwait(false);
                    stopwatch.Stop();

                    if (result.IsSuccessful)
                    {
                        const double bitsInByte = 8d;
                        const double bitsInMegaBit = 1000000d;

                        // Example: 2,097,152 characters × 8 / 1,000,000 ≈ 16.78 megabits. If the
                        // round trip takes 4 seconds, the result is about 4.19 megabits per
                        // second.
                        var numberOfMegaBitsUploaded = dataLength * bitsInByte / bitsInMegaBit;
                        var uploadTimeInSeconds = stopwatch.Elapsed.TotalSeconds;
                        var totalMegabytesPerSecond = numberOfMegaBitsUploaded / uploadTimeInSeconds;

                        return totalMegabytesPerSecond;
                    }
                }
                catch (Exception ex)
                {
                    _logger.Error(ex, "Error checking upload speed.");
                }
            }

            return 0d;
        }

        public async Task<DateTime> GetServerDateTimeUtc(CancellationToken cancellationToken)
        {
            EnsureNotDisposed();

            using (Instrument.BeginTiming(_metricNameGenerator.ReflectedName(), null, false))
            {
                try
                {
                    var result = await SendTestRequest("time", cancellationToken).ConfigureAwait(false);
                    if (result.IsSuccessful)
                    {
                        // The server time comes from the "check" field. On any failure the method
                        // falls through to DateTime.MinValue, which is how callers can tell that
                        // the check did not complete.
                        var checkResult = JsonConvert.DeserializeObject<CheckTimeCallResult>(result.Data);
                        return checkResult.Time;
                    }
                }
                catch (Exception ex)
                {
                    _logger.Error(ex, "Error checking server date.");
                }
            }

            return DateTime.MinValue;
        }

        /// <summary>
        /// Takes no cancellation token: the upload below passes CancellationToken.None, so only the
        /// base class timeout can stop it.
        /// </summary>
        public async Task<bool> SendTestResults(
            int matchId,
            int leagueId,
            ApplicationInformation applicationInformation,
            SystemInformation systemInformation,
            string internetType,
            IEnumerable<Test> tests,
            Statistician[] statisticians)
        {
            EnsureNotDisposed();

            using (Instrument.BeginTiming(_metricNameGenerator.ReflectedName(), null, false))
            {
                try
                {
                    // Only executed tests that are not local are uploaded (a failed one as FAIL);
                    // pending and local-only results are dropped.
                    var testsToUpload = tests
                        .Where(t => t.State == TestState.Executed && !t.IsLocalTest())
                        .ToArray();

                    // ModelTranslator builds the TestSuite contract from the filtered tests and
                    // from the application, system and statistician details.
                    var testSuite = ModelTranslator.CreateTestSuite(
                        matchId,
                        leagueId,
                        applicationInformation,
                        systemInformation,
                        internetType,
                        testsToUpload,
                        statisticians);

                    // The path has no leading slash, so it resolves relative to the base URI's
                    // directory, unlike the test endpoints.
                    var requestUri = ConstructRequestUri($"{_sportIdentifier}/results");

                    var requestResult = await SendRequest(requestUri, HttpMethod.Post, CancellationToken.None, testSuite).ConfigureAwait(false);

                    // Success means only a 2xx status; the response body is ignored.
                    return requestResult.IsSuccessful;
                }
                catch (Exception ex)
                {
                    _logger.Error(ex, $"Error sending system checks. Match id: {matchId}");
                    return false;
                }
            }
        }

        private async Task<DataWarehouseResult> SendTestRequest(string testType, CancellationToken cancellationToken, string data = null, HttpMethod httpMethod = null)
        {
            // The leading slash makes System.Uri resolve from the host root, so any path in the
            // base URI is dropped for test calls.
            var requestUri = ConstructRequestUri($"/test/{testType}");
            // Without an explicit method the check is a GET; only the upload test posts.
            return await SendRequest(requestUri, httpMethod ?? HttpMethod.Get, cancellationToken, data).ConfigureAwait(false);
        }
    }
}
