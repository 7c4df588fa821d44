/*
 * One team element with linescore, attackbygame, totals and player children, plus vh, code, id,
 * name and record attributes. TeamNumber stays out of the XML, and the team offers lookups of its
 * players by Pno.
 */
namespace QuadeTra.LiveStats.ALTAVAN.Compatibility.Volleyball.Publishing.DataContracts
{
    using System.Linq;
    using System.Xml.Serialization;

    public class Team : IIdentifiableByTeamNumber
    {
        [XmlIgnore]
        public int TeamNumber { get; set; }

        [XmlElement(ElementName = "linescore")]
        public LineScore LineScore { get; set; }

        [XmlElement(ElementName = "attackbygame")]
        public AttackByGame AttackbByGame { get; set; }

        [XmlElement(ElementName = "totals")]
        public Totals Totals { get; set; }

        [XmlElement(ElementName = "player")]
        public Player[] Players { get; set; }

        [XmlAttribute(AttributeName = "vh")]
        public HomeVisitor TeamIndicator { get; set; }

        [XmlAttribute(AttributeName = "code")]
        public string TeamCode { get; set; }

        [XmlAttribute(AttributeName = "id")]
        public string TeamId { get; set; }

        [XmlAttribute(AttributeName = "name")]
        public string Name { get; set; }

        [XmlAttribute(AttributeName = "record")]
        public string Record { get; set; }

        /// <summary>
        /// Returns the first player whose Pno matches, or null when Players is null or nothing
        /// matches; duplicate Pno values resolve to the earliest entry.
        /// </summary>
        internal Player GetPlayer(int pno)
        {
            return Players?.FirstOrDefault(x => x.Pno == pno);
        }

        /// <summary>
        /// The surrogate team player is the one whose Pno is -1.
        /// </summary>
        internal Player GetSurrogateTeamPlayer()
        {
            return GetPlayer(-1);
        }
    }
}
