/*
 * Names a statistician and their role; all four members are required, so deserializing input that
 * lacks one fails.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Events.Setup.Models
{
	[DataContract]
	public class Statistician
	{
		[DataMember(Name = "id", IsRequired = true)]
		public int Id { get; set; }
		/// <summary>
		/// Serialized as Role, with a capital R.
		/// </summary>
		[DataMember(Name = "Role", IsRequired = true)]
		public StatisticianRole Role { get; set; }
		[DataMember(Name = "name", IsRequired = true)]
		public string Name { get; set; }
		[DataMember(Name = "surname", IsRequired = true)]
		public string Surname { get; set; }
	}
}
