/*
 * Generic wrappers matching a JSON body with a response object that contains meta and data. TData
 * is the payload type, and both classes are internal to the assembly.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.DataWarehouse.PreMatch.DataContracts
{
	[DataContract]
	internal class Response<TData>
    {
        [DataMember(Name = "meta")]
        public Meta Meta { get; set; }

        [DataMember(Name = "data")]
        public TData Data { get; set; }
    }

    [DataContract]
    internal class ResponseEnvelope<TData>
    {
        [DataMember(Name = "response")]
        public Response<TData> Response{ get; set; }
    }
}
