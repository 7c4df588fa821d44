/*
 * Keeps the current EULA text and the hash of the last accepted version in application settings,
 * and decides whether the user must agree again. CheckAndUpdateEulaContent first seeds the stored
 * text from the embedded default when it is empty. If remote EULA is enabled, it then downloads a
 * published hash and, when that differs from the last agreed hash, downloads the full page and
 * stores its body. EulaAgreementRequired compares the last agreed hash with an MD5 of the stored
 * text; SignEula records that hash and RejectEula clears it.
 */
using QuadeTra.Logging;
using QuadeTra.LiveStats.Eula.Interfaces;
using QuadeTra.LiveStats.Eula.Models;
using QuadeTra.LiveStats.LocalStorage.ApplicationSettings;
using Microsoft.Extensions.Options;
using Polly;
using Polly.Retry;
using System;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;

namespace QuadeTra.LiveStats.Eula
{
    public class EulaService : IEulaService
    {
        private readonly EulaConfig _config;
        private readonly IApplicationSettingsRepository _applicationSettingsRepository;
        private readonly IDefaultEulaProvider _defaultEulaProvider;
        /// <summary>
        /// The retry policy is built once per instance and reused by each CheckAndUpdateEulaContent
        /// call.
        /// </summary>
        private readonly AsyncRetryPolicy _polly;
        private static readonly ILogger _logger = LoggerManager.GetLogger<EulaService>();

        public EulaService(
            IOptions<EulaConfig> options,
            IApplicationSettingsRepository applicationSettingsRepository,
            IDefaultEulaProvider defaultEulaProvider)
        {
            _config = options.Value;
            _applicationSettingsRepository = applicationSettingsRepository;
            _defaultEulaProvider = defaultEulaProvider;

            _polly = GetDefaultResiliencePolicies();
        }

        private string LastAgreedHash
        {
            get => _applicationSettingsRepository.Get(EulaSettingType.LastAgreedEulaHash.ToString(), "");
            // Every write also stamps the current UTC time, so RejectEula records a date as well.
            set
            {
                _applicationSettingsRepository.Store(EulaSettingType.LastAgreedEulaHash.ToString(), value);
                _applicationSettingsRepository.Store(EulaSettingType.LastAgreedEulaDateUtc.ToString(), DateTime.UtcNow.ToString(CultureInfo.InvariantCulture));
            }
        }

        public string EulaContent
        {
            get => _applicationSettingsRepository.Get(EulaSettingType.EulaContent.ToString(), "");
            private set => _applicationSettingsRepository.Store(EulaSettingType.EulaContent.ToString(), value);
        }

        /// <summary>
        /// Agreement is required only when signing is enabled and the stored hash differs from the
        /// MD5 of the current text. An empty stored hash never matches, since the computed hash is
        /// always 32 characters.
        /// </summary>
        public bool EulaAgreementRequired => _config.IsEulaSigningEnabled && LastAgreedHash != GetEulaHash(EulaContent);

        private async Task<bool> IsEulaUpdateNeeded()
        {
            string eulaContentHash = await DownloadFile(_config.RemoteEulaHashUrl);

            // The downloaded text is compared as is, so it counts as agreed only if it is exactly
            // the uppercase hex form that CreateMd5 produces, with no extra whitespace.
            return eulaContentHash != LastAgreedHash;
        }

        private async Task UpdateEulaContent()
        {
            string newEulaContent = await DownloadFile(_config.RemoteEulaUrl);

            // Only the body of the downloaded page is stored, in the same form the default
            // provider returns.
            EulaContent = _defaultEulaProvider.GetBodyContent(newEulaContent);
        }

        private async Task SetDefaultEulaContent()
        {
            if (string.IsNullOrEmpty(EulaContent))
            {
                EulaContent = await _defaultEulaProvider.GetContentAsync();
            }
        }

        public async Task CheckAndUpdateEulaContent()
        {
            await SetDefaultEulaContent();

            if (_config.IsRemoteEulaEnabled)
            {
                // If any step inside this block throws, the policy runs the whole check again,
                // including the hash download.
                await _polly.ExecuteAsync(async () =>
                {
                    if (await IsEulaUpdateNeeded())
                    {
                        await UpdateEulaContent();
                    }
                });
            }
        }

        public void SignEula()
        {
            LastAgreedHash = GetEulaHash(EulaContent);
        }

        public void RejectEula()
        {
            LastAgreedHash = string.Empty;
        }

        private static string GetEulaHash(string eula)
        {
            return CreateMd5(eula);
        }

        private static async Task<string> DownloadFile(string url)
        {
            using (var webClient = new WebClient())
            using (var stream = new MemoryStream(await webClient.DownloadDataTaskAsync(url), writable: false))
            using (var reader = new StreamReader(stream))
            {
                return await reader.ReadToEndAsync();
            }
        }

        private static string CreateMd5(string input)
        {
            using (var md5 = MD5.Create())
            {
                // ASCII encoding turns every non-ASCII character into '?', so texts that differ
                // only in such characters get the same hash.
                var inputBytes = Encoding.ASCII.GetBytes(input);
                var hashBytes = md5.ComputeHash(inputBytes);

                var sb = new StringBuilder();
                foreach (var hashByte in hashBytes)
                {
                    // Each byte becomes two uppercase hex digits, giving 32 characters for MD5's
                    // 16 bytes.
                    sb.Append(hashByte.ToString("X2"));
                }

                return sb.ToString();
            }
        }

        private static AsyncRetryPolicy GetDefaultResiliencePolicies()
        {
            // The policy retries up to 1000 times. The onRetry callback logs HTTP request failures
            // and rethrows any other exception, which propagates out of ExecuteAsync and stops the
            // retries.
            return Policy.Handle<Exception>()
                .WaitAndRetryAsync(
                    retryCount: 1000,
                    sleepDurationProvider: RetryTimer,
                    onRetry: (result, _, _, _) =>
                    {
                        if (result is HttpRequestException)
                        {
                            _logger.Warn(result, $"Problem with sending request to EULA api");
                            return;
                        }

                        throw result;
                    });

            TimeSpan RetryTimer(int i)
            {
                // The delay doubles from one second: attempts 1, 2 and 3 wait 1, 2 and 4 seconds.
                // Attempt 7 would wait 64 seconds and is capped at 60, as is every later attempt.
                var currentRetrySeconds = Math.Pow(2, i - 1);
                return TimeSpan.FromSeconds(currentRetrySeconds > 60
                    ? 60
                    : currentRetrySeconds);
            }
        }
    }
}
