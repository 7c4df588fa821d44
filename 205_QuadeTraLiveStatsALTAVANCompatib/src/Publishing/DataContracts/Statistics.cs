/*
 * Maps the stats element for a player or a team total. IsTeamStatistics drives most Specified
 * flags: shooting, points, blocks, steals, assists, minutes and percentages are written only for
 * non-team rows, while rebounds, fouls, turnovers and disqualifications are always written.
 * Minutes flow from TotalMinutesPlayed to the rounded MinutesPlayed and then, through
 * UpdateSecondsPlayedIndicator, to the sec attribute.
 */
using System;
using System.Xml.Serialization;

namespace QuadeTra.LiveStats.ALTAVAN.Compatibility.Basketball.Publishing.DataContracts
{
	public class Statistics : IPlayingTimeStats
	{
		/// <summary>
		/// Unrounded minutes and their rounded form; the sec indicator comes from the gap between
		/// them.
		/// </summary>
		private double totalMinutesPlayed;
		private int minutesPlayed;

		[XmlAttribute(AttributeName = "fgm")]
		public int FieldGoalMade { get; set; }

		/// <summary>
		/// Every flag of this form returns false when IsTeamStatistics is true, which removes that
		/// attribute from team rows.
		/// </summary>
		[XmlIgnore]
		public bool FieldGoalMadeSpecified { get { return !IsTeamStatistics; } }

		[XmlAttribute(AttributeName = "fga")]
		public int FieldGoalAttempted { get; set; }

		[XmlIgnore]
		public bool FieldGoalAttemptedSpecified { get { return !IsTeamStatistics; } }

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
		public int BlockedShots {get;set;}
		[XmlIgnore]
		public bool BlockedShotsSpecified { get { return !IsTeamStatistics; } }

		[XmlAttribute(AttributeName = "stl")]
		public int Steals {get;set;}

		[XmlIgnore]
		public bool StealsSpecified { get { return !IsTeamStatistics; } }

		[XmlAttribute(AttributeName = "ast")]
		public int Assists { get; set; }

		[XmlIgnore]
		public bool AssistsSpecified { get { return !IsTeamStatistics; } }

		/// <summary>
		/// get or set the total minutes played. Get or set the minutes played value that has been rounded to the nearest minute
		/// TotalMinutesPlayed = MinutesPlayed + Indicator
		/// </summary>
		[XmlIgnore]
		public double TotalMinutesPlayed
		{
			get { return totalMinutesPlayed; }
			set
			{
				totalMinutesPlayed = value;
				// Math.Round rounds halves to even: 12.5 gives 12, leaving a 30-second gap and a +
				// indicator, and 13.5 gives 14, giving -.
				MinutesPlayed = (int)Math.Round(value);
			}
		}

		/// <summary>
		/// get minutes played, rounded to the nearest minute.
		/// Setting this value will also update the SecondsPlayedIndicator
		/// </summary>
		[XmlAttribute(AttributeName = "min")]
		public int MinutesPlayed 
		{
			get { return minutesPlayed; }
			set
			{
				minutesPlayed = value;
				// Recomputes sec against the stored total. With a total of 12.3 and min 12 the gap
				// is 18 seconds, so the indicator is +. With 11.8 the gap is -12 seconds, so it is
				// -. A gap under half a second gives null. Setting min alone, as when reading XML,
				// compares it with whatever total is stored: min 10 with a total of 0 gives -.
				this.UpdateSecondsPlayedIndicator();
			}
		}

		[XmlIgnore]
		public bool MinutesPlayedSpecified { get { return !IsTeamStatistics; } }

		[XmlAttribute(AttributeName = "sec")]
		public string SecondsPlayedIndicator { get; set; }

		/// <summary>
		/// sec is also left out whenever the indicator is null, meaning the rounded minutes match
		/// the total to within half a second.
		/// </summary>
		[XmlIgnore]
		public bool SecondsPlayedIndicatorSpecified { get { return !IsTeamStatistics && SecondsPlayedIndicator != null; } }

		/// <summary>
		/// Rebound, foul, turnover and disqualification counts have no Specified flag, so they are
		/// written for team rows too, zeros included.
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

		[XmlAttribute(AttributeName = "deadball")]
		public int DeadBallRebounds { get; set; }

		/// <summary>
		/// deadball is never written, whatever its value.
		/// </summary>
		[XmlIgnore]
		public bool DeadBallReboundsSpecified { get { return false; } }

		/// <summary>
		/// Percentages are written as the stored double; nothing here computes them from the made
		/// and attempted counts.
		/// </summary>
		[XmlAttribute(AttributeName = "fgpct")]
		public double FieldGoalPercentage { get; set; }

		[XmlIgnore]
		public bool FieldGoalPercentageSpecified { get { return !IsTeamStatistics; } }

		[XmlAttribute(AttributeName = "fg3pct")]
		public double ThreePointerPercentage { get; set; }

		[XmlIgnore]
		public bool ThreePointerPercentageSpecified { get { return !IsTeamStatistics; } }

		[XmlAttribute(AttributeName = "ftpct")]
		public double FreeThrowPercentage { get; set; }

		[XmlIgnore]
		public bool FreeThrowPercentageSpecified { get { return !IsTeamStatistics; } }

		// This doesn't correspond to an actual attribute in the <stats> element:
		// this field is needed to control XML serialization.
		[XmlIgnore]
		public bool IsTeamStatistics { get; set; }
	}
}
