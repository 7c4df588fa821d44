/*
 * Outer JSON wrapper whose "response" object holds the status, errors and payload.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Licensing.Clients.DataContracts
{
    [DataContract]
    internal class ResponseEnvelope<TData>
    {
        [DataMember(Name = "response")]
        public Response<TData> Response { get; set; }
    }
}
