/*
 * Describes a reply's envelope: format version, numeric code, status, the echoed request string, a
 * time value, and count and limit integers.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Altavel.DataWareHouse.RestClient.DataContracts
{
    [DataContract]
    public class ResponseMetadata
    {
        [DataMember(Name = "version")]
        public int Version { get; set; }

        [DataMember(Name = "code")]
        public int Code { get; set; }

        [DataMember(Name = "status")]
        public ResponseStatus Status { get; set; }

        [DataMember(Name = "request")]
        public string Request { get; set; }

        /// <summary>
        /// Time is a plain integer here, not a DateTime, and this type does not fix its unit.
        /// </summary>
        [DataMember(Name = "time")]
        public int Time { get; set; }

        [DataMember(Name = "count")]
        public int Count { get; set; }

        [DataMember(Name = "limit")]
        public int Limit { get; set; }
    }
}
