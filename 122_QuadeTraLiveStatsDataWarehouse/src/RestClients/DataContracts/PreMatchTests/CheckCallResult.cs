/*
 * Result of a pass/fail check call. The "success" field is read through the custom
 * BooleanJsonConverter rather than default bool handling.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Core.Serialization;
using Newtonsoft.Json;

namespace QuadeTra.LiveStats.DataWarehouse.RestClients.DataContracts.PreMatchTests
{
    [DataContract]
    internal sealed class CheckCallResult
    {
        [DataMember(Name = "success")]
        [JsonConverter(typeof(BooleanJsonConverter))]
        public bool Success { get; set; }
    }
}
