/*
 * Maps the venue element: officials, rules and notes as child elements, and the game's identity,
 * teams, schedule and attendance as attributes. Date, start time and attendance are plain strings,
 * written exactly as set.
 */
using System.Xml.Serialization;

namespace QuadeTra.LiveStats.ALTAVAN.Compatibility.Basketball.Publishing.DataContracts
{
	public class Venue
	{
		[XmlElement(ElementName = "officials")]
		public Officials Officials { get; set; }
		[XmlElement(ElementName = "rules")]
		public Rules Rules { get; set; }
		/// <summary>
		/// Notes are wrapped: a single notes element holds one note element per entry, unlike the
		/// unwrapped repeated elements elsewhere.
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
		/// None of the four YesNo flags has a Specified flag, so all four are always written.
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
