/*
 * Generic internal envelope that pairs response metadata, under meta, with a typed payload, under
 * data.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Altavel.DataWareHouse.RestClient.DataContracts
{
    [DataContract]
    internal class Response<TData>
    {
        [DataMember(Name = "meta")]
        public ResponseMetadata Meta { get; set; }

        [DataMember(Name = "data")]
        public TData Data { get; set; }
    }
}
