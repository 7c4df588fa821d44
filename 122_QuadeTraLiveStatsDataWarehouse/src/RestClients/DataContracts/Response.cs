/*
 * Inner part of a data-warehouse reply: "meta" holds the metadata and "data" holds the typed
 * payload.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.DataWarehouse.RestClients.DataContracts
{
    [DataContract]
    public sealed class Response<TData>
    {
        [DataMember(Name = "meta")]
        public ResponseMetadata Meta { get; set; }

        [DataMember(Name = "data")]
        public TData Data { get; set; }
    }
}
