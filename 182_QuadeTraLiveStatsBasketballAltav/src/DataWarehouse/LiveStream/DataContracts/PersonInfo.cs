using QuadeTra.LiveStats.Core.Serialization;
using System.Runtime.Serialization;
using Newtonsoft.Json;

namespace QuadeTra.LiveStats.Basketball.Altavel.DataWarehouse.LiveStream.DataContracts
{
	/// <summary>
	/// Base person information
	/// </summary>
	[DataContract]
	public class PersonInfo
	{
		/// <summary>
		/// First name
		/// </summary>
		[DataMember(IsRequired = true, Name = "firstName")]
		public string FirstName { get; set; }

		/// <summary>
		/// Family name
		/// </summary>
		[DataMember(IsRequired = true, Name = "familyName")]
		public string FamilyName { get; set; }

		/// <summary>
		/// Unique for competition person ID
		/// </summary>
		[DataMember(EmitDefaultValue = false, Name = "personId")]
		public int PersonId { get; set; }

		/// <summary>
		/// Unique for system person ID
		/// </summary>
		[DataMember(EmitDefaultValue = false, Name = "externalId")]
		public string ExternalId { get; set; }

		/// <summary>
		/// Constructor
		/// </summary>
		public PersonInfo()
		{
			// Names start empty because both are required members and should not be written as
			// null.
			FirstName = "";
			FamilyName = "";
		}

		/// <summary>
		/// Created a shallow clone of the current <see cref="PersonInfo"/> instance
		/// </summary>
		/// <returns>A shallow clone of the instance</returns>
		public PersonInfo Clone()
		{
			// All members are strings or ints, so a shallow copy cannot leak later changes between
			// instances.
			return (PersonInfo) MemberwiseClone();
		}
	}
}
