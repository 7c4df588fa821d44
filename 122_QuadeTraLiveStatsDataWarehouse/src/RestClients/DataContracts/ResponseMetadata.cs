/*
 * Metadata block of a data-warehouse reply: version, numeric code, status, the request, time,
 * count and limit. Each is read from the property named in its DataMember attribute.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.DataWarehouse.RestClients.DataContracts
{
    [DataContract]
    public sealed class ResponseMetadata
    {
        [DataMember(Name = "version")]
        public int Version { get; set; }

        [DataMember(Name = "code")]
        public int Code { get; set; }

        [DataMember(Name = "status")]
        public ResponseStatus Status { get; set; }

        [DataMember(Name = "request")]
        public string Request { get; set; }

        [DataMember(Name = "time")]
        public int Time { get; set; }

        [DataMember(Name = "count")]
        public int Count { get; set; }

        [DataMember(Name = "limit")]
        public int Limit { get; set; }
    }
}
