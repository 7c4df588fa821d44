/*
 * Holds penalty and card counts, written as a penalty element by both Player and Totals.
 */
using System.Xml.Serialization;

namespace QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Soccer.Publishing.Model
{
    public class PenaltiesSummary
    {
        /// <summary>
        /// Penalties, written as count, is stored on its own and is not derived from the card
        /// counts or from Fouls.
        /// </summary>
        [XmlAttribute(AttributeName = "count")]
        public int Penalties { get; set; }

        [XmlAttribute(AttributeName = "red")]
        public int RedCards { get; set; }

        [XmlAttribute(AttributeName = "yellow")]
        public int YellowCards { get; set; }

        [XmlAttribute(AttributeName = "green")]
        public int GreenCards { get; set; }

        [XmlAttribute(AttributeName = "fouls")]
        public int Fouls { get; set; }
    }
}
