/*
 * Describes one player's competition totals: the shared statistics from the base class plus
 * plus-minus, number, person id and names.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.InVenueFeed.DataContracts;

[DataContract]
public class CompetitionStatisticsMessageTeamPlayer : CompetitionStatisticsMessageStatistics
{
	[DataMember(Name = "sPlusMinusPoints")]
	public double PlusMinusPoints { get; set; }

	[DataMember(Name = "pno")]
	public int Pno { get; set; }

	[DataMember(Name = "personId")]
	public int PersonId { get; set; }

	[DataMember(Name = "familyName")]
	public string FamilyName { get; set; }

	[DataMember(Name = "firstName")]
	public string FirstName { get; set; }

	/// <summary>
	/// Names start as empty strings so a new player never carries null names.
	/// </summary>
	public CompetitionStatisticsMessageTeamPlayer()
	{
		FamilyName = "";
		FirstName = "";
	}

	/// <summary>
	/// A shallow copy is enough: the added fields are numbers or immutable strings, and the base
	/// class holds only value types.
	/// </summary>
	public CompetitionStatisticsMessageTeamPlayer Clone()
	{
		return (CompetitionStatisticsMessageTeamPlayer)MemberwiseClone();
	}
}
