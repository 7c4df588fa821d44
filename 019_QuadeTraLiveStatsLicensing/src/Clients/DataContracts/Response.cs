/*
 * Inner object of the licensing service reply: a status, error code and message strings, and a
 * typed Data payload. LicensingClient returns Data only when Status is Success.
 */
using System.Runtime.Serialization;

using QuadeTra.LiveStats.Core.Serialization;

using Newtonsoft.Json;

namespace QuadeTra.LiveStats.Licensing.Clients.DataContracts
{
    [DataContract]
    internal class Response<TData>
    {
        /// <summary>
        /// Is successful indicator.
        /// </summary>
        [DataMember(Name = "status")]
        [JsonConverter(typeof(TolerantStringEnumConverter))]
        public ResponseStatus Status { get; set; }

        [DataMember(Name = "error")]
        public string Error { get; set; }

        [DataMember(Name = "errorMessage")]
        public string ErrorMessage { get; set; }

        [DataMember(Name = "data")]
        public TData Data { get; set; }
    }
}
