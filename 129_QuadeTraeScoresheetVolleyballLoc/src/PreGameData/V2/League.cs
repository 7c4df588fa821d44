using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.LocalStorage.PreGameData.V2
{
	[DataContract]
	public class League
	{
		/// <summary>
		/// The name of the league to which the match belongs.
		/// </summary>
		[DataMember(Name = "name")]
		public EntityName? Name { get; set; }

		/// <summary>
		/// The short name of the league
		/// </summary>
		[DataMember(Name = "abbreviation")]
		public EntityName? Abbreviation { get; set; }

		[DataMember(Name = "country")]
		public Country? Country { get; set; }

		/// <summary>
		/// Initialised to an empty Id so the league always has one, even when nothing was stored.
		/// </summary>
		[DataMember(Name = "leagueId")]
		public Id LeagueId { get; set; } = new();
	}
}
