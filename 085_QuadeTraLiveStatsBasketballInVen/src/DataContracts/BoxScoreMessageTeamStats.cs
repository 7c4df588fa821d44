/*
 * Describes one team's box-score totals as a data contract, built on BoxScoreMessageStats, with
 * its own run, lead and rebound breakdown figures. Each property maps to a wire key that is its
 * statistic name with an "s" prefix. Three team counters replace members of the same name in the
 * base class. Clone gives a shallow copy for BoxScoreMessageTotal.Clone to use.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.InVenueFeed.DataContracts;

[DataContract]
public class BoxScoreMessageTeamStats : BoxScoreMessageStats
{
	[DataMember(Name = "sBenchPoints")]
	public int BenchPoints { get; set; }

	[DataMember(Name = "sBiggestLead")]
	public int BiggestLead { get; set; }

	[DataMember(Name = "sBiggestScoringRun")]
	public int ScoringRun { get; set; }

	[DataMember(Name = "sTimeLeading")]
	public double TimeWithLead { get; set; }

	[DataMember(Name = "sLeadChanges")]
	public int LeadChanges { get; set; }

	[DataMember(Name = "sTimesTied")]
	public int TimesTied { get; set; }

	[DataMember(Name = "sReboundsDefensive")]
	public int ReboundsDefensive { get; set; }

	[DataMember(Name = "sReboundsOffensive")]
	public int ReboundsOffensive { get; set; }

	[DataMember(Name = "sReboundsPersonal")]
	public int ReboundsPersonal { get; set; }

	[DataMember(Name = "sReboundsTeamDefensive")]
	public int ReboundsTeamDefensive { get; set; }

	[DataMember(Name = "sReboundsTeamOffensive")]
	public int ReboundsTeamOffensive { get; set; }

	[DataMember(Name = "sReboundsTotalDefensive")]
	public int ReboundsTotalDefensive { get; set; }

	[DataMember(Name = "sReboundsTotalOffensive")]
	public int ReboundsTotalOffensive { get; set; }

	/// <summary>
	/// The new modifier hides a base member of the same name, so code that holds this object as
	/// BoxScoreMessageStats reads the base property, and the two values can differ.
	/// </summary>
	[DataMember(Name = "sReboundsTeam")]
	public new int ReboundsTeam { get; set; }

	[DataMember(Name = "sTurnoversTeam")]
	public new int TurnoversTeam { get; set; }

	[DataMember(Name = "sFoulsTeam")]
	public new int FoulsTeam { get; set; }

	[DataMember(Name = "sHeadCoachChallengesAttempted")]
	public int HeadCoachChallengesAttempted { get; set; }

	[DataMember(Name = "sHeadCoachChallengesRemaining")]
	public int HeadCoachChallengesRemaining { get; set; }

	/// <summary>
	/// MemberwiseClone copies every field, the base class's included, in one step; the members
	/// declared here are all numbers, so the copy shares nothing through them.
	/// </summary>
	public BoxScoreMessageTeamStats Clone()
	{
		return (BoxScoreMessageTeamStats)MemberwiseClone();
	}
}
