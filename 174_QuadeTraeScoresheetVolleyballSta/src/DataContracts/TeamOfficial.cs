using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.StatsEngine.LiveStream.DataContracts
{
	/// <summary>
	/// No DataContract attribute here, so the DataMember names apply only to serializers that
	/// honour them without it.
	/// </summary>
	public class TeamOfficial
	{
		[DataMember(Name = "personId")]
		public int? PersonId { get; set; }

		[DataMember(Name = "firstName")]
		public string FirstName { get; set; }

		[DataMember(Name = "familyName")]
		public string FamilyName { get; set; }

		[DataMember(Name = "officialType")]
		public TeamOfficialType OfficialType { get; set; }
	}
}
