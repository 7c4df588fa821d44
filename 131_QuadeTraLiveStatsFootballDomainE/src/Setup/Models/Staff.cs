/*
 * A Person with a staff role, built through the base's core-field constructor, so international
 * names, nickname and birth date stay unset.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Events.Setup.Models
{
	[DataContract]
	public class Staff : Person
	{
		[DataMember(Name = "type")]
		public StaffType Type { get; set; }

		public Staff()
		{
		}

		public Staff(int id, int? personId, string name, string surname, string externalId, string nationalityCodeIoc, bool isActive, StaffType type)
			: base(id, personId, name, surname, externalId, nationalityCodeIoc, isActive)
		{
			Type = type;
		}
	}
}
