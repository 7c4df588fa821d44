/*
 * Generic envelope whose payload sits under the response key, typed per call by TData.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Altavel.DataWareHouse.RestClient.DataContracts
{
	[DataContract]
	internal class DwhResponse<TData>
	{
		[DataMember(Name = "response")]
		public Response<TData> Response { get; set; }
	}
}
