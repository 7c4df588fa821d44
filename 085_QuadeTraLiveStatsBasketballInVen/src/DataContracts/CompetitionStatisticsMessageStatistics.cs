/*
 * Holds the statistic fields shared by a player's and a team's competition totals;
 * CompetitionStatisticsMessageTeamPlayer and CompetitionStatisticsMessageTeamStatistics derive
 * from it. Each property maps to a wire key that is its name with an "s" prefix. Counts are
 * integers, while minutes, efficiency and the percentages are doubles. Every field is a value
 * type, so the MemberwiseClone used by both subclasses gives fully separate copies; a
 * reference-type field added here would be shared between copies.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.InVenueFeed.DataContracts;

/// <summary>
/// Being abstract, it is never serialized as itself; CompetitionStatisticsMessageTeam lists the two
/// concrete subclasses as known types.
/// </summary>
[DataContract]
public abstract class CompetitionStatisticsMessageStatistics
{
	[DataMember(Name = "sAssists")]
	public int Assists { get; set; }

	[DataMember(Name = "sBlocks")]
	public int Blocks { get; set; }

	[DataMember(Name = "sBlocksReceived")]
	public int BlocksReceived { get; set; }

	/// <summary>
	/// The total is stored as received; nothing here checks that it equals ReboundsOffensive plus
	/// ReboundsDefensive.
	/// </summary>
	[DataMember(Name = "sReboundsTotal")]
	public int ReboundsTotal { get; set; }

	[DataMember(Name = "sReboundsOffensive")]
	public int ReboundsOffensive { get; set; }

	[DataMember(Name = "sReboundsDefensive")]
	public int ReboundsDefensive { get; set; }

	/// <summary>
	/// FoulsTotal is not derived from FoulsPersonal or FoulsOffensive here; each value is set
	/// independently.
	/// </summary>
	[DataMember(Name = "sFoulsTotal")]
	public int FoulsTotal { get; set; }

	[DataMember(Name = "sFoulsPersonal")]
	public int FoulsPersonal { get; set; }

	[DataMember(Name = "sFoulsOffensive")]
	public int FoulsOffensive { get; set; }

	[DataMember(Name = "sFoulsOn")]
	public int FoulsOn { get; set; }

	[DataMember(Name = "sGames")]
	public int Games { get; set; }

	[DataMember(Name = "sSteals")]
	public int Steals { get; set; }

	[DataMember(Name = "sTurnovers")]
	public int Turnovers { get; set; }

	[DataMember(Name = "sTwoPointersMade")]
	public int TwoPointersMade { get; set; }

	[DataMember(Name = "sTwoPointersAttempted")]
	public int TwoPointersAttempted { get; set; }

	[DataMember(Name = "sThreePointersMade")]
	public int ThreePointersMade { get; set; }

	[DataMember(Name = "sThreePointersAttempted")]
	public int ThreePointersAttempted { get; set; }

	[DataMember(Name = "sPoints")]
	public int Points { get; set; }

	/// <summary>
	/// A double, so part minutes such as 31.5 can be held.
	/// </summary>
	[DataMember(Name = "sMinutes")]
	public double Minutes { get; set; }

	[DataMember(Name = "sFreeThrowsMade")]
	public int FreeThrowsMade { get; set; }

	[DataMember(Name = "sFreeThrowsAttempted")]
	public int FreeThrowsAttempted { get; set; }

	/// <summary>
	/// Field goal counts are stored on their own and are not checked against the two-pointer and
	/// three-pointer figures.
	/// </summary>
	[DataMember(Name = "sFieldGoalsAttempted")]
	public int FieldGoalsAttempted { get; set; }

	[DataMember(Name = "sFieldGoalsMade")]
	public int FieldGoalsMade { get; set; }

	[DataMember(Name = "sEfficiency")]
	public double Efficiency { get; set; }

	/// <summary>
	/// The percentages are stored as given and never computed here from the made and attempted
	/// counts, so they can be out of step with them.
	/// </summary>
	[DataMember(Name = "sFieldGoalsPercentage")]
	public double FieldGoalsPercentage { get; set; }

	[DataMember(Name = "sFreeThrowsPercentage")]
	public double FreeThrowsPercentage { get; set; }

	[DataMember(Name = "sThreePointersPercentage")]
	public double ThreePointersPercentage { get; set; }

	[DataMember(Name = "sTwoPointersPercentage")]
	public double TwoPointersPercentage { get; set; }
}
