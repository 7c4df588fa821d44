/*
 * Holds one free-text note, written as a note element inside Venue's notes list.
 */
using System.Xml.Serialization;

namespace QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Soccer.Publishing.Model
{
    public class Note
    {
        [XmlAttribute(AttributeName = "text")]
        public string Text { get; set; }
    }
}
