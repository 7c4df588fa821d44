/*
 * Describes the venue element of the published basketball XML: XmlSerializer writes game, team,
 * date, location, attendance and schedule details as attributes, and officials, rules and a notes
 * list as child elements. All attribute values are strings except four yes/no flags.
 */
using System.Xml.Serialization;

namespace QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Basketball.Publishing.DataContracts
{
	public class Venue
	{
		[XmlElement(ElementName = "officials")]
		public Officials Officials { get; set; }

		[XmlElement(ElementName = "rules")]
		public Rules Rules { get; set; }

		/// <summary>
		/// Notes serialize as a notes wrapper element holding one note element per array item.
		/// </summary>
		[XmlArray(ElementName = "notes")]
		[XmlArrayItem("note")]
		public Note[] Notes { get; set; }

		[XmlAttribute(AttributeName = "gameid")]
		public string GameId { get; set; }

		[XmlAttribute(AttributeName = "visid")]
		public string AwayTeamId { get; set; }

		[XmlAttribute(AttributeName = "visname")]
		public string AwayTeamName { get; set; }

		[XmlAttribute(AttributeName = "homeid")]
		public string HomeTeamId { get; set; }

		[XmlAttribute(AttributeName = "homename")]
		public string HomeTeamName { get; set; }

		[XmlAttribute(AttributeName = "date")]
		public string GameStartDate { get; set; }

		[XmlAttribute(AttributeName = "location")]
		public string Location { get; set; }

		[XmlAttribute(AttributeName = "start")]
		public string GameStartTime { get; set; }

		[XmlAttribute(AttributeName = "attend")]
		public string Attendance { get; set; }

		/// <summary>
		/// These flags use the YesNo type, so their attribute text comes from how that type
		/// serializes.
		/// </summary>
		[XmlAttribute(AttributeName = "leaguegame")]
		public YesNo LeagueGame { get; set; }

		[XmlAttribute(AttributeName = "neutralgame")]
		public YesNo NeutralGame { get; set; }

		[XmlAttribute(AttributeName = "nitegame")]
		public YesNo NightGame { get; set; }

		[XmlAttribute(AttributeName = "postseason")]
		public YesNo PostSeasonGame { get; set; }

		[XmlAttribute(AttributeName = "schednote")]
		public string ScheduleNote { get; set; }
	}
}
