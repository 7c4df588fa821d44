/*
 * Holds a person's names, optional id and nationality code as a data contract. Because of
 * EmitDefaultValue = false, the international names and PersonId are left out of output when null.
 * The other names and the nationality code are written even when null.
 */
using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.StatsEngine.LiveStream.DataContracts
{
	[DataContract]
	public class Person
	{
		[DataMember(Name = "firstName")]
		public string FirstName { get; set; }

		[DataMember(Name = "nickName")]
		public string NickName { get; set; }

		[DataMember(Name = "familyName")]
		public string FamilyName { get; set; }

		[DataMember(Name ="internationalFamilyName", EmitDefaultValue = false)]
		public string InternationalFamilyName { get; set; }

		[DataMember(Name = "internationalFirstName", EmitDefaultValue = false)]
		public string InternationalFirstName { get; set; }

		[DataMember(Name = "personId", EmitDefaultValue = false)]
		public int? PersonId { get; set; }

		[DataMember(Name = "nationalityCode")]
		public string NationalityCode { get; set; }
	}
}
