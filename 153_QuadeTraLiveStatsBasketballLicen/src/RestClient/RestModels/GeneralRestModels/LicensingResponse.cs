/*
 * Outer JSON envelope from the licensing service; the payload sits under the "response" member.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Licensing.RestClient.RestModels.GeneralRestModels
{
    [DataContract]
    internal class LicensingResponse<TData>
    {
        [DataMember(Name = "response")]
        public Response<TData> Response { get; set; }
    }
}
