/*
 * Keeps a locally stored EULA text in sync with a remote copy and tracks whether the user has
 * agreed to the current text. The text, the last agreed hash and the agreement time are kept in
 * the application settings repository, so they persist between runs. CheckAndUpdateEulaContent
 * downloads a remote hash and, if it differs from the last agreed hash, downloads and stores the
 * full text, retrying network failures with capped backoff. SignEula saves the MD5 of the stored
 * text, and RejectEula clears it before calling the exit callback.
 */
using System;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using QuadeTra.Logging;
using QuadeTra.LiveStats.Basketball.LocalStorage.ApplicationSettings;
using Polly;
using Polly.Retry;

namespace QuadeTra.LiveStats.Basketball.Eula
{
    public class Eula
    {
        private static readonly ILogger _logger = LoggerManager.GetLogger<Eula>();

        private readonly string _remoteEulaHashUrl;
        private readonly string _remoteEulaUrl;
        private readonly IApplicationSettingsRepository _applicationSettingsRepository;
        private readonly Action _exitAction;
        private readonly AsyncRetryPolicy _polly;

        public Eula(string remoteEulaHashUrl, string remoteEulaUrl,
            IApplicationSettingsRepository applicationSettingsRepository, string defaultEulaContent, Action exitAction)
        {
            _remoteEulaHashUrl = remoteEulaHashUrl;
            _remoteEulaUrl = remoteEulaUrl;
            _applicationSettingsRepository = applicationSettingsRepository;
            _exitAction = exitAction;
            // On first run nothing is stored yet, so the supplied default text is persisted; later
            // runs keep the last downloaded text.
            if (string.IsNullOrEmpty(EulaContent))
            {
                EulaContent = defaultEulaContent;
            }
            _polly = GetDefaultResiliencePolicies();
        }

        private string LastAgreedHash
        {
            get => _applicationSettingsRepository.Get(ApplicationSettingType.LastAgreedEulaHash, "");
            // Storing a hash also records the current UTC time, so RejectEula overwrites the
            // agreement time too.
            set
            {
                _applicationSettingsRepository.Store(ApplicationSettingType.LastAgreedEulaHash, value);
                _applicationSettingsRepository.Store(ApplicationSettingType.LastAgreedEulaDateUtc,
                    DateTime.UtcNow.ToString(CultureInfo.InvariantCulture));
            }
        }

        public string EulaContent
        {
            get => _applicationSettingsRepository.Get(ApplicationSettingType.EulaContent, "");
            private set => _applicationSettingsRepository.Store(ApplicationSettingType.EulaContent, value);
        }

        /// <summary>
        /// True whenever the saved hash differs from the stored text's MD5, including when nothing
        /// has been signed and the saved hash is empty.
        /// </summary>
        public bool EulaAgreementRequired => LastAgreedHash != GetEulaHash(EulaContent);

        private async Task<bool> IsEulaUpdateNeeded()
        {
            var hash = await DownloadFile(_remoteEulaHashUrl);
            // The downloaded text is compared as is with the saved hash, which CreateMd5 wrote as
            // uppercase hex.
            return hash != LastAgreedHash;
        }

        private async Task UpdateEulaContent()
        {
            EulaContent = await DownloadFile(_remoteEulaUrl);
        }

        public async Task CheckAndUpdateEulaContent()
        {
            // A network failure in either download restarts the whole check, not just the failed
            // request.
            await _polly.ExecuteAsync(async () =>
                    {
                        if (await IsEulaUpdateNeeded())
                        {
                            await UpdateEulaContent();
                        }
                    }
            );
        }
        public void SignEula()
        {
            LastAgreedHash = GetEulaHash(EulaContent);
        }

        public void RejectEula()
        {
            // Make sure that the next eula-check will prompt for eula consent
            LastAgreedHash = String.Empty;
            _exitAction();
        }

        private static string GetEulaHash(string eula)
        {
            return CreateMd5(eula);
        }

        private static async Task<string> DownloadFile(string url)
        {
            using (var wc = new WebClient())
            {
                // StreamReader honours a byte order mark and otherwise decodes the bytes as UTF-8.
                var downloadedData = await wc.DownloadDataTaskAsync(url);
                using (var stream = new MemoryStream(downloadedData, false))
                {
                    using (var reader = new StreamReader(stream))
                    {
                        return await reader.ReadToEndAsync();
                    }
                }
            }
        }

        private static string CreateMd5(string input)
        {
            using (var md5Hash = MD5.Create())
            {
                var data = md5Hash.ComputeHash(Encoding.ASCII.GetBytes(input));
                var sb = new StringBuilder();
                foreach (var t in data)
                {
                    // Each byte becomes two uppercase hex digits, e.g. byte 10 gives "0A", so the
                    // result is 32 characters.
                    sb.Append(t.ToString("X2"));
                }
                return sb.ToString();
            }
        }

        private static AsyncRetryPolicy GetDefaultResiliencePolicies()
        {
            // Up to 1000 retries; the callback rethrows anything other than HttpRequestException
            // or WebException, ending the loop, and logs the rest as warnings.
            return Policy.Handle<Exception>().WaitAndRetryAsync(1000, RetryTimer, (result, timeSpan, retryCounter, context) =>
           {
               if (!(result is HttpRequestException) && !(result is WebException))
               {
                   throw result;
               }
               _logger.Warn(result, "Problem with sending request to EULA api");
           });

            TimeSpan RetryTimer(int i)
            {
                // Retry 1 waits 1 s, retry 2 waits 2 s, and retry 7 would wait 64 s but is capped
                // at 60 s.
                var maxBackoff = Math.Pow(2, i - 1);
                return TimeSpan.FromSeconds(maxBackoff > 60 ? 60 : maxBackoff);
            }
        }
    }
}
