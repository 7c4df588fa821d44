/*
 * Wrapper that maps the JSON "teams" array to TeamsCollection.
 */
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace QuadeTra.LiveStats.Basketball.Altavel.DataWareHouse.RestClients.DataContracts
{
	[DataContract]
	public class Teams
	{
		[DataMember(Name = "teams")]
		public Team[] TeamsCollection { get; set; }
	}
}
