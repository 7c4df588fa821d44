/*
 * Holds the two misc attributes shared by Player and Totals. Both ints are always written, 0
 * included.
 */
using System.Xml.Serialization;

namespace QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Soccer.Publishing.Model
{
    public class Misc
    {
        [XmlAttribute(AttributeName = "minutes")]
        public int TotalMinutesPlayed { get; set; }

        [XmlAttribute(AttributeName = "dsave")]
        public int DSave { get; set; }
    }
}
