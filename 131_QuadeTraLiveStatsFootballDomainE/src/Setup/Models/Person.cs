/*
 * Holds a person's identity and naming data as a data contract, with two constructors: one for the
 * core fields and one that also sets international names, nickname and birth date by chaining to
 * the first.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Events.Setup.Models
{
	[DataContract]
	public class Person
	{
		[DataMember(Name = "id")]
		public int Id { get; set; }

		/// <summary>
		/// A second identifier that, unlike Id, may be absent.
		/// </summary>
		[DataMember(Name = "personId")]
		public int? PersonId { get; set; }

		[DataMember(Name = "name")]
		public string Name { get; set; }

		[DataMember(Name = "surname")]
		public string Surname { get; set; }

		[DataMember(Name = "externalId")]
		public string ExternalId { get; set; }

		[DataMember(Name = "nationalityCodeIoc")]
		public string NationalityCodeIoc { get; set; }

		[DataMember(Name = "isActive")]
		public bool IsActive { get; set; }

		[DataMember(Name = "internationalName")]
		public string InternationalName { get; set; }

		[DataMember(Name = "internationalSurname")]
		public string InternationalSurname { get; set; }

		[DataMember(Name = "nickName")]
		public string NickName { get; set; }

		[DataMember(Name = "dateOfBirth")]
		public System.DateTime? DateOfBirth { get; set; }

		/// <summary>
		/// Leaves every member at its default: strings and nullable members null, Id 0 and IsActive
		/// false.
		/// </summary>
		public Person()
		{
		}

		public Person(
			int id,
			int? personId,
			string name,
			string surname,
			string externalId,
			string nationalityCodeIoc,
			bool isActive)
		{
			Id = id;
			PersonId = personId;
			Name = name;
			Surname = surname;
			ExternalId = externalId;
			NationalityCodeIoc = nationalityCodeIoc;
			IsActive = isActive;
		}

		/// <summary>
		/// Chains to the seven-argument constructor first, then sets the four extra members; the
		/// parameter order differs from it, with the international names and nickname placed before
		/// externalId.
		/// </summary>
		public Person(int id, int? personId, string name, string surname, string internationalName,
			string internationalSurname, string nickName, string externalId, string nationalityCodeIoc,
			bool isActive, System.DateTime? dateOfBirth)
			: this(id, personId, name, surname, externalId, nationalityCodeIoc, isActive)
		{
			InternationalName = internationalName;
			InternationalSurname = internationalSurname;
			NickName = nickName;
			DateOfBirth = dateOfBirth;
		}
	}
}
