/*
 * Serializes message headers with Newtonsoft.Json under the JSON key "headers".
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace QuadeTra.Ably.ConnectionPool
{
    internal class MessageExtras
    {
        [JsonProperty("headers")]
        public Dictionary<string, string> Headers { get; set; }
    }
}
