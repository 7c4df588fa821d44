/*
 * Talks to a statistician network web service over HTTP and turns each call into a
 * StatsNetworkOperationResult instead of letting errors escape. Login first fetches a salt through
 * GetSalt, then puts the salted, Base64-encoded password into the URL path. Register posts a JSON
 * body and reads a positional array reply through TryParseRegisterResponse. Verify looks a
 * statistician up by numeric id or by email. All three share the instance's HttpClient and base
 * URI, and each is timed with Instrument.BeginTiming. Transport failures map to
 * ServiceIsNotReachable, while other exceptions are logged and map to UnsepcifiedError.
 */
using System;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using QuadeTra.LiveStats.Instrumentation;
using QuadeTra.Logging;
using Newtonsoft.Json;
using QuadeTra.LiveStats.StatisticianNetwork.DataContracts;
using Newtonsoft.Json.Linq;

namespace QuadeTra.LiveStats.StatisticianNetwork
{
    public class StatisticianNetworkHttpClient : IStatisticianNetworkClient, IDisposable
    {
        /// <summary>
        /// Appended as the last path segment of every request URL built below.
        /// </summary>
        private const string ApiKey = "YOUR_API_KEY";

        private readonly Uri _serviceBaseUrl;
        /// <summary>
        /// Shared by every call on this instance and released only by Dispose.
        /// </summary>
        private readonly HttpClient _client;

        private static readonly ILogger _logger = LoggerManager.GetLogger<StatisticianNetworkHttpClient>();
        private static readonly MetricNameGenerator _metricNameGenerator = MetricNameGenerator.Create<StatisticianNetworkHttpClient>("-");

        public StatisticianNetworkHttpClient(string serviceUrl)
        {
            _serviceBaseUrl = new Uri(serviceUrl);
            _client = new HttpClient();
        }

        public async Task<StatsNetworkOperationResult> Login(string email, string password)
        {
            using (Instrument.BeginTiming(_metricNameGenerator.ReflectedName()))
            {
                try
                {
                    // Exceptions thrown inside GetSalt reach the same handlers below as those from
                    // the login request.
                    var salt = await GetSalt();

                    // Without a salt the encoded password cannot be built, so the call reports the
                    // service as unreachable.
                    if (string.IsNullOrEmpty(salt))
                        return StatsNetworkOperationResult.Error(StatsNetworkOperationResultType.ServiceIsNotReachable);

                    // The password and salt are concatenated, UTF-8 encoded, Base64'd and escaped
                    // for the path. For example, "ab" plus "cd" gives "YWJjZA==", which becomes
                    // "YWJjZA%3D%3D".
                    var passwordEncoded = Uri.EscapeDataString(Convert.ToBase64String(Encoding.UTF8.GetBytes(password + salt)));
                    var request = new HttpRequestMessage(HttpMethod.Get, new Uri(_serviceBaseUrl, $"api.php/statistician/login/{email}/{passwordEncoded}/{ApiKey}"));

                    var response = await _client.SendAsync(request);
                    // Any non-success status is treated as the statistician not being found, not
                    // only a 404.
                    if (response.IsSuccessStatusCode)
                    {
                        var responseValue = JsonConvert.DeserializeObject<StatisticianDetails>(await response.Content.ReadAsStringAsync());
                        return StatsNetworkOperationResult.Success(responseValue.UserId, responseValue.FirstName, responseValue.SecondName);
                    }

                    return StatsNetworkOperationResult.Error(StatsNetworkOperationResultType.StatisticianIsNotFoundOnNetwork);
                }
                catch (HttpRequestException)
                {
                    // Transport failures return without logging. Anything else, such as a reply
                    // that fails to deserialize, is logged first.
                    return StatsNetworkOperationResult.Error(StatsNetworkOperationResultType.ServiceIsNotReachable);
                }
                catch (Exception e)
                {
                    _logger.Error(e, "Error connecting to Statisticians Network");
                    return StatsNetworkOperationResult.Error(StatsNetworkOperationResultType.UnsepcifiedError);
                }
            }
        }

