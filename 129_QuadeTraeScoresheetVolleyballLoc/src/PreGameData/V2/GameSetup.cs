/*
 * Gathers the pre-game setup of one match into a single serializable object: competition, venue,
 * match, league, both teams, rules, discipline and officials, each optional except the officials
 * array.
 */
using System;
using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.LocalStorage.PreGameData.V2
{
	[DataContract]
	public class GameSetup
	{
		[DataMember(Name = "competition")]
		public Competition? Competition { get; set; }

		[DataMember(Name = "venue")]
		public Venue? Venue { get; set; }

		/// <summary>
		/// Stored under the data member name "game", not "match".
		/// </summary>
		[DataMember(Name = "game")]
		public Match? Match { get; set; }

		[DataMember(Name = "league")]
		public League? League { get; set; }

		[DataMember(Name = "teamOne")]
		public Team? TeamOne { get; set; }

		[DataMember(Name = "teamTwo")]
		public Team? TeamTwo { get; set; }

		[DataMember(Name = "rules")]
		public Rules? Rules { get; set; }

		[DataMember(Name = "discipline")]
		public Discipline? Discipline { get; set; }

		/// <summary>
		/// Starts as an empty array, so a newly built setup has no null officials list.
		/// </summary>
		[DataMember(Name = "officials")]
		public Official[] Officials { get; set; } = Array.Empty<Official>();
	}
}
