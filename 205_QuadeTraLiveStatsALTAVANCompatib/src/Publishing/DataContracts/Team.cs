/*
 * Maps a team element with its line score, totals and repeated player elements. TeamNumber and
 * each player's Pno are not serialized, and GetPlayer looks players up by Pno.
 */
using System.Linq;
using System.Xml.Serialization;

namespace QuadeTra.LiveStats.ALTAVAN.Compatibility.Basketball.Publishing.DataContracts
{
	public class Team : IIdentifiableByTeamNumber
	{
		[XmlIgnore]
		public int TeamNumber { get; set; }
		[XmlElement(ElementName = "linescore")]
		public LineScore LineScore { get; set; }
		[XmlElement(ElementName = "totals")]
		public Totals Totals { get; set; }
		[XmlElement(ElementName = "player")]
		public Player[] Players { get; set; }
		[XmlAttribute(AttributeName = "vh")]
		public HomeVisitor TeamIndicator { get; set; }
		[XmlAttribute(AttributeName = "code")]
		public string TeamCode { get; set; }
		/// <summary>
		/// This may be Code set by userconfig
		/// </summary>
		[XmlAttribute(AttributeName = "id")]
		public string TeamId { get; set; }
		[XmlAttribute(AttributeName = "name")]
		public string Name { get; set; }
		[XmlAttribute(AttributeName = "record")]
		public string Record { get; set; }

		/// <summary>
		/// Returns the first player with the given Pno, or null when Players is null or holds no
		/// match.
		/// </summary>
		internal Player GetPlayer(int pno)
		{
			return this.Players == null ? null : this.Players.FirstOrDefault(x => x.Pno == pno);
		}

		/// <summary>
		/// The surrogate team player is the entry stored with Pno -1.
		/// </summary>
		internal Player GetSurrogateTeamPlayer()
		{
			return GetPlayer(-1);
		}
	}
}
