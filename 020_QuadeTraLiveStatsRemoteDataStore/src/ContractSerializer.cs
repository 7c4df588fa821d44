using QuadeTra.LiveStats.RemoteDataStore.DataContracts.Requests;
using Newtonsoft.Json;

namespace QuadeTra.LiveStats.RemoteDataStore.Client.Legacy
{
    using System;

    /// <summary>
    /// Class to serialize/deserialize data.
    /// </summary>
    public class ContractSerializer
    {
        /// <summary>
        /// Serializes the specified request.
        /// </summary>
        /// <param name="request">The request.</param>
        /// <returns>Serialized data.</returns>
        public string SerializeRequest(DataStoreRequest request)
        {
            // Requests and responses share one settings instance, so dates are handled as UTC in
            // both directions.
            return JsonConvert.SerializeObject(request, this.serializerSettings);
        }

        /// <summary>
        /// Deserializes the response.
        /// </summary>
        /// <typeparam name="T">Type of the output object.</typeparam>
        /// <param name="payload">The payload.</param>
        /// <returns>Deserialized data.</returns>
        public T DeserializeResponse<T>(string payload)
            where T : class
        {
            return JsonConvert.DeserializeObject<T>(payload, this.serializerSettings);
        }

        /// <summary>
        /// Dates read from responses are converted to UTC kind, so callers never receive local-time
        /// values.
        /// </summary>
        private readonly JsonSerializerSettings serializerSettings =
            new JsonSerializerSettings {DateTimeZoneHandling = DateTimeZoneHandling.Utc};
    }
}
