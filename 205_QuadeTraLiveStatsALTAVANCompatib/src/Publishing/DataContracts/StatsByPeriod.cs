/*
 * Maps a statsbyprd element: one period's line of a player's or a team's statistics, identified by
 * the prd attribute. It mirrors the stats element. IsTeamStatistics hides shooting, points,
 * blocks, steals, assists and minutes for team rows, and minutes follow the same chain to sec
 * through UpdateSecondsPlayedIndicator.
 */
using System;
using System.Xml.Serialization;

namespace QuadeTra.LiveStats.ALTAVAN.Compatibility.Basketball.Publishing.DataContracts
{
	public class StatsByPeriod : IPlayingTimeStats
	{
		/// <summary>
		/// Unrounded and rounded minutes for this period; sec is derived from their difference.
		/// </summary>
		private double totalMinutesPlayed;
		private int minutesPlayed;

		[XmlAttribute(AttributeName = "prd")]
		public int PeriodNumber { get; set; }
		/// <summary>
		/// Each flag of this form returns false for team rows, so that attribute is left out there.
		/// </summary>
		[XmlAttribute(AttributeName = "fgm")]
		public int FieldGoalsMade { get; set; }
		[XmlIgnore]
		public bool FieldGoalsMadeSpecified { get { return !IsTeamStatistics; } }
		[XmlAttribute(AttributeName = "fga")]
		public int FieldGoalsAttempted { get; set; }
		[XmlIgnore]
		public bool FieldGoalsAttemptedSpecified { get { return !IsTeamStatistics; } }
		[XmlAttribute(AttributeName = "fgm3")]
		public int ThreePointersMade { get; set; }
		[XmlIgnore]
		public bool ThreePointersMadeSpecified { get { return !IsTeamStatistics; } }
		[XmlAttribute(AttributeName = "fga3")]
		public int ThreePointersAttempted { get; set; }
		[XmlIgnore]
		public bool ThreePointersAttemptedSpecified { get { return !IsTeamStatistics; } }
		[XmlAttribute(AttributeName = "ftm")]
		public int FreeThrowsMade { get; set; }
		[XmlIgnore]
		public bool FreeThrowsMadeSpecified { get { return !IsTeamStatistics; } }
		[XmlAttribute(AttributeName = "fta")]
		public int FreeThrowsAttempted { get; set; }
		[XmlIgnore]
		public bool FreeThrowsAttemptedSpecified { get { return !IsTeamStatistics; } }
		[XmlAttribute(AttributeName = "tp")]
		public int TotalPoints { get; set; }
		[XmlIgnore]
		public bool TotalPointsSpecified { get { return !IsTeamStatistics; } }
		[XmlAttribute(AttributeName = "blk")]
		public int Blocks { get; set; }
		[XmlIgnore]
		public bool BlocksSpecified { get { return !IsTeamStatistics; } }
		[XmlAttribute(AttributeName = "stl")]
		public int Steals { get; set; }
		[XmlIgnore]
		public bool StealsSpecified { get { return !IsTeamStatistics; } }
		[XmlAttribute(AttributeName = "ast")]
		public int Assists { get; set; }
		[XmlIgnore]
		public bool AssistsSpecified { get { return !IsTeamStatistics; } }

		[XmlIgnore]
		public double TotalMinutesPlayed
		{
			get { return totalMinutesPlayed; }
			set
			{
				totalMinutesPlayed = value;
				// Rounds to the nearest minute, with halves to even, and then refreshes sec. For
				// example, 4.75 gives min 5 and a gap of -15 seconds, so the indicator is -.
				MinutesPlayed = (int)Math.Round(value);
			}
		}

		[XmlAttribute(AttributeName = "min")]
		public int MinutesPlayed 
		{
			get { return minutesPlayed; }
			set
			{
				minutesPlayed = value;
				// Sets sec from the stored total. Writing min alone leaves the total unchanged, so
				// the indicator reflects the gap to that older total.
				this.UpdateSecondsPlayedIndicator();
			}
		}

		[XmlIgnore]
		public bool MinutesPlayedSpecified { get { return !IsTeamStatistics; } }

		[XmlAttribute(AttributeName = "sec")]
		public string SecondsPlayedIndicator { get; set; }

		/// <summary>
		/// sec is written only for non-team rows whose indicator is not null, meaning the gap is
		/// half a second or more.
		/// </summary>
		[XmlIgnore]
		public bool SecondsPlayedIndicatorSpecified { get { return !IsTeamStatistics && SecondsPlayedIndicator != null; } }

		/// <summary>
		/// From here on there are no Specified flags, so these counts are written for team rows as
		/// well. There is no deadball or percentage attribute at period level.
		/// </summary>
		[XmlAttribute(AttributeName = "oreb")]
		public int OffensiveRebounds { get; set; }
		[XmlAttribute(AttributeName = "dreb")]
		public int DefensiveRebounds { get; set; }
		[XmlAttribute(AttributeName = "treb")]
		public int TotalRebounds { get; set; }
		[XmlAttribute(AttributeName = "pf")]
		public int PersonalFouls { get; set; }
		[XmlAttribute(AttributeName = "tf")]
		public int TechnicalFouls { get; set; }
		[XmlAttribute(AttributeName = "to")]
		public int Turnovers { get; set; }
		[XmlAttribute(AttributeName = "dq")]
		public int Disqualifications { get; set; }

		// This doesn't correspond to an actual attribute in the <stats> element:
		// this field is needed to control XML serialization.
		[XmlIgnore]
		public bool IsTeamStatistics { get; set; }
	}
}
