/*
 * Wraps a data warehouse transport and turns its raw results into typed values for match setup and
 * pre-match checks. Each public method times itself with Instrument.BeginTiming, calls one
 * transport method, and reads the result's IsSuccessful flag and Data string. Fixture download is
 * the only path that throws, always as DataWareHouseException. Every other method logs errors and
 * returns a fallback value instead: false, 0 or DateTime.MinValue. Response bodies are parsed with
 * Newtonsoft.Json, using GameSetupDataSerializer.ReadSettings for the fixture and failure
 * envelopes.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.MachineSpecs;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.PreMatchTests;
using QuadeTra.LiveStats.Basketball.Altavel.DataWareHouse.RestClient;
using QuadeTra.LiveStats.Basketball.Altavel.DataWareHouse.RestClient.DataContracts;
using QuadeTra.LiveStats.Basketball.Altavel.DataWareHouse.RestClient.DataContracts.PreMatchTests;
using QuadeTra.LiveStats.Instrumentation;
using QuadeTra.Logging;
using Newtonsoft.Json;
using QuadeTra.LiveStats.Basketball.Altavel.DataWarehouse.RestClients;
using Fixture = QuadeTra.LiveStats.Basketball.Altavel.DataWarehouse.RestClients.DataContracts.Fixture;
using Statistician = QuadeTra.LiveStats.Basketball.Altavel.DataContracts.PreMatchTests.Statistician;
using Test = QuadeTra.LiveStats.Basketball.Altavel.DataContracts.PreMatchTests.Test;

namespace QuadeTra.LiveStats.Basketball.Altavel.DataWareHouse
{
    public class DataWarehouseClient : IDataWareHouseClient
    {
        private static readonly ILogger Logger = LoggerManager.GetLogger<DataWarehouseClient>();
        private static readonly MetricNameGenerator MetricNameGenerator = MetricNameGenerator.Create<DataWarehouseClient>("-");
        /// <summary>
        /// Every network call goes through this transport; the client itself holds no other
        /// per-instance state.
        /// </summary>
        private readonly IDataWarehouseTransport transport;

        public DataWarehouseClient(IDataWarehouseTransport transport)
        {
            this.transport = transport;
        }

        public async Task<Fixture> GetFixture(string matchKey)
        {
            // The timing scope closes when the using block exits, including on return or throw, so
            // failed calls are measured too.
            using (Instrument.BeginTiming(MetricNameGenerator.ReflectedName()))
            {
                try
                {
                    var result = await transport.GetFixture(matchKey);
                    if (result.IsSuccessful)
                    {
                        return DeserializeFixture(result.Data);
                    }

                    // The description is appended only when the failure body parses and carries
                    // non-blank text; otherwise the generic message is used alone.
                    var errorDescription = DeserializeFailureData(result.Data)?.Description;
                    var message = "Error downloading match information.";
                    if (!string.IsNullOrWhiteSpace(errorDescription))
                    {
                        message += " " + errorDescription;
                    }

                    // This exception is thrown inside the try, so the first catch logs it and
                    // rethrows it unchanged. Because that catch comes before the general one, the
                    // message is not wrapped a second time.
                    throw new DataWareHouseException(message);
                }
                catch (DataWareHouseException e)
                {
                    // A bare throw keeps the original stack trace for callers.
                    Logger.Error(e, "Error downloading match information. Match key: {0}", matchKey);
                    throw;
                }
                catch (Exception e)
                {
                    Logger.Error(e, "Error downloading match information. Match key: {0}", matchKey);
                    // Any other error, including a deserialization failure from DeserializeFixture
                    // or a transport exception, is wrapped so callers only need to handle
                    // DataWareHouseException.
                    throw new DataWareHouseException($"Error downloading match information. {e.Message}", e);
                }
            }
        }

        public async Task<bool> ResetMatch(int matchId)
        {
            using (Instrument.BeginTiming(MetricNameGenerator.ReflectedName()))
            {
                try
                {
                    var result = await transport.ResetFixture(matchId);
                    // A non-success status and an exception both report false, so the caller
                    // cannot tell them apart.
                    return result.IsSuccessful;
                }
                catch (Exception e)
                {
                    Logger.Error(e, $"Error reseting match. Match id: {matchId}");
                    return false;
                }
            }
        }

        public async Task<bool> SendPreMatchSystemChecks(int matchId, int leagueId, MachineSpecs specs, string internetType, Test[] executedTests, Statistician[] statisticians)
        {
            using (Instrument.BeginTiming(MetricNameGenerator.ReflectedName()))
            {
                try
                {
                    // The transport filters the tests before sending; this method only turns the
                    // outcome into a bool.
                    var result = await transport.SendPreMatchSystemChecks(matchId, leagueId, specs, internetType, executedTests, statisticians);
                    return result.IsSuccessful;
                }
                catch (Exception e)
                {
                    Logger.Error(e, $"Error sending system checks. Match id: {matchId}");
                    return false;
                }
            }
        }

        public async Task<bool> CheckInternetConnectionIsAvailable()
        {
            using (Instrument.BeginTiming(MetricNameGenerator.ReflectedName()))
            {
                try
                {
                    var result = await transport.TestInternetAvailability();
                    if (result.IsSuccessful)
                    {
                        // If the body deserializes to null, reading Success throws, and the catch
                        // below turns that into false.
                        var checkAvailabilityResult = JsonConvert.DeserializeObject<CheckCallResult>(result.Data);
                        return checkAvailabilityResult.Success;
                    }
                }
                catch (Exception e)
                {
                    Logger.Error(e, "Error checking internet connection");
                }
            }

            return false;
        }

        public async Task<double> CalculateDownloadSpeed()
        {
            using (Instrument.BeginTiming(MetricNameGenerator.ReflectedName()))
            {
                try
                {
                    // The stopwatch covers only the transport call, which includes both the
                    // request and reading the body.
                    var stopwatch = Stopwatch.StartNew();
                    var result = await transport.TestDownloadSpeed();
                    stopwatch.Stop();
                    if (result.IsSuccessful)
                    {
                        // The body length in characters is doubled to count two bytes per char,
                        // then converted to bits and megabits. For example, 1,000,000 characters
                        // received in 2 seconds give 1,000,000 × 2 × 8 / 1,000,000 / 2 = 8 Mbit/s.
                        return result.Data.Length * 2 * 8 / 1000000.0 / stopwatch.Elapsed.TotalSeconds;
                    }
                }
                catch (Exception e)
                {
                    Logger.Error(e, "Error checking download speed");
                }
            }

            return 0;
        }

        public async Task<double> CalculateUploadSpeed()
        {
            using (Instrument.BeginTiming(MetricNameGenerator.ReflectedName()))
            {
                try
                {
                    // The figure is 2 MiB, or 2,097,152 bytes. The payload holds half that many
                    // characters, 1,048,576, counting two bytes per char.
                    var bytes = 2.0 * 1024 * 1024;
                    var data = new string('a', (int)(bytes / 2.0));
                    var stopwatch = Stopwatch.StartNew();
                    var result = await transport.TestUploadSpeed(data);
                    stopwatch.Stop();
                    if (result.IsSuccessful)
                    {
                        // The rate comes from the fixed 2 MiB figure. For example, a 4-second
                        // upload gives 2,097,152 × 8 / 1,000,000 / 4 ≈ 4.19 Mbit/s.
                        return bytes * 8 / 1000000.0 / stopwatch.Elapsed.TotalSeconds;
                    }
                }
                catch (Exception e)
                {
                    Logger.Error(e, "Error checking upload speed");
                }
            }

            return 0;
        }

        public async Task<DateTime> GetServerDateTimeUtc()
        {
            using (Instrument.BeginTiming(MetricNameGenerator.ReflectedName()))
            {
                try
                {
                    var result = await transport.TestServerDateTimeUtc();
                    if (result.IsSuccessful)
                    {
                        var dwhTimeResult = JsonConvert.DeserializeObject<CheckTimeCallResult>(result.Data);
                        return dwhTimeResult.Time;
                    }
                }

                catch (Exception e)
                {
                    Logger.Error(e, "Error checking server date");
                }
            }

            // DateTime.MinValue is the failure value, so callers must check for it before
            // comparing clocks.
            return DateTime.MinValue;
        }

        public async Task<bool> CheckConnectionToLivestream()
        {
            using (Instrument.BeginTiming(MetricNameGenerator.ReflectedName()))
            {
                try
                {
                    var result = await transport.HealthCheck();
                    if (result.IsSuccessful)
                    {
                        var checkAvailabilityResult = JsonConvert.DeserializeObject<HealthCheck>(result.Data);
                        // True only if every value in every health-check entry is Pass. All() on
                        // an empty collection is true, so a response with no entries counts as
                        // healthy.
                        return checkAvailabilityResult.HealthCheckProperties.All(p => p.Values.All(v => v == HealthCheckState.Pass));
                    }
                }
                catch (Exception e)
                {
                    Logger.Error(e, "Error checking connection to livestream");
                }
            }

            return false;
        }

        private static Fixture DeserializeFixture(string json)
        {
            try
            {
                // The fixture is unwrapped from the Response.Data envelope. A parse failure is
                // rethrown as a plain Exception, and GetFixture's general catch then wraps it.
                return JsonConvert.DeserializeObject<DwhResponse<Fixture>>(json, GameSetupDataSerializer.ReadSettings).Response.Data;
            }
            catch (Exception e)
            {
                Logger.Error(e, "Error on deserializing Fixture. Json provided {0}", json);
                throw new Exception("Couldn't deserialize Fixture.", e);
            }
        }

        private static FailureData DeserializeFailureData(string json)
        {
            // A blank body gives null, so GetFixture falls back to its generic message.
            if (string.IsNullOrWhiteSpace(json))
            {
                return null;
            }

            try
            {
                return JsonConvert.DeserializeObject<DwhResponse<FailureData>>(json, GameSetupDataSerializer.ReadSettings).Response.Data;
            }
            catch (Exception e)
            {
                Logger.Error(e, "Error on deserializing failure information. Json provided {0}", json);
                // A parse failure is swallowed here, so the original download error is still
                // reported rather than this one.
                return null;
            }
        }
    }
}
