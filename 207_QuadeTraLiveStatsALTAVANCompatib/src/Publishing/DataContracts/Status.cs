/*
 * The status element, made only of attributes: completion flag, visitor and home scores, current
 * game, serving side, and visitor and home points.
 */
namespace QuadeTra.LiveStats.ALTAVAN.Compatibility.Volleyball.Publishing.DataContracts
{
    using System.Xml.Serialization;

    public class Status
    {
        [XmlAttribute(AttributeName = "complete")]
        public YesNo Complete { get; set; }

        /// <summary>
        /// The integer properties carry no DefaultValue, so zero values are still written, for
        /// example vscore="0" before any score.
        /// </summary>
        [XmlAttribute(AttributeName = "vscore")]
        public int VisitorScore { get; set; }

        [XmlAttribute(AttributeName = "hscore")]
        public int HomeScore { get; set; }

        [XmlAttribute(AttributeName = "game")]
        public int Game { get; set; }

        [XmlAttribute(AttributeName = "serving")]
        public HomeVisitor Serving { get; set; }

        [XmlAttribute(AttributeName = "vpoints")]
        public int VisitorPoints { get; set; }

        [XmlAttribute(AttributeName = "hpoints")]
        public int HomePoints { get; set; }
    }
}
