/*
 * A "teams" message that holds the list of teams.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.DataWarehouse.LiveStream.DataContracts;

namespace QuadeTra.eScoresheet.Volleyball.StatsEngine.LiveStream.DataContracts
{
	[DataContract]
	public class TeamsMessage : IdMessageBase
	{
		public override string Type => "teams";

		[DataMember(Name = "teams")]
		public List<Team> Teams { get; set; }

		/// <summary>
		/// The copy is shallow: the copy and the original share one Teams list, so adding a team to
		/// either shows in both.
		/// </summary>
		public TeamsMessage Copy()
		{
			return (TeamsMessage) MemberwiseClone();
		}
	}
}
