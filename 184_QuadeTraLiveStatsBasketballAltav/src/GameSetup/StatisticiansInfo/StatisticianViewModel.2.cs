/*
 * Carries a statistician's numeric id, name, surname and role as a data contract whose four
 * members are all marked required.
 */
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Altavel.Hubs.GameSetup.StatisticiansInfo
{
	[DataContract]
	public class StatisticianViewModel
	{
		[DataMember(IsRequired = true, Name = "id")]
		public int Id { get; set; }

		[DataMember(IsRequired = true, Name = "name")]
		public string Name { get; set; }

		[DataMember(IsRequired = true, Name = "surname")]
		public string Surname { get; set; }

		[DataMember(IsRequired = true, Name = "role")]
		public StatisticianRoleDto Role { get; set;}
	}
}
