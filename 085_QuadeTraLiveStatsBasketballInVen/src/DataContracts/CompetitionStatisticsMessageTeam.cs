/*
 * Describes one team in a competition statistics message: its number, name and id, its team totals
 * and its player totals. Clone gives a deep copy, with statistics and players copied through their
 * own Clone methods.
 */
using System.Linq;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.InVenueFeed.DataContracts;

/// <summary>
/// The known types name the concrete subclasses of the abstract statistics base that appear under
/// this team.
/// </summary>
[DataContract]
[KnownType(typeof(CompetitionStatisticsMessageTeamPlayer))]
[KnownType(typeof(CompetitionStatisticsMessageTeamStatistics))]
public class CompetitionStatisticsMessageTeam
{
	[DataMember(Name = "teamNumber")]
	public int TeamNumber { get; set; }

	[DataMember(Name = "teamName")]
	public string TeamName { get; set; }

	[DataMember(Name = "teamId")]
	public int TeamId { get; set; }

	[DataMember(Name = "statistics")]
	public CompetitionStatisticsMessageTeamStatistics Statistics { get; set; }

	[DataMember(Name = "players")]
	public CompetitionStatisticsMessageTeamPlayer[] Players { get; set; }

	public CompetitionStatisticsMessageTeam Clone()
	{

		// MemberwiseClone covers the number, name and id; the two references it copies are
		// replaced below.
		var clone = (CompetitionStatisticsMessageTeam)MemberwiseClone();

		// Like the other clones, Statistics and Players are cloned only when they are set.
		clone.Statistics = Statistics?.Clone();
		// Unlike CompetitionStatisticsMessage.Clone, which turns null Teams into an empty array, a
		// null Players stays null here.
		clone.Players = Players?.Select(p => p.Clone()).ToArray();

		return clone;
	}
}
