/*
 * Root of the play-by-play section, written as the plays element of XmlGame.
 */
using System.Xml.Serialization;

namespace QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Soccer.Publishing.Model
{
    public class PlayByPlay
    {
        /// <summary>
        /// The serializer writes only public read-write properties, so the empty setter lets format
        /// always come out as summary. A value read back is discarded.
        /// </summary>
        [XmlAttribute(AttributeName = "format")]
        public string Format { get => "summary"; set { } }

        [XmlElement(ElementName = "period")]
        public PeriodPlayByPlay[] PeriodsPlayByPlays { get; set; }
    }
}
