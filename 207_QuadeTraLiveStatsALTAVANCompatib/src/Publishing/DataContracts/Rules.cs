/*
 * The rules element, whose five integer attributes are always written.
 */
namespace QuadeTra.LiveStats.ALTAVAN.Compatibility.Volleyball.Publishing.DataContracts
{
    using System.Xml.Serialization;

    public class Rules
    {
        [XmlAttribute(AttributeName = "gamesets")]
        public int GameSets { get; set; }

        [XmlAttribute(AttributeName = "winningscoreset")]
        public int WinningScoreSet { get; set; }

        [XmlAttribute(AttributeName = "winningscorelastset")]
        public int WinningScoreLastSet { get; set; }

        /// <summary>
        /// These start at 15 and 3, so an unset Rules writes winningscoregs="15" and
        /// breaklenght="3", while the other three attributes write 0.
        /// </summary>
        [XmlAttribute(AttributeName = "winningscoregs")]
        public int WinningScoreGS { get; set; } = 15;

        [XmlAttribute(AttributeName = "breaklenght")]
        public int BreakLenght { get; set; } = 3;
    }
}
