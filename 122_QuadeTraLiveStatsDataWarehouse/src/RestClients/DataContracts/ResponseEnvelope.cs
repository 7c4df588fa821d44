/*
 * Outer wrapper of a data-warehouse reply; the content sits under "response".
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.DataWarehouse.RestClients.DataContracts
{
    [DataContract]
    public sealed class ResponseEnvelope<TData>
    {
        [DataMember(Name = "response")]
        public Response<TData> Response { get; set; }
    }
}
