/*
 * Carries per-team competition statistics as the "competitionStatistics" message type. Clone
 * copies the message and then each team through CompetitionStatisticsMessageTeam.Clone, so the
 * copy shares no team objects with the source.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.InVenueFeed.DataContracts;
using QuadeTra.LiveStats.InVenueFeed.Serialization.Attributes;

namespace QuadeTra.LiveStats.Basketball.InVenueFeed.DataContracts;

[DataContract]
[MessageType("competitionStatistics")]
[KnownType(typeof(CompetitionStatisticsMessageTeam))]
public class CompetitionStatisticsMessage : MessageBase
{
	[DataMember(Name = "teams")]
	public CompetitionStatisticsMessageTeam[] Teams { get; set; }

	public CompetitionStatisticsMessage Clone()
	{
		var clone = (CompetitionStatisticsMessage)MemberwiseClone();

		// A null Teams becomes an empty array in the copy, so a cloned message never has null
		// Teams even when the source does.
		clone.Teams = Teams?.Select(t => t.Clone()).ToArray() ?? Array.Empty<CompetitionStatisticsMessageTeam>();

		return clone;
	}
}