        public async Task<StatsNetworkOperationResult> Register(string email, string firstName, string secondName, string password)
        {
            using (Instrument.BeginTiming(_metricNameGenerator.ReflectedName()))
            {
                try
                {
                    // The caller supplies the password once, so it fills both the password and the
                    // retyped field.
                    var registerStatisticianRequestData = new RegisterStatisticianRequestData
                        {
                            Email = email,
                            FirstName = firstName,
                            SecondName = secondName,
                            Password = password,
                            RetypedPassword = password,
                        };
                    var request = new HttpRequestMessage(HttpMethod.Post, new Uri(_serviceBaseUrl, $"api.php/statistician/register/{ApiKey}")) { Content = new StringContent(JsonConvert.SerializeObject(registerStatisticianRequestData)) };

                    var response = await _client.SendAsync(request);

                    // Stays null when the status is not successful. The error then carries a null
                    // description rather than Error's default empty string.
                    string errorDescription = null;

                    if (response.IsSuccessStatusCode)
                    {
                        int statisticianId;
                        // A 2xx status is not enough on its own: the body must also parse as a
                        // success. The success result uses the names passed in, not names read
                        // from the reply.
                        if (TryParseRegisterResponse(await response.Content.ReadAsStringAsync(), out statisticianId, out errorDescription))
                            return StatsNetworkOperationResult.Success(statisticianId, firstName, secondName);
                    }

                    return StatsNetworkOperationResult.Error(StatsNetworkOperationResultType.UnableToRegister, errorDescription);
                }
                catch (HttpRequestException)
                {
                    return StatsNetworkOperationResult.Error(StatsNetworkOperationResultType.ServiceIsNotReachable);
                }
                catch (Exception e)
                {
                    _logger.Error(e, "Error connecting to Statisticians Network");
                    return StatsNetworkOperationResult.Error(StatsNetworkOperationResultType.UnsepcifiedError);
                }
            }
        }

        public async Task<StatsNetworkOperationResult> Verify(string emailOrId)
        {
            using (Instrument.BeginTiming(_metricNameGenerator.ReflectedName()))
            {
                try
                {
                    int id;
                    var byId = int.TryParse(emailOrId, out id);

                    var request = new HttpRequestMessage(HttpMethod.Get, new Uri(_serviceBaseUrl, $"api.php/statistician/get/{(byId ? "id" : "email")}/{emailOrId}/{ApiKey}"));

                    var response = await _client.SendAsync(request);
                    if (response.IsSuccessStatusCode)
                    {
						// Like Login, success returns the id and names the service sent back.
						var responseValue = JsonConvert.DeserializeObject<StatisticianDetails>(await response.Content.ReadAsStringAsync());
                        return StatsNetworkOperationResult.Success(responseValue.UserId, responseValue.FirstName, responseValue.SecondName);
                    }

                    return StatsNetworkOperationResult.Error(StatsNetworkOperationResultType.StatisticianIsNotFoundOnNetwork);
                }
                catch (HttpRequestException)
                {
                    return StatsNetworkOperationResult.Error(StatsNetworkOperationResultType.ServiceIsNotReachable);
                }
                catch (Exception e)
                {
                    _logger.Error(e, "Error connecting to Statisticians Network");
                    return StatsNetworkOperationResult.Error(StatsNetworkOperationResultType.UnsepcifiedError);
                }
            }
        }

        /// <summary>
        /// Disposes the shared HttpClient, after which no call on this instance can send requests.
        /// </summary>
        public void Dispose()
        {
            _client.Dispose();
        }

		private async Task<string> GetSalt()
		{
			// Uses the same base URI and key as the other requests, and has its own try/catch-free
			// path, so errors propagate to the caller.
			var request = new HttpRequestMessage(HttpMethod.Get, new Uri(_serviceBaseUrl, $"api.php/salt/{ApiKey}"));

			var response = await _client.SendAsync(request);
			if (response.IsSuccessStatusCode)
			{
				var salt = JsonConvert.DeserializeObject<Salt>(await response.Content.ReadAsStringAsync());
			    return salt.Value;
			}
			// A non-success status yields null, which Login treats as an unreachable service.
			return null;
		}

        /// <summary>
        /// Expects a JSON array of at least three items: status, description and id.
        /// ["success","ok","17"] returns true with id 17, while ["error","Email taken","0"] returns
        /// false with that description.
        /// </summary>
        private static bool TryParseRegisterResponse(string response, out int statisticianId, out string errorDescription)
        {
            statisticianId = -1;
            errorDescription = null;

            try
            {
                // Valid JSON that is not an array, such as an object, leaves arrayResult null and
                // falls through to false.
                var arrayResult = JsonConvert.DeserializeObject(response) as JArray;
                if (arrayResult != null && arrayResult.Count >= 3)
                {
                    // Read before the status check so that a failed registration still reports the
                    // server's description.
                    errorDescription = arrayResult[1].ToObject<string>();
                    var successToken = arrayResult[0].ToObject<string>();
                    // The status is trimmed and compared ignoring case, so " Success " matches.
                    // The id is parsed only after the status matches.
                    if (String.Equals(successToken?.Trim(), "success", StringComparison.CurrentCultureIgnoreCase)
                        && int.TryParse(arrayResult[2].ToObject<string>(), out statisticianId))
                        return true;
                }
            }
            catch (Exception e)
            {
                // Invalid JSON or an item that cannot convert to string lands here and ends in
                // false.
                _logger.Error(e, "Error parsing registration response. Data: {0} ", response);
                // just ignore the exception and assume the result is an error with description string
            }

            return false;
        }
    }
}
