/*
 * A win, loss and draw record written as "sWins", "sLosses" and "sDraws", emitted even when zero.
 */
using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.StatsEngine.LiveStream.DataContracts
{
	[DataContract]
	public class TeamStatistics
	{
		[DataMember(Name = "sWins")]
		public int Wins { get; set; }

		[DataMember(Name = "sLosses")]
		public int Losses { get; set; }

		[DataMember(Name = "sDraws")]
		public int Draws { get; set; }
	}
}
