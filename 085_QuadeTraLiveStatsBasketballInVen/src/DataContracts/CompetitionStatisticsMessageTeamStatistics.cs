/*
 * Team competition totals, which add nothing to the shared statistics base apart from a copy
 * method.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.InVenueFeed.DataContracts;

[DataContract]
public class CompetitionStatisticsMessageTeamStatistics : CompetitionStatisticsMessageStatistics
{
	/// <summary>
	/// Every inherited field is a value type, so this shallow copy is fully separate from the
	/// source.
	/// </summary>
	public CompetitionStatisticsMessageTeamStatistics Clone()
	{
		return (CompetitionStatisticsMessageTeamStatistics)MemberwiseClone();
	}
}
