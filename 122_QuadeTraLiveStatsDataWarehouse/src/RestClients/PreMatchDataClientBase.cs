using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using QuadeTra.Logging;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.DataWarehouse.RestClients.DataContracts;
using QuadeTra.LiveStats.Core.Serialization;
using QuadeTra.LiveStats.Instrumentation;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace QuadeTra.LiveStats.DataWarehouse.RestClients
{
    /// <summary>
    /// TFixture is the match model type; responses arrive wrapped in ResponseEnvelope and are
    /// unwrapped in GetFixture.
    /// </summary>
    public abstract class PreMatchDataClientBase<TFixture> : RestClientBase
    {
        private static readonly ILogger                _logger         = LoggerManager.GetLogger<PreMatchDataClientBase<TFixture>>();
        private static readonly MetricNameGenerator _metricNameGenerator = MetricNameGenerator.Create<PreMatchDataClientBase<TFixture>>("-");

        /// <summary>
        /// Initializes a new instance of the <see cref="PreMatchDataClientBase{TFixture}"/> class.
        /// </summary>
        /// <param name="baseUri">The base URI associated with DataWarehouse.</param>
        /// <param name="timeout">The HTTP timeout for any request.</param>
        protected PreMatchDataClientBase(Uri baseUri, TimeSpan timeout)
            :base(baseUri, timeout, null)
        {
            // A zero or negative timeout is rejected here, after the base constructor has already
            // run.
            Guard.ArgumentGreaterThan(timeout, TimeSpan.Zero, nameof(timeout));
        }

        /// <summary>
        /// Downloads the latest match information (metadata) asynchronously.
        /// </summary>
        public async Task<TFixture> GetFixture(string fixtureId)
        {
            // Throws before any timing or request is started if the client has been disposed.
            EnsureNotDisposed();

            using var _ = Instrument.BeginTiming(_metricNameGenerator.ReflectedName(null, nameof(GetFixture)));

            try
            {
                // Built before the try block's request so that a bad fixtureId is also wrapped as
                // a connection exception.
                Uri requestUri = ConstructRequestUri(fixtureId);
                
                var result = await SendRequest(requestUri, HttpMethod.Get, CancellationToken.None);
                if (!result.IsSuccessful)
                {
                    // A non-success response becomes a DataWarehouseException, which the first
                    // catch rethrows unwrapped.
                    throw new DataWarehouseException(GetFailureInformationFromResponse(result.Data));
                }

                return DeserializeResponse(result.Data).Response.Data;
            }
            catch (DataWarehouseException ex)
            {
                _logger.Error(ex, "Error downloading match information. Match key: {0}", fixtureId);
                // Rethrow keeps the original stack and type, so callers see the warehouse error
                // rather than a connection error.
                throw;
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "Error downloading match information. Match key: {0}", fixtureId);
                // Any other failure, including a deserialization error, is reported as a
                // connection error with the cause kept inside.
                throw new DataWarehouseConnectionException("Error downloading match information. " + ex.Message, ex);
            }
        }

        /// <summary>
        /// Appends the server's description when present; otherwise the message is the fixed text
        /// only.
        /// </summary>
        private static string GetFailureInformationFromResponse(string resultData)
        {
            var failureDataJson = DeserializeFailureData(resultData);
            // A body that cannot be parsed as failure data leaves the description null, giving the
            // fixed text alone.
            var failureDescription = failureDataJson?.Description;

            var errorMessage = "Error downloading match information.";
            if (!string.IsNullOrWhiteSpace(failureDescription))
            {
                errorMessage += " " + failureDescription;
            }

            return errorMessage;
        }

        /// <summary>
        /// Gets the settings used when serializing and deserializing objects.
        /// </summary>
        /// <returns>The JSON serializer settings.</returns>
        protected virtual JsonSerializerSettings GetSerializerSettings()
        {
            // A fresh settings object on each call, so overridden converters apply to every
            // request.
            var settings = new JsonSerializerSettings();

            foreach (var converter in GetJsonConverters())
            {
                settings.Converters.Add(converter);
            }

            return settings;
        }

        /// <summary>
        /// Gets the JSON converters that must be used when serializing and deserializing objects.
        /// Clients may override this method to change how objects are serialized and deserialized.
        /// </summary>
        /// <returns>The JSON converters.</returns>
        protected virtual IEnumerable<JsonConverter> GetJsonConverters()
        {
            // Enums travel as names, so renaming an enum member changes the wire format.
            yield return new StringEnumConverter();
            yield return new BooleanJsonConverter();
        }

        /// <summary>
        /// Deserializes the response from a call to Warehouse.
        /// </summary>
        protected virtual ResponseEnvelope<TFixture> DeserializeResponse(string json)
        {
            try
            {
                // Uses the overridable settings so derived clients can add converters, such as the
                // yyyy-MM-dd date converter.
                return JsonConvert.DeserializeObject<ResponseEnvelope<TFixture>>(json, GetSerializerSettings());
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "Error deserializing response. Json provided: {0}", json);
                // Wrapped as a plain Exception, which GetFixture turns into a
                // DataWarehouseConnectionException.
                throw new Exception("Couldn't deserialize response.", ex);
            }
        }
    }
}
