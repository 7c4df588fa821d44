using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.StatsEngine.LiveStream.DataContracts
{
	/// <summary>
	/// A team official as sent to the feed, under the DataMember names.
	/// </summary>
	[DataContract]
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
